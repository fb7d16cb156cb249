/// <summary>
/// String keys for preference flags: visits to levels 1 to 5, the rift key, each tutorial step, the
/// ebonite armor unlock and replay. All values are distinct, and only the values matter at run
/// time, so editing a value makes it a different key. As consts, the values are compiled into any
/// code that uses them and change there only when that code is rebuilt.
/// </summary>
public class EPreference
{
    public const string SPINNER_MECHANIC = "spinnerMechanic";
    public const string VISIT_LEVEL_1 = "visitLevel1";
    public const string VISIT_LEVEL_2 = "visitLevel2";
    public const string VISIT_LEVEL_3 = "visitLevel3";
    public const string VISIT_LEVEL_4 = "visitLevel4";
    public const string VISIT_LEVEL_5 = "visitLevel5";
    public const string KEY_RIFT = "riftKey";
    public const string TUTORIAL_MOVE = "tutorialMove";
    public const string TUTORIAL_ATTACK = "tutorialAttack";
    public const string TUTORIAL_CHEST = "tutorialChest";
    public const string TUTORIAL_CHARGED_ATTACK = "tutorialChargedAttack";
    public const string TUTORIAL_INVENTORY = "tutorialInventory";
    public const string TUTORIAL_SPINNER = "tutorialSpinner";
    public const string TUTORIAL_SPINNER_ATTACK = "tutorialSpinnerAttack";
    public const string TUTORIAL_STORM_ATTACK = "tutorialStormAttack";
    public const string TUTORIAL_ASCENSION = "tutorialAscension";
    public const string TUTORIAL_SPINNER_SWITCH = "tutorialSpinnerSwitch";
    public const string TUTORIAL_SPINNER_RAIL = "tutorialSpinnerRail";
    public const string EBONITE_UNLOCK = "eboniteArmorUnlocked";
    public const string REPLAY = "replay";
}
