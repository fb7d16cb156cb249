/*
 * Reports inventory and pause on a key release or an on-screen button release, so keyboard and
 * touch both work, but never while the game is paused.
 */
using UnityEngine;

public class KeyboardOther : IOtherInput
{

	public KeyboardOther() {}
	public bool GetInventoryInput()
	{
		return (Input.GetKeyUp(Singletons.gameManager.keyCodeInventory) || Singletons.bridgeInputMobile.GetButtonUp(BridgeInputMobile.BUTTON.INVENTORY))
			   && !Singletons.gameManager.isPaused;
	}

	public bool GetPauseInput()
	{
		return (Input.GetKeyUp(Singletons.gameManager.keyCodePause) || Singletons.bridgeInputMobile.GetButtonUp(BridgeInputMobile.BUTTON.PAUSE))
			   && !Singletons.gameManager.isPaused;
	}
}
