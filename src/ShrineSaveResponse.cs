/// <summary>
/// Data holder for a shrine save result: session id, success flag and error; New() returns a
/// default instance.
/// </summary>
public class ShrineSaveResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static ShrineSaveResponse New()
	{
		return new ShrineSaveResponse();
	}
}
