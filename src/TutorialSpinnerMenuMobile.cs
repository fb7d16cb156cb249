/// <summary>
/// Mobile spinner tutorial: Init shows the spinner tutorial prompt.
/// </summary>
public class TutorialSpinnerMenuMobile : ITutorialSpinnerMenu
{
	private StoreMobileDisplay display;
	
	public void Init()
	{
		EPrompt.TUTORIAL_SPINNER.Show();
	}
}
