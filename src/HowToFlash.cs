/*
 * Implements IHowTo with a constructor and Init that both do nothing.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class HowToFlash : IHowTo
{
    public HowToFlash()
    {

    }

    public void Init()
    {

    }
}
