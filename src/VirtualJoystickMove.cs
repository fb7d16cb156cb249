/*
 * Builds a movement vector from an on-screen EasyJoystick. Init caches the player's forward and
 * right directions, subscribes to the static On_JoystickMove event, and creates a GameObject
 * carrying configured EasyTouch and EasyJoystick components. Each event overwrites the stored
 * vector, and GetDirectionInput returns it and resets it to zero. So each value is seen once, and
 * movement continues only while events keep arriving between reads.
 */
using UnityEngine;

public class VirtualJoystickMove : IMoveInput
{
	/// <summary>
	/// Latest joystick vector: written by the event handler, consumed by GetDirectionInput.
	/// </summary>
	private Vector3 vectorInput;

	/// <summary>
	/// Cached in Init, so later player rotation does not change them.
	/// </summary>
	private Vector3 fowardVector;
	private Vector3 rightVector;

	private Vector3 temp;
	
	private EasyTouch easyTouchScript;
	private EasyJoystick easyJoystickScript;
	
	
	public VirtualJoystickMove() { }
	
	
	void OnDestroy()
	{
		EasyJoystick.On_JoystickMove -= GetDirectionInputJoystick;
	}

	public Vector3 GetDirectionInput()
	{
		temp = vectorInput;
		vectorInput = Vector3.zero;
		return temp;
	}
	
	public void Init()
	{
		fowardVector = Singletons.player.transform.forward;
		rightVector = Singletons.player.transform.right;
		
		EasyJoystick.On_JoystickMove += GetDirectionInputJoystick;
		
		// Both components share this new GameObject.
		GameObject easyTouchContainer = new GameObject("EasyTouch&Joystick");
		
		easyTouchScript = easyTouchContainer.AddComponent<EasyTouch>();
		easyTouchScript.enable2FingersGesture = false;
		
		easyJoystickScript = easyTouchContainer.AddComponent<EasyJoystick>();
		
		easyJoystickScript.speed.x = 1;
		easyJoystickScript.speed.y = 1;
		// Event notification makes the joystick report through On_JoystickMove, which the handler
		// subscribed above receives.
		easyJoystickScript.interaction = EasyJoystick.InteractionType.EventNotification;
		easyJoystickScript.DynamicJoystick = true;
		// With RestrictArea set, the dynamic joystick is confined to the left region of the
		// screen.
		easyJoystickScript.area = EasyJoystick.DynamicArea.Left;
		easyJoystickScript.RestrictArea = true;

		// Only screens wider than 1100 pixels get these sizes; narrower screens keep the component
		// defaults.
		if(Screen.width > 1100)
		{
			easyJoystickScript.TouchSize = 60; 	// the size of the touch joystick (over the screen)
			easyJoystickScript.deadZone = 40; 	// the dead zone around the area joystick.
			easyJoystickScript.zoneRadius = 200; 
		}

		// Each texture is loaded from Resources only if the new component has none set.
		if(easyJoystickScript.areaTexture == null)
		{
			easyJoystickScript.areaTexture = (Texture)Resources.Load("Joystick_Area");
		}

		if(easyJoystickScript.touchTexture == null)
		{
			easyJoystickScript.touchTexture = (Texture)Resources.Load("Joystick_Touch");
		}

		if(easyJoystickScript.deadTexture == null)
		{
			easyJoystickScript.deadTexture = (Texture)Resources.Load("Joystick_Dead");
		}

	}
	
	/// <summary>
	/// Replaces the stored vector rather than adding to it: an axis of x 0.5 and y 1 gives forward
	/// + 0.5 * right.
	/// </summary>
	private void GetDirectionInputJoystick(MovingJoystick move)
	{
		vectorInput = Vector3.zero;
		vectorInput += fowardVector * move.joystickAxis.y;
		vectorInput += rightVector * move.joystickAxis.x;
	}

	/// <summary>
	/// Does nothing before Init has created the components.
	/// </summary>
	public void ActivateControle(bool activated)
	{
		if(easyJoystickScript != null && easyJoystickScript != null)
		{
			easyTouchScript.enable = activated;
			easyJoystickScript.enable = activated;
		}

	}
}
