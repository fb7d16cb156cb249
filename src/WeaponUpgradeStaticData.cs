/// <summary>
/// Static entry for one weapon upgrade step: component id, price, level and game asset name. These
/// are kept in StaticData.weaponUpgrades.
/// </summary>
public class WeaponUpgradeStaticData
{
    [UnityEngine.NotRenamedAttribute]
	public int componentId;
    [UnityEngine.NotRenamedAttribute]
	public int price;
    [UnityEngine.NotRenamedAttribute]
	public int level;
    [UnityEngine.NotRenamedAttribute]
	public string gameAsset;
	
	[UnityEngine.NotRenamedAttribute]
	public static WeaponUpgradeStaticData New()
	{
		return new WeaponUpgradeStaticData() {
		};
	}
}
