/*
 * Empty BUFAsset subclass whose parameterless constructor sets nothing.
 */
using pumpkin.display;
using pumpkin.events;

public class GoldDisplay : BUFAsset
{
    public GoldDisplay()
    {
    }
}
