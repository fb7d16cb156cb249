/// <summary>
/// Data holder for a code redemption result: success flag, session id, product code, text, rift
/// key, result string, error, and two flags named beyWarrior and beyLocker; New() returns a default
/// instance with every string null and both flags false.
/// </summary>
public class RedeemCodeResponse
{
    [UnityEngine.NotRenamed]
    public bool success;

    [UnityEngine.NotRenamed]
    public string sessionId;

    [UnityEngine.NotRenamed]
    public string productCode;

    [UnityEngine.NotRenamed]
    public string text;

    [UnityEngine.NotRenamed]
    public string riftKey;

    [UnityEngine.NotRenamed]
    public HAMError error;

    [UnityEngine.NotRenamed]
    public string result;

    [UnityEngine.NotRenamed]
    public bool beyWarrior;

    [UnityEngine.NotRenamed]
    public bool beyLocker;

    [UnityEngine.NotRenamed]
    public static RedeemCodeResponse New()
    {
        return new RedeemCodeResponse();
    }
}
