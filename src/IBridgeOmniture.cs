/// <summary>
/// Declares the two tracking calls every bridge implements. BridgeOmnitureWeb forwards them to page
/// JavaScript through Application.ExternalCall.
/// </summary>
public interface IBridgeOmniture 
{
    void PageView(string _section, string _page, string _info = "");
    void Interaction(string _linkid, string _section, string _info = "");
}
public class BridgeOmnitureWeb : IBridgeOmniture
{
    public void PageView(string _section, string _page, string _info = "")
    {
        UnityEngine.Application.ExternalCall("ark.Tracking.pageView", string.Empty, _section, _page, _info);
    }

    public void Interaction(string _linkid, string _section, string _info = "")
    {
        // The JavaScript function takes info before section, unlike this method's parameters.
        UnityEngine.Application.ExternalCall("ark.Tracking.interaction", _linkid, _info, _section);
    }
}
