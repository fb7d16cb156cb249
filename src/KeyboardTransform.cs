/*
 * Reports a transformation on the frame the configured key is released, never while the game is
 * paused.
 */
using UnityEngine;

public class KeyboardTransform : ITransformInput
{
    public KeyboardTransform() { }

	public bool GetTransformationInput()
	{
		return Input.GetKeyUp(Singletons.gameManager.keyCodeTransformation) && !Singletons.gameManager.isPaused;
	}
}
