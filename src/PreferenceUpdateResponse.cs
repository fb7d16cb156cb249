/// <summary>
/// Data holder for a preference update result: session id, success flag and error; New() returns a
/// default instance.
/// </summary>
public class PreferenceUpdateResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static PreferenceUpdateResponse New()
	{
		return new PreferenceUpdateResponse();
    }
}
