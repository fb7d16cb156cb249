/// <summary>
/// Data holder for a component purchase result: session id, success flag, gold count and error;
/// New() returns a default instance.
/// </summary>
public class PurchaseComponentResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public bool success;

	[UnityEngine.NotRenamed]
	public int gold;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static PurchaseComponentResponse New()
	{
		return new PurchaseComponentResponse();
	}
}
