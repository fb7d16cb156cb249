/*
 * Init opens the how-to prompt through EPrompt and passes no arguments.
 */
using pumpkin.display;
using pumpkin.events;

public class HowToMobile : IHowTo
{
    public HowToMobile()
    {

    }

    public void Init()
    {
        EPrompt.HOW_TO.Show(new object[0]);
    }
}
