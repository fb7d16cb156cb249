/// <summary>
/// A player's saved state: equipped warrior config id, storm tokens, last checkpoint, finished
/// flag, health, options, and arrays of warrior configs, weapon configs, unlocked components and
/// preferences.
/// </summary>
public class SaveGame
{
    [UnityEngine.NotRenamedAttribute]
	public int equippedBeyWarriorConfigId;
    [UnityEngine.NotRenamedAttribute]
	public int stormToken;
    [UnityEngine.NotRenamedAttribute]
	public string lastCheckPoint;
    [UnityEngine.NotRenamedAttribute]
	public bool finishedGame;
    [UnityEngine.NotRenamedAttribute]
	public int currentHealth;
    [UnityEngine.NotRenamedAttribute]
	public Option options;
    /// <summary>
    /// The arrays start empty rather than null, both here and again in New, so Length and foreach
    /// work on a fresh object.
    /// </summary>
    [UnityEngine.NotRenamedAttribute]
	public BeyWarriorConfig[] beyWarriorConfigs = new BeyWarriorConfig[0];
    [UnityEngine.NotRenamedAttribute]
	public WeaponConfig[] weaponConfigs = new WeaponConfig[0];
    [UnityEngine.NotRenamedAttribute]
	public UnlockedComponent[] unlockedComponents = new UnlockedComponent[0];
    [UnityEngine.NotRenamedAttribute]
	public Preference[] preferences = new Preference[0];
	
	[UnityEngine.NotRenamedAttribute]
	public static SaveGame New()
	{
		return new SaveGame() {
			beyWarriorConfigs = new BeyWarriorConfig[0],
			weaponConfigs = new WeaponConfig[0],
			unlockedComponents = new UnlockedComponent[0],
			preferences = new Preference[0]
		};
	}
}
