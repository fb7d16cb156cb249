#region

using UnityEngine;

#endregion

/// <summary>
/// Adds a charge duration to the inherited timings. It is run by PerformChargeAttackSteps.
/// </summary>
public class ChargeAttackData : AttackData
{
	/// <summary>
	/// The amount of time the character is charging before calling the ChargeAttack
	/// </summary>
	public float chargeTime = 0.5f;
}
