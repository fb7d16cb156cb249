//-------------------------------------------
// FICHER NATIF POUR LES IOS
//-------------------------------------------
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class BridgeOmnitureiOS : IBridgeOmniture
{
	/// <summary>
	/// Bound with DllImport to native functions linked into the app binary. The argument order must
	/// match the native signatures, and both functions return a bool.
	/// </summary>
	[DllImport("__Internal")]
	public static extern bool sendPageView(string _day, string _time, string _userType, string _locale, string _section, string _page, string _info, string _loggedIn);
	[DllImport("__Internal")]
	public static extern bool sendInteraction(string _day, string _time, string _linkId, string _section, string _info);

    public void PageView(string _section, string _page, string _info = "")
    {
        // The native bool result is only written to the log; nothing checks it.
        Debug.Log(sendPageView( DateTime.Now.DayOfWeek.ToString(), AnalyticManager.GetTimeRoundToHalfHour(), AnalyticManager.GetUserType(), Singletons.gameManager.currentLocal, _section , _page, _info, Singletons.gameManager.isRegister.ToString()));
    }

    public void Interaction(string _linkid, string _section, string _info = "")
    {
        // Uses the same day and time helpers as the Android bridge, so both platforms send
        // matching values.
        Debug.Log(sendInteraction(DateTime.Now.DayOfWeek.ToString(), AnalyticManager.GetTimeRoundToHalfHour(), _linkid , _section, _info));
    }
}
