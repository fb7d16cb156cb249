/// <summary>
/// One weapon setup: its config id, weapon id, upgrade level and ascension id. SaveGame keeps these
/// in weaponConfigs.
/// </summary>
public class WeaponConfig
{
    [UnityEngine.NotRenamedAttribute]
	public int weaponConfigId;
    [UnityEngine.NotRenamedAttribute]
	public int weaponId;
    [UnityEngine.NotRenamedAttribute]
	public int weaponUpgradeLevel;
    [UnityEngine.NotRenamedAttribute]
	public int ascensionId;
	
	[UnityEngine.NotRenamedAttribute]
	public static WeaponConfig New()
	{
		return new WeaponConfig() {
		};
	}
}
