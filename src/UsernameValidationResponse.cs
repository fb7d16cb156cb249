/// <summary>
/// Data holder for a username check: availability flag, the username and an error; New() returns a
/// default instance.
/// </summary>
public class UsernameValidationResponse
{
	[UnityEngine.NotRenamed]
	public bool available;

	[UnityEngine.NotRenamed]
	public string username;

	[UnityEngine.NotRenamed]
	public HAMError error;

	[UnityEngine.NotRenamed]
	public static UsernameValidationResponse New()
	{
		return new UsernameValidationResponse();
	}
}
