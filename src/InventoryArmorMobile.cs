/*
 * Armor inventory entry point; Init opens the armor inventory prompt.
 */
using pumpkin.display;

public class InventoryArmorMobile : IInventoryArmor
{
	public InventoryArmorMobile()
	{
	}

	public void Init()
	{
		EPrompt.INVENTORY_ARMOR.Show();
	}
}
