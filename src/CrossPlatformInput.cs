/*
 * Picks one implementation for each input role (move, transform, attack, storm attack, other) from
 * the current GameConfig control settings while the object is being constructed. Each Init method
 * reads one setting and assigns only its own field, so their order does not matter. Settings
 * changed later have no effect on an existing instance. KeyboardMove, VirtualJoystickMove and
 * ScreenTapAttack each have an Init, reading the player or a weapon, that is not called here.
 */
using UnityEngine;

public class CrossPlatformInput : MonoBehaviour
{

	/// <summary>
	/// Stays null when its setting has a value that InitMove does not handle; each field below
	/// behaves the same way for its own setting.
	/// </summary>
	public IMoveInput moveInput;
	public ITransformInput transformInput;
	
	public IAttackInput attackInput;
	public IStormAttackInput stormAttackInput;
	
	public IOtherInput otherInput;


	/// <summary>
	/// Settings are read only here, so they must be set before this component is created.
	/// </summary>
	public CrossPlatformInput()
	{
		InitAttack();
		InitMove();
        InitTransform();
        InitStormAttack();

		InitOtherInput();
	}

	private void InitAttack()
	{
		switch(GameConfig.currentAttackControl)
		{
			case GameConfig.ATTACK_CONTROL.SCREEN_TAP:
				attackInput = new ScreenTapAttack();
				break;
			
			case GameConfig.ATTACK_CONTROL.KEYBOARD:
				attackInput = new KeyboardAttack();
				break;

			default:
				Debug.LogWarning("Couldn't set the current attack controls because the setting is unknown. Current Attack Controls: "
								+ GameConfig.currentAttackControl);
				break;
		}
	}

	private void InitMove()
	{
		switch(GameConfig.currentMoveControl)
		{
			case GameConfig.MOVE_CONTROL.KEYBOARD:
				moveInput = new KeyboardMove();
				break;
				
			case GameConfig.MOVE_CONTROL.VIRTUAL_JOYSTICK:
				moveInput = new VirtualJoystickMove();
				break;
			
			default:
				Debug.LogWarning("Couldn't set the current move controls because the setting is unknown. Current Move Controls: "
								+ GameConfig.currentMoveControl);
				break;
		}
	}

	private void InitTransform()
	{
		switch(GameConfig.currentTransformControl)
		{
			case GameConfig.TRANSFORM_CONTROL.KEYBOARD:
				transformInput = new KeyboardTransform();
				break;

			case GameConfig.TRANSFORM_CONTROL.SCREEN_TAP:
				transformInput = new TouchTransform();
				break;
			
			default:
				Debug.LogWarning("Couldn't set the current transform controls because the setting is unknown. Current Transform Controls: "
				                 + GameConfig.currentTransformControl);
				break;
		}
	}

	private void InitStormAttack()
	{
		switch(GameConfig.currentStormAttackControl)
		{
			case GameConfig.STORM_ATTACK_CONTROL.KEYBOARD:
				stormAttackInput = new KeyboardStormAttack();
				break;

			case GameConfig.STORM_ATTACK_CONTROL.SCREEN_TAP:
				stormAttackInput = new TouchStormAttack();
				break;
			
			default:
				Debug.LogWarning("Couldn't set the current storm attack controls because the setting is unknown. Current Storm Attack Controls: "
				                 + GameConfig.currentStormAttackControl);
				break;
		}
	}

	private void InitOtherInput()
	{
		switch(GameConfig.currentOtherControl)
		{
			case GameConfig.OTHER_CONTROL.KEYBOARD:
				otherInput = new KeyboardOther();
				break;

			case GameConfig.OTHER_CONTROL.SCREEN_TAP:
				otherInput = new TouchOther();
				break;
			
			default:
				Debug.LogWarning("Couldn't set the current other controls because the setting is unknown. Current Other Controls: "
				                 + GameConfig.currentOtherControl);
				break;
		}
	}
}
