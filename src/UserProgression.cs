/// <summary>
/// A user's progression reply: error, gold, session id, saved game and rift keys. riftKeys starts
/// as an empty array, also in New, while saveGame stays null until it is set.
/// </summary>
public class UserProgression
{
    [UnityEngine.NotRenamedAttribute]
	public HAMError error;
    [UnityEngine.NotRenamedAttribute]
	public int gold;
    [UnityEngine.NotRenamedAttribute]
	public string sessionId;
    [UnityEngine.NotRenamedAttribute]
	public SaveGame saveGame;
    [UnityEngine.NotRenamedAttribute]
	public string[] riftKeys = new string[0];
	
	[UnityEngine.NotRenamedAttribute]
	public static UserProgression New()
	{
		return new UserProgression() {
			riftKeys = new string[0]
		};
	}
}
