#region

using UnityEngine;

#endregion

/// <summary>
/// Timing and damage for one combo step. BaseWeapon waits timeDelayForHit, then shows the range box
/// for rangeBoxShowTime, then waits waitTimeAfterAttack, always in that order.
/// </summary>
public class AttackData : MonoBehaviour
{
	/// <summary>
	/// The range box prefab that will be used to detect enemy hit
	/// </summary>
	public GameObject rangeBoxPrefab;

	/// <summary>
	/// tempo do movimento
	/// </summary>
	public float moveForwardTime = 0.2f;

	/// <summary>
	/// Tempo a esperar para começar a movimentar
	/// </summary>
	public float moveForwardDelay = 0.2f;

	/// <summary>
	/// The delay between the attack animation and the detect of an enemy being hit
	/// </summary>
	public float timeDelayForHit = 0.1f;

	/// <summary>
	/// The amount of time the range box has to show in screen,
	/// and hit any necessary enemies
	/// </summary>
	public float rangeBoxShowTime = 0.2f;

	/// <summary>
	/// The amount of time to wait after the range box is over,
	/// allowing animation to complete
	/// </summary>
	public float waitTimeAfterAttack = 0.1f;

	/// <summary>
	/// Damage per hit for this step. CalculatePower also adds it into the combo total.
	/// </summary>
	public int dammage = 50;

	/// <summary>
	/// attack type //Dando overrides básicos..
	/// </summary>
	public CharacterBase.AttackType attackType;
}
