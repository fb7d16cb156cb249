/// <summary>
/// Data holder for an options update result: session id, success flag and error; New() returns a
/// default instance.
/// </summary>
public class OptionResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static OptionResponse New()
	{
		return new OptionResponse();
	}
}
