/*
 * A two-trail weapon whose hits damage the Player. It plays a chained combo from attackDatas and a
 * single charge attack, and each one spawns a temporary range box. One Attack call runs every
 * combo step in turn through PerformAttackSteps, while canAttack refuses overlapping calls. The
 * three events tell subscribers when each step starts, when to lunge and whether movement is
 * allowed. ShowTrailRenderer holds the trails at full length, and Update fades them once
 * HideTrailRenderer switches it on.
 */
using UnityEngine;
using System.Collections;

public class CorruptedNinjaSword : BaseWeapon
{
	public TrailRenderer rightTrailRenderer;
	public TrailRenderer leftTrailRenderer;
	private float timeHide;
	private float timeValue;

	public float trailTimeValue = 1;

	public GameObject rangeBoxAnchorUnder;

	public delegate void OnAttacking(int attackStep);
	public event OnAttacking OnAttackingHandler;
	
	public delegate void OnMovingFoward();
	public event OnMovingFoward OnMovingFowardHandler;
	
	public delegate void OnAcceptMovement(bool isAccepting);
	public event OnAcceptMovement OnAcceptMovementHandler;

	public override void Attack ()
	{
		// lastAttackTime is stamped even when the attack is refused.
		lastAttackTime = Time.time;
		if (!canAttack)	return;
			
			ChainNextAttack ();
		
		
		// Movement is blocked only when a fresh combo starts; the last step re-allows it.
		if(nextAttackIndex == 0)	OnAcceptMovementHandler(false);
	}
	private void ChainNextAttack ()
	{
		currentAttackData = attackDatas [nextAttackIndex];		
		// The coroutine runs synchronously up to its first yield, so canAttack is already false
		// when this returns.
		StartCoroutine ("PerformAttackSteps");
	}

	//trail
	private IEnumerator PerformAttackSteps ()
	{
		canAttack = false;
		ShowTrailRenderer ();
		OnAttackingHandler(nextAttackIndex);		
		yield return new WaitForSeconds (currentAttackData.timeDelayForHit);
		OnMovingFowardHandler();		
		GameObject rangeBox = CreateRangeBox (currentAttackData.rangeBoxPrefab);		
		RangeBox rangeBoxComponent =  rangeBox.GetComponent<RangeBox> ();
		// Hits are reported only while the box exists. The handler removed below matches this one
		// because delegates compare by target and method.
		rangeBoxComponent.PlayerHitHandler += new RangeBox.OnPlayerHit (OnPlayerHit);	

		AudioController.Play ("DualCombo1");
		yield return new WaitForSeconds (currentAttackData.rangeBoxShowTime);

		rangeBoxComponent.PlayerHitHandler -= new RangeBox.OnPlayerHit (OnPlayerHit);
		Destroy (rangeBox);		
		AudioController.Play ("DualCombo2");
		yield return new WaitForSeconds (currentAttackData.waitTimeAfterAttack);

		canAttack = true;
		HideTrailRenderer ();
		nextAttackIndex++;

		// Each finished step starts the next without a gap. For example, with three attackDatas,
		// steps 0, 1 and 2 run back to back, then the index resets to 0 and movement is allowed
		// again.
		if (nextAttackIndex < attackDatas.Length)			
			ChainNextAttack ();
		else {
			nextAttackIndex = 0;
			OnAcceptMovementHandler(true);
		}
	}

	public override void ChargeAttack ()
	{
		if (!canAttack)
			return;
		
		// OnPlayerHit reads currentAttackData, so charge hits use chargeData's damage.
		currentAttackData = chargeData;
		StartCoroutine ("PerformChargeAttackSteps");
	}

	private IEnumerator PerformChargeAttackSteps ()
	{
		canAttack = false;
		ShowTrailRenderer ();
		yield return new WaitForSeconds (chargeData.timeDelayForHit);
		AudioController.Play ("DualComboDouble");
		GameObject rangeBox = CreateRangeBoxUnder (chargeData.rangeBoxPrefab);
		
		RangeBox rangeBoxComponent = rangeBox.GetComponent<RangeBox> ();
		rangeBoxComponent.PlayerHitHandler += new RangeBox.OnPlayerHit (OnPlayerHit);
		
		yield return new WaitForSeconds (chargeData.rangeBoxShowTime);
		
		rangeBoxComponent.PlayerHitHandler -= new RangeBox.OnPlayerHit (OnPlayerHit);
		Destroy (rangeBox);
		
		yield return new WaitForSeconds (chargeData.waitTimeAfterAttack);
		HideTrailRenderer ();
		canAttack = true;
	}

	private void OnPlayerHit (Collider _player)
	{		
		Player player = _player.GetComponent<Player> ();
		// Both combo hits and charge hits are reported as BASIC_ATTACK.
		player.Hit (currentAttackData.dammage, this, CharacterBase.AttackType.BASIC_ATTACK, transform.position);
	}

	protected GameObject CreateRangeBoxUnder (GameObject prefab)
	{
		GameObject rangeBox = Instantiate (prefab) as GameObject;
		Transform rangeBoxTransform = rangeBox.transform;
		rangeBoxTransform.parent = rangeBoxAnchorUnder.transform;
		rangeBoxTransform.localPosition = Vector3.zero;
		rangeBoxTransform.localEulerAngles = Vector3.zero;
		// The charge box is doubled in X and Y relative to the under anchor.
		rangeBoxTransform.localScale = new Vector3 (2, 2, 1);
		
		return rangeBox;
	}

	public override void HideTrailRenderer ()
	{
		// Enabling the component starts the fade in Update.
		enabled = true;
	}
	
	public override void ShowTrailRenderer ()
	{
		rightTrailRenderer.time = trailTimeValue;
		leftTrailRenderer.time = trailTimeValue;
		// Disabling stops Update, so the trails keep their full length while the attack lasts.
		enabled = false;
		timeHide = 0;
	}

	void Update ()
	{
		// At four times real time the fade takes a quarter second; for example, at 60 fps
		// timeValue drops from 1 to about 0.93 in the first frame.
		timeHide += Time.deltaTime * 4;

		timeValue = Mathf.Lerp(trailTimeValue,0,timeHide);
		rightTrailRenderer.time = timeValue;
		leftTrailRenderer.time = timeValue;

		// Lerp clamps its factor to 1, so timeValue reaches exactly 0 and the component turns
		// itself off.
		if(timeValue == 0)
		{
			timeHide = 0;
			enabled = false;
		}
	}
}
