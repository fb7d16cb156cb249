/// <summary>
/// Inventory weapon entry whose Init does nothing, so no prompt opens.
/// </summary>
public class InventoryWeaponFlash : IInventoryWeapon
{
	public InventoryWeaponFlash() {}
	
	public void Init()
	{
		//do nothing
	}
}
