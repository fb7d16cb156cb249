/// <summary>
/// Record of an unlocked component: its id, a levelUnlocked number and a type string. SaveGame
/// lists these.
/// </summary>
public class UnlockedComponent
{
    [UnityEngine.NotRenamedAttribute]
	public int componentId;
    [UnityEngine.NotRenamedAttribute]
	public int levelUnlocked;
    [UnityEngine.NotRenamedAttribute]
	public string type;
	
	[UnityEngine.NotRenamedAttribute]
	public static UnlockedComponent New()
	{
		return new UnlockedComponent() {
		};
	}
}
