/*
 * Reports a storm attack on the frame the configured key is released, never while the game is
 * paused.
 */
using UnityEngine;

public class KeyboardStormAttack : IStormAttackInput
{

	public KeyboardStormAttack() { }

	public bool GetStormAttackInput()
	{
		return Input.GetKeyUp(Singletons.gameManager.keyCodeStormAttack) && !Singletons.gameManager.isPaused;
	}
}
