/// <summary>
/// Reply to a new-game request: a session id, a success flag and an error. New leaves all three at
/// their defaults.
/// </summary>
public class NewGameResponse
{
    [UnityEngine.NotRenamedAttribute]
	public string sessionId;
    [UnityEngine.NotRenamedAttribute]
	public bool success;
    [UnityEngine.NotRenamedAttribute]
	public HAMError error;
	
	[UnityEngine.NotRenamedAttribute]
	public static NewGameResponse New()
	{
		return new NewGameResponse() {
		};
	}
}
