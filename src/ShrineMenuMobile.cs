/*
 * Implements IShrineMenu; Init opens the shrine view through EView.SHRINE.
 */
using UnityEngine;

public class ShrineMenuMobile : IShrineMenu
{
    private ShrineMobileDisplay display;

    public void Init()
    {
        EView.SHRINE.Show();
    }
}
