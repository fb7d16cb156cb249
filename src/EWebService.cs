/// <summary>
/// Holds the names of the web-service calls as string constants so that every caller uses the same
/// spelling. A constant's name and its value do not always match: APPLY_ARMOR_ASCENSION holds
/// updateBeyWarriorAscension and EQUIP_WARRIOR holds setEquippedBeyWarrior.
/// </summary>
public class EWebService
{
    public const string GET_REGISTRATION_INFO = "getRegistrationInfo";
    public const string LOGIN = "login";
    public const string GET_USER_PROGRESSION = "getUserProgression";
    /// <summary>
    /// The value here is usernameValid, so search by value rather than by constant name when
    /// tracing this call.
    /// </summary>
    public const string VALIDATE_USERNAME = "usernameValid";
    public const string REGISTER = "register";
    public const string REDEEM_CODE = "redeemCode";
    public const string PURCHASE_COMPONENT = "purchaseComponent";
    public const string UPGRADE_WEAPON = "upgradeWeapon";
    public const string APPLY_ARMOR_ASCENSION = "updateBeyWarriorAscension";
    public const string APPLY_WEAPON_ASCENSION = "updateWeaponAscension";
    public const string SHRINE_UPDATE = "shrineUpdate";
    public const string UPDATE_PREFERENCE = "updateUserPreferences";
    public const string UPDATE_CONFIG = "updateConfig";
    public const string EQUIP_WEAPON = "setWeapon";
    public const string EQUIP_ARMOR = "setArmor";
    public const string EQUIP_WARRIOR = "setEquippedBeyWarrior";
    public const string NEW_GAME = "startNewGame";
    public const string NEW_GAME_PLUS = "startNewGamePlus";
    public const string SAVE_BONUS = "saveBonusGame";
    public const string FINISH_GAME = "finishGame";
    public const string PURCHASE_RIFT_KEY = "purchaseRiftKey";
}
