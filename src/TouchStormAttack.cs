/*
 * Reports a storm attack on the press edge of the on-screen button, with no paused check.
 */
using UnityEngine;

public class TouchStormAttack : IStormAttackInput
{
    public TouchStormAttack() { }

	public bool GetStormAttackInput()
	{
		return Singletons.bridgeInputMobile.GetButtonDown(BridgeInputMobile.BUTTON.STORM_ATTACK);
	}
}
