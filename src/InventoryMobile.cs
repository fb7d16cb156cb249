/*
 * Inventory entry point; Init opens the main inventory prompt.
 */
using pumpkin.display;

public class InventoryMobile : IInventory
{
	public InventoryMobile()
	{
	}

	public void Init()
	{
		EPrompt.INVENTORY.Show();
	}
}
