/// <summary>
/// Inventory weapon entry whose Init opens the weapon inventory prompt.
/// </summary>
public class InventoryWeaponMobile : IInventoryWeapon
{
	public InventoryWeaponMobile() {}
	
	public void Init()
	{
		EPrompt.INVENTORY_WEAPON.Show();
	}
}
