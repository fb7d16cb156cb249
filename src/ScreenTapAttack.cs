/*
 * Drives normal and charged attacks from the on-screen ATTACK button. A press edge triggers a
 * normal attack and starts charging, and OnUpdate, called each frame, adds frame time while the
 * button stays held. When that time reaches the weapon's chargeTime, the charge is marked finished
 * and the player's charge-complete effect plays. A release after that sets a one-shot flag that
 * IsChargeTriggered returns once.
 */
using UnityEngine;

public class ScreenTapAttack : IAttackInput
{
	/// <summary>
	/// Copied from the weapon by Init; it stays 0 if Init is never called, so the first held frame
	/// completes the charge.
	/// </summary>
	private float chargeTime;

	private bool isCharging;
	private bool isFinishCharging;
	private bool unleashedAttack;
	
	private float totalChargeTime;
	/// <summary>
	/// Seconds held since charging began; reset on release.
	/// </summary>
	private float totalChargeDelay;

	public ScreenTapAttack()
	{
    }


	public bool IsAttackTriggered()
	{
		// Reads the press edge directly, so the press that starts charging also reports a normal
		// attack.
		return Singletons.bridgeInputMobile.GetButtonDown(BridgeInputMobile.BUTTON.ATTACK);
	}

	public void Init(BaseWeapon weapon)
	{
		chargeTime = weapon.chargeData.chargeTime;
	}

	public bool IsChargeTriggered()
	{
		// Read-and-clear: a release after a full charge yields true on exactly one call.
		bool temp = unleashedAttack;
		unleashedAttack = false;
		return temp;
	}

	public bool IsCharging()
	{
		return isCharging;
	}

	public void OnUpdate()
	{
		// Branch order matters: a release is handled before a press, and time is added only on
		// frames with neither edge.
		if(Singletons.bridgeInputMobile.GetButtonUp(BridgeInputMobile.BUTTON.ATTACK))
		{
			if(isFinishCharging)
			{
				unleashedAttack = true;
				isFinishCharging = false;
			}
			isCharging = false;
			totalChargeTime = 0;
			totalChargeDelay = 0;
		}
		else if(Singletons.bridgeInputMobile.GetButtonDown(BridgeInputMobile.BUTTON.ATTACK))
		{
			isCharging = true;
		}
		else if(Singletons.bridgeInputMobile.GetButton(BridgeInputMobile.BUTTON.ATTACK) && isCharging)
		{
			// Example: with chargeTime 1 and 0.02 s frames, about 50 held frames after the press
			// frame are needed to complete the charge.
			totalChargeDelay += Time.deltaTime;
			// The !isFinishCharging check makes the effect play only once per charge.
			if(totalChargeDelay >= chargeTime && !isFinishCharging)
			{
				isFinishCharging = true;
				Singletons.player.PlayChargeCompleted();
			}
		}
		else
		{
			isCharging = false;
		}
	}
}
