/// <summary>
/// Data holder for a login result: username, session id, error and a hash string; New() returns a
/// default instance.
/// </summary>
public class LoginData
{
	[UnityEngine.NotRenamed]
	public string username;

	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public string hash;

	[UnityEngine.NotRenamed]
	public static LoginData New()
	{
		return new LoginData();
	}
}
