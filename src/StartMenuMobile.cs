/// <summary>
/// Implements IStartMenu; Init opens the start view through EView.START.
/// </summary>
public class StartMenuMobile : IStartMenu
{
    private StartMobileDisplay display;

    public void Init()
    {
        EView.START.Show();
    }
}
