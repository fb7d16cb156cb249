	/*
	 * Routes analytics page views and interactions through a static IBridgeOmniture bridge, and
	 * keeps the section, page and link id names as shared static strings. Init must run before
	 * tracking reaches a native bridge. Until then PageView and Interaction only write a Debug.Log
	 * line. The Android and iOS bridges also call the half-hour time and user type helpers, so
	 * they report the same values.
	 */
	using System;
using UnityEngine;

/// <summary>
/// Omniture.
/// ce script gère les PageView et les Interaction AINSI QUE les bridge
/// les bridge sont le lien entre le flash et le unity pour pouvoir communiquer entre les deux
/// c'est ici que seront mis les id et server utile pour Omniture
/// </summary>
public class AnalyticManager : MonoBehaviour
{

    /// <summary>
    /// Null until Init runs. The null checks in PageView and Interaction use it to choose between
    /// the bridge and the log fallback.
    /// </summary>
    public static IBridgeOmniture bridgeOmniture;

    public static string reportID = "YOUR_REPORT_SUITE_ID";
    public static string server = "http://omn2.ralrelia.example/";

    public static string sectionHome = "home";
    public static string sectionGame = "game";

    public static string pageHomeMenu = "home menu";
    public static string pageLogin = "login";
    public static string pageForgotPassowrd = "forgot password";
    public static string pageRegistration = "registration";
    public static string pageRegistrationSuccess = "registration success";
    public static string pageRedeemCode = "redeem code";

    public static string pageHowToPlay = "how to play";
    public static string pagePlay = "play";
    public static string pagePause = "pause";
    public static string pageOptions = "options";
    public static string pageInventory = "inventory";
    public static string pageSaved = "saved";
    public static string pageStore = "store";
    public static string pageChangeWarrior = "change warrior";
    public static string pageWeapongUpgrade = "weapon upgrade";
    public static string pageWeaponAscension = "weapon ascension";
    public static string pageArmorAscension = "armor ascension";

    public static string linkidOptionChange = "option_change";
    public static string linkidGameQuit = "game_quit";
    public static string linkidItemEquipped = "item_equipped";
    public static string linkidWhereToBuy = "where_to_buy";
    public static string linkidItemBought = "item_bought";
    public static string linkidEquipmentUpgraded = "equipment_upgraded";
    public static string linkidRiftKeyUnlocked = "rift_key_unlocked";
    public static string linkidRiftKeyUsed = "rift_key_used";
    public static string linkidAscesion = "ascension";
	
	/**
	 * Initialize tracking bridge. Only really required for Android app
	 */
	public static void Init()
	{
        // Always the Android bridge. The cast below reaches its Init, which the interface does not
        // declare, and that Init passes reportID and server to the Java side.
        AnalyticManager.bridgeOmniture = new BridgeOmnitureiAndroid();
        ((BridgeOmnitureiAndroid)(AnalyticManager.bridgeOmniture)).Init(AnalyticManager.reportID, AnalyticManager.server);
	}

    public static void PageView(string _section, string _page, string _info = "")
    {
        if (AnalyticManager.bridgeOmniture != null)
        {
            bridgeOmniture.PageView(_section, _page, _info);
        }
        else
        {
            // Fallback when no bridge is set: logs the fields a bridge would otherwise send.
            Debug.Log("Action : PageView || Day : " + DateTime.Today.DayOfWeek + " || Time : " + GetTimeRoundToHalfHour() + " || UserType : " + GetUserType() + " || local :  || " +
                                     "section : " + _section + " || page : " + _page +
                                     " || info : " + _info + " || loggedin : " + Singletons.gameManager.isRegister);
        }

    }

    public static void Interaction(string _linkid, string _section, string _info = "")
    {
        if (AnalyticManager.bridgeOmniture != null)
        {
            bridgeOmniture.Interaction(_linkid, _section, _info);
        }
        else
        {
            Debug.Log("Action : interaction || Day : " + DateTime.Today.DayOfWeek + " || Time : " + GetTimeRoundToHalfHour() + 
                                     " || linkid : " + _linkid + " || Section : " + _section + " || Info : " + _info);
        }
    }

    /// <summary>
    /// Rounds the current minute down to the half hour and returns the hour without zero padding.
    /// At 14:47, 47 - 47 % 30 = 30 gives "14:30". At 9:12, 12 - 12 = 0 gives "0", which is not
    /// "30", so the result is "9:00".
    /// </summary>
    public static string GetTimeRoundToHalfHour()
    {
        string hours = DateTime.Now.TimeOfDay.Hours + ":";
        string minutes = "" + (DateTime.Now.TimeOfDay.Minutes - (DateTime.Now.TimeOfDay.Minutes % 30));
        // The subtraction can only yield 0 or 30, so this turns "0" into "00".
        if (minutes != "30")
        {
            minutes = "00";
        }
        return hours + minutes;
    }

    /// <summary>
    /// Reads gameManager.isRegister, so it answers "returning" only after a login or session
    /// restore has set it, and "new" otherwise.
    /// </summary>
    public static string GetUserType()
    {
        string tempUserType = string.Empty;
        if (Singletons.gameManager.isRegister)
        {
            tempUserType = "returning";
        }
        else
        {
            tempUserType = "new";
        }

        return tempUserType;
    }
}
