/*
 * Implements IEnd by showing the END view each time Init runs. It keeps no state of its own.
 */
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;

public class EndMobile  : IEnd 
{
    public EndMobile(){}

    public void Init()
    {
        EView.END.Show();
    }
}
