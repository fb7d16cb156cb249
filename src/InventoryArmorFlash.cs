/*
 * Armor inventory entry point whose Init does nothing.
 */
using pumpkin.display;

public class InventoryArmorFlash : IInventoryArmor
{
	public InventoryArmorFlash()
	{
	}

	public void Init()
	{
	}
}
