/// <summary>
/// Data record for one warrior setup: the ids of its config, warrior, weapon config, spinner and
/// ascension, plus ebonite armor equipped and unlocked flags. SaveGame holds an array of these.
/// </summary>
public class BeyWarriorConfig
{
    [UnityEngine.NotRenamedAttribute]
	public int beyWarriorConfigId;
    [UnityEngine.NotRenamedAttribute]
	public int beyWarriorId;
    [UnityEngine.NotRenamedAttribute]
	public int weaponConfigId;
    [UnityEngine.NotRenamedAttribute]
	public int spinnerId;
    [UnityEngine.NotRenamedAttribute]
	public bool eboniteArmorEquipped;
    [UnityEngine.NotRenamedAttribute]
	public int ascensionId;
    [UnityEngine.NotRenamedAttribute]
	public bool eboniteArmorUnlocked;
	
	[UnityEngine.NotRenamedAttribute]
	public static BeyWarriorConfig New()
	{
		return new BeyWarriorConfig() {
		};
	}
}
