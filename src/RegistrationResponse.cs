/// <summary>
/// Data holder for a registration result: session id, error and a hash string; New() returns a
/// default instance.
/// </summary>
public class RegistrationResponse
{
	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public string hash;

	[UnityEngine.NotRenamed]
	public static RegistrationResponse New()
	{
		return new RegistrationResponse();
	}
}
