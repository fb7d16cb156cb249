/*
 * Shows a storm attack type by jumping to the frame named after it.
 */
using pumpkin.text;
using pumpkin.display;
using UnityEngine;

public class StormIcon : BUFAsset
{
	public StormIcon(MovieClip _display) : base(_display)
	{
	}
	
	public void ChangeStorm(StormAttack.StormAttackType _type)
	{
		display.gotoAndStop(_type.ToString());
	}
}
