/// <summary>
/// Username and session id pair; New() returns a default instance.
/// </summary>
public class LoginDataWeb
{
	[UnityEngine.NotRenamed]
	public string username;

	[UnityEngine.NotRenamed]
	public string sessionId;

	[UnityEngine.NotRenamed]
	public static LoginDataWeb New()
	{
		return new LoginDataWeb();
	}
}
