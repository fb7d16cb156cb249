/*
 * Inventory entry point whose Init does nothing.
 */
using pumpkin.display;

public class InventoryFlash : IInventory
{
	public InventoryFlash()
	{
	}

	public void Init()
	{
	}
}
