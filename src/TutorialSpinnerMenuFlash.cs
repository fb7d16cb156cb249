/// <summary>
/// Flash spinner tutorial: Init does nothing.
/// </summary>
public class TutorialSpinnerMenuFlash : ITutorialSpinnerMenu
{
	public void Init()
	{
	}
}
