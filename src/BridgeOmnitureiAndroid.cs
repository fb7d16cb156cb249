//-------------------------------------------
// FICHER JAVA DANS LE CSharp POUR LES ANDROID
//-------------------------------------------
using System;
using UnityEngine;

public class BridgeOmnitureiAndroid : IBridgeOmniture
{
    /// <summary>
    /// Static and set only by Init, so every other method needs Init to have run first. Until then
    /// it is null and any call throws.
    /// </summary>
    private static AndroidJavaClass staticClass;

    public void Init(string _id, string _server)
    {
        staticClass = new AndroidJavaClass("com.ralrelia.beyblade.TrackingBridge");
        // Values reach the Java side as static fields set before the argument-less static call
        // that follows. Every method here uses this pattern.
        staticClass.SetStatic("TRACKING_RSID", _id);
        staticClass.SetStatic("TRACKING_SERVER", _server);
        staticClass.CallStatic("configureAppMeasurement");
    }

    /// <summary>
    /// Not part of IBridgeOmniture, so it is reachable only through this concrete type. AppState
    /// writes the same context and value static fields.
    /// </summary>
    public void CustomEvent(string _events, string _context, string _value)
    {
        staticClass.SetStatic("events", _events);
        staticClass.SetStatic("context", _context);
        staticClass.SetStatic("value", _value);
        staticClass.CallStatic("trackCustomEvents");
    }

    public void AppState(string _appState, string _context, string _value)
    {
        staticClass.SetStatic("appState", _appState);
        staticClass.SetStatic("context", _context);
        staticClass.SetStatic("value", _value);
        staticClass.CallStatic("trackCustomAppState");
    }

    public void PageView(string _section, string _page, string _info = "")
    {
        staticClass.SetStatic("day", DateTime.Now.DayOfWeek.ToString());
        staticClass.SetStatic("time", AnalyticManager.GetTimeRoundToHalfHour());
        staticClass.SetStatic("userType", AnalyticManager.GetUserType());
        staticClass.SetStatic("locale", Singletons.gameManager.currentLocal);
        staticClass.SetStatic("section", _section);
        staticClass.SetStatic("page", _page);
        staticClass.SetStatic("info", _info);
        // bool.ToString() sends "True" or "False".
        staticClass.SetStatic("loggedIn", Singletons.gameManager.isRegister.ToString());
        staticClass.CallStatic("sendPageView");
    }

    /// <summary>
    /// Sends day and time like PageView, but no user type, locale or login state.
    /// </summary>
    public void Interaction(string _linkid, string _section, string _info = "")
    {
        staticClass.SetStatic("day", DateTime.Now.DayOfWeek.ToString());
        staticClass.SetStatic("time", AnalyticManager.GetTimeRoundToHalfHour());
        staticClass.SetStatic("linkId", _linkid);
        staticClass.SetStatic("section", _section);
        staticClass.SetStatic("info", _info);
        staticClass.CallStatic("sendInteraction");
    }
}
