/// <summary>
/// One saved preference stored as a key and a data string. New leaves both null.
/// </summary>
public class Preference
{
    [UnityEngine.NotRenamedAttribute]
	public string key;
    [UnityEngine.NotRenamedAttribute]
	public string data;
	
	[UnityEngine.NotRenamedAttribute]
	public static Preference New()
	{
		return new Preference() {
		};
	}
}
