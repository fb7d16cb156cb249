/*
 * Reports inventory and pause from the release edges of the on-screen buttons; unlike
 * KeyboardOther, it does not check the paused state.
 */
using UnityEngine;

public class TouchOther : IOtherInput
{
	public TouchOther() {}
	public bool GetInventoryInput()
	{
		return Singletons.bridgeInputMobile.GetButtonUp(BridgeInputMobile.BUTTON.INVENTORY);
	}
	
	public bool GetPauseInput()
	{
		return Singletons.bridgeInputMobile.GetButtonUp(BridgeInputMobile.BUTTON.PAUSE);
	}
}
