/*
 * Turns the attack key into a tap trigger and a hold-to-charge trigger for IAttackInput. Init must
 * supply the weapon's charge time, and OnUpdate must run every frame. IsChargeTriggered then
 * reports each charged release once and clears it.
 */
using UnityEngine;

public class KeyboardAttack : IAttackInput
{
    private float chargeTime;
    private bool isCharging = false;
    private bool isFinishCharging = false;
    private bool unleashedAttack = false;
    private float totalChargeTime = 0f;
    private float totalChargeDelay = 0f;
    
    public KeyboardAttack()
    {
        
    }

    public bool IsAttackTriggered()
    {
        return Input.GetKeyDown(Singletons.gameManager.keyCodeAttack);
    }
    
    public void Init(BaseWeapon weapon)
    {
        chargeTime = weapon.chargeData.chargeTime;
    }
    
    /// <summary>
    /// Consumes the flag: returns true once per fully charged release, then false until the next
    /// one.
    /// </summary>
    public bool IsChargeTriggered()
    {
        bool chargeAttack = unleashedAttack;
        unleashedAttack = false;
        return chargeAttack;
    }
    
    public bool IsCharging()
    {
        return isCharging;
    }
    
    public void OnUpdate()
    {
        if(!Singletons.gameManager.isPaused)
        {
            // The second test also ends a charge whose key-up came while paused, because paused
            // frames skip this whole block.
            if (Input.GetKeyUp(Singletons.gameManager.keyCodeAttack) || (isCharging && !Input.GetKey(Singletons.gameManager.keyCodeAttack)))
            {
                if(isFinishCharging)
                {
                    unleashedAttack = true;
                    isFinishCharging = false;
                }
                isCharging = false;
                totalChargeTime = 0f;
                totalChargeDelay = 0f;
            }
            else if(Input.GetKeyDown(Singletons.gameManager.keyCodeAttack))
            {
                isCharging = true;
            }
            else if(Input.GetKey(Singletons.gameManager.keyCodeAttack) && isCharging)
            {
                totalChargeDelay += Time.deltaTime;
                // Example: with chargeTime 1 at 60 frames per second, the charge completes after
                // about 60 held frames. PlayChargeCompleted runs once per hold.
                if(totalChargeDelay >= chargeTime)
                {
                    if(!isFinishCharging)
                    {
                        isFinishCharging = true;
                        Singletons.player.PlayChargeCompleted();
                    }
                }
            }
        }
    }
}
