/// <summary>
/// Game-wide lookup tables for weapons, spinners, weapon upgrades, ascensions, health upgrades,
/// storm-token upgrades and warriors, each an array of its own static data type.
/// </summary>
public class StaticData
{
    [UnityEngine.NotRenamedAttribute]
	public WeaponStaticData[] weapons = new WeaponStaticData[0];
    [UnityEngine.NotRenamedAttribute]
	public SpinnerStaticData[] spinners = new SpinnerStaticData[0];
    [UnityEngine.NotRenamedAttribute]
	public WeaponUpgradeStaticData[] weaponUpgrades = new WeaponUpgradeStaticData[0];
    [UnityEngine.NotRenamedAttribute]
	public AscensionStaticData[] ascensions = new AscensionStaticData[0];
    [UnityEngine.NotRenamedAttribute]
	public HealthUpgradeStaticData[] healthUpgrades = new HealthUpgradeStaticData[0];
    [UnityEngine.NotRenamedAttribute]
	public TokenUpgradeStaticData[] stormTokenUpgrades = new TokenUpgradeStaticData[0];
    [UnityEngine.NotRenamedAttribute]
	public BeyWarriorStaticData[] beyWarriors = new BeyWarriorStaticData[0];
	
	[UnityEngine.NotRenamedAttribute]
	public static StaticData New()
	{
		// New sets every array to an empty one again, matching the field initializers, so no table
		// starts as null.
		return new StaticData() {
			weapons = new WeaponStaticData[0],
			spinners = new SpinnerStaticData[0],
			weaponUpgrades = new WeaponUpgradeStaticData[0],
			ascensions = new AscensionStaticData[0],
			healthUpgrades = new HealthUpgradeStaticData[0],
			stormTokenUpgrades = new TokenUpgradeStaticData[0],
			beyWarriors = new BeyWarriorStaticData[0]
		};
	}
}
