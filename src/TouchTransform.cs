/*
 * Reports a transformation on the press edge of the on-screen button, with no paused check.
 */
using UnityEngine;

public class TouchTransform : ITransformInput
{
    public TouchTransform() { }

	public bool GetTransformationInput()
	{
		return Singletons.bridgeInputMobile.GetButtonDown(BridgeInputMobile.BUTTON.TRANSFORM);
	}
}
