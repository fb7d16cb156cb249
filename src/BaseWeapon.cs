/*
 * Runs a melee weapon's combo and charged attacks, and derives a power rating from its attack
 * data. Attack or ChargeAttack starts a coroutine that uses the delays in the current AttackData
 * to raise events for the owner and spawn a range box under rangeBoxAnchor. The box's hit events
 * become Hit calls on players, enemies, bosses and destructibles, and the box is destroyed
 * afterwards. canAttack blocks new attacks while a coroutine runs. lastAttackTime and
 * nextAttackIndex decide whether a finished step chains into the next entry of attackDatas.
 * Subclasses supply the trail display through the virtual ShowTrailRenderer and HideTrailRenderer
 * hooks.
 */
#region

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class BaseWeapon : MonoBehaviour
{
	#region CONSTANTS

	private const float RANGE_BOX_SHOW_TIME = 0.2f;
	/// <summary>
	/// Level cap used by LevelUp; in CalculatePower each level adds 30% of the combo's summed base
	/// damage.
	/// </summary>
	public const int WEAPON_MAX_LEVEL = 5;
	public const float EXTRA_DAMMAGE_PER_WEAPON_LEVEL = 0.3f;

	#endregion

	#region PUBLIC PROPERTIES

	/// <summary>
	/// Raised with the index of the combo step being started, before its hit delay runs.
	/// </summary>
	public delegate void OnAttacking(int attackStep);
	/// <summary>
	/// Event Handler for OnAttacking
	/// </summary>
	#pragma warning disable 67
	public event OnAttacking OnAttackingHandler;

	/// <summary>
	/// Raised true when a charged attack begins and false once its recovery wait ends.
	/// </summary>
	public delegate void OnChargeAttacking(bool isActive);
	/// <summary>
	/// Event Handler for OnChargeAttacking
	/// </summary>
	#pragma warning disable 67
	public event OnChargeAttacking OnChargeAttackingHandler;

	/// <summary>
	/// Raised false at charged-attack impact and true when that attack finishes.
	/// </summary>
	public delegate void OnBlockMovement(bool isFree);
	#pragma warning disable 67
	public event OnBlockMovement OnBlockMovementHandler;

	/// <summary>
	/// Raised false when a combo starts at step 0, and true when the combo wraps past its last step
	/// or lapses.
	/// </summary>
	public delegate void OnBlockMoveInput(bool isFree);
	#pragma warning disable 67
	public event OnBlockMoveInput OnBlockMoveInputHandler;

	/// <summary>
	/// Raised true while the hit delay runs and false once the range box spawns, so rotation can
	/// change only during the wind-up.
	/// </summary>
	public delegate void OnAcceptRotationChanging(bool isAccepting);
	#pragma warning disable 67
	public event OnAcceptRotationChanging OnAcceptRotationChangingHandler;

	/// <summary>
	/// Tipo de arma // diz se é pesada ou não
	/// </summary>
	public bool isHeavy;

	/// <summary>
	/// Range box anchor
	/// </summary>
	public GameObject rangeBoxAnchor;

	/// <summary>
	/// Dados do chargedAttack
	/// </summary>
	public ChargeAttackData chargeData;

	/// <summary>
	/// Dados dos attacks
	/// </summary>
	public AttackData[] attackDatas;

	/// <summary>
	/// Particula que aparece no impacto do chargedattack
	/// </summary>
	public ParticleSystem chargedImpactFX;

	/// <summary>
	/// Nivel da arma actual
	/// </summary>
	#pragma warning disable 649
	[NotRenamed]
	public int level;
	#pragma warning restore 649

	/// <summary>
	/// Ascensões existentes nesta arma
	/// </summary>
	[HideInInspector]
	public Ascension ascension;

	/// <summary>
	/// Dono desta arma
	/// </summary>
	[HideInInspector]
	public Player owner;

	/// <summary>
	/// Gets the ascension.
	/// </summary>
	/// <value>The ascension.</value>
	public Ascension Ascension
	{
		get
		{
			// Looks the component up lazily, so callers that run before Start still get it.
			if (ascension == null)
			{
				ascension = GetComponent<Ascension>();
			}

			return ascension;
		}
	}

	#endregion

	#region PRIVATE PROPERTIES

	/// <summary>
	/// The time interval allowed between pressing the attack button
	/// and having it still chained to a past attack
	/// </summary>
	public float attackChainingTime = 0.2f;

	/// <summary>
	/// Tripled for the length of a charged attack and divided back at its end: 10 becomes 30, then
	/// 10 again.
	/// </summary>
	float forceAttack = 10f;

	/// <summary>
	/// The last time the attack button was pressed
	/// </summary>
	protected float lastAttackTime;

	/// <summary>
	/// The next attack to perform from the attacks array
	/// </summary>
	protected int nextAttackIndex;

	/// <summary>
	/// Whether we may perform a new attack or not
	/// </summary>
	protected bool canAttack;

	/// <summary>
	/// AttackData actual
	/// </summary>
	protected AttackData currentAttackData;

	/// <summary>
	/// True when the owner is the scene's player; copied onto every range box this weapon creates.
	/// </summary>
	bool isPlayer;

	/// <summary>
	/// Set only by OverrideDamage; once set, hits on a Player use these values instead of the
	/// attack data's damage.
	/// </summary>
	int damageAttack;
	int damageChargedAttack;
	bool isOverrideDamage;

	#endregion

	#region UNITY METHODS

	/// <summary>
	/// Use this for initialization
	/// </summary>
	protected virtual void Start()
	{
		ascension = GetComponent<Ascension>();

		canAttack = true;
		HideTrailRenderer();

		if (chargedImpactFX != null)
		{
			chargedImpactFX.Stop();
		}

		// Computed once, so a later change of owner does not update it.
		isPlayer = owner == Singletons.player;
	}

	#endregion

	#region METHODS

	/// <summary>
	/// Every press is timestamped, even one ignored because an attack is still running;
	/// PerformAttackSteps reads that time to decide whether to chain.
	/// </summary>
	public virtual void Attack()
	{
		//Sets the lastAttackTime to the last time the attack button was pressed
		lastAttackTime = Time.time;
		
		//If we can't attack no need to go on
		if (!canAttack)
		{
			return;
		}
		
		//Performs the attack
		ChainNextAttack();
	}

	/// <summary>
	/// Loads the data for nextAttackIndex and runs it; movement input is blocked only when a combo
	/// starts at index 0, and stays blocked through chained steps.
	/// </summary>
	void ChainNextAttack()
	{
		//Else lets get the current attackData
		currentAttackData = attackDatas[nextAttackIndex];
		
		//Perform the logic. Animations, Particle Effects, Normal Damages..
		StartCoroutine("PerformAttackSteps");

		if (nextAttackIndex == 0)
		{
			OnBlockMoveInputHandler(false);
		}
	}
	
	/// <summary>
	/// One combo step: wind-up for timeDelayForHit, an active range box for rangeBoxShowTime, then
	/// recovery for waitTimeAfterAttack. With the defaults 0.1 + 0.2 + 0.1 a step takes 0.4 s,
	/// while the forward lunge is scheduled separately after moveForwardDelay.
	/// </summary>
	IEnumerator PerformAttackSteps()
	{
		// Held false across all three waits, so Attack and ChargeAttack ignore input until
		// recovery ends.
		canAttack = false;
		
		Invoke("MoveForward", currentAttackData.moveForwardDelay);
		OnAttackingHandler(nextAttackIndex);
		ShowTrailRenderer();
		OnAcceptRotationChangingHandler(true);
		
		yield return new WaitForSeconds(currentAttackData.timeDelayForHit);

		OnAcceptRotationChangingHandler(false);

		// The box sits under the anchor and follows the character while it exists; hits raised
		// during rangeBoxShowTime are resolved with currentAttackData.
		GameObject rangeBox = CreateRangeBox(currentAttackData.rangeBoxPrefab);
		RangeBox rangeBoxComponent = rangeBox.GetComponent<RangeBox>();
		rangeBoxComponent.EnemyHitHandler += OnEnemyHit;
		rangeBoxComponent.DestructibleHitHandler += OnDestructibleHit;
		rangeBoxComponent.PlayerHitHandler += OnPlayerHit;

		// Heavy weapons reuse the second combo sound for every step after the first; dual weapons
		// play a third sound for later steps.
		if(isHeavy){
			if (nextAttackIndex == 0){
				AudioController.Play("HeavyCombo1");
			}
			else if(nextAttackIndex == 1){
				AudioController.Play("HeavyCombo2");
			}else{
				AudioController.Play("HeavyCombo2");
			}
		}else{
			if (nextAttackIndex == 0){
				AudioController.Play("DualCombo1");
			}
			else if(nextAttackIndex == 1){
				AudioController.Play("DualCombo2");
			}else{
				AudioController.Play("DualComboDouble");
			}
		}


		yield return new WaitForSeconds(currentAttackData.rangeBoxShowTime);
		
		// Handlers are removed before the box is destroyed, so no hit is handled after the active
		// window.
		rangeBoxComponent.EnemyHitHandler -= OnEnemyHit;
		rangeBoxComponent.DestructibleHitHandler -= OnDestructibleHit;
		rangeBoxComponent.PlayerHitHandler -= OnPlayerHit;

		Destroy(rangeBox);

		yield return new WaitForSeconds(currentAttackData.waitTimeAfterAttack);
		
		canAttack = true;
		HideTrailRenderer();

		// Chains only if the last press came within attackChainingTime of the end of recovery.
		// With 0.2, a step ending at t = 1.0 chains after a press at 0.85 (gap 0.15) but resets
		// after one at 0.7 (gap 0.3).
		if (Time.time - lastAttackTime < attackChainingTime)
		{
			nextAttackIndex++;

			// Running past the last entry wraps to step 0 and frees movement input, but the combo
			// still chains, so ChainNextAttack blocks input again for the new step 0 and the combo
			// loops while presses keep landing in time.
			if (nextAttackIndex >= attackDatas.Length)
			{
				nextAttackIndex = 0;
				OnBlockMoveInputHandler(true);
			}
			ChainNextAttack();
		}
		else
		{
			nextAttackIndex = 0;
			OnBlockMoveInputHandler(true);
		}

	}
	
	/// <summary>
	/// Invoked by name after moveForwardDelay; the lunge lasts moveForwardTime from whatever
	/// currentAttackData holds at that moment.
	/// </summary>
	public virtual void MoveForward()
	{
		owner.StartMoveForAttack(currentAttackData.moveForwardTime);
	}
	
	/// <summary>
	/// Shares canAttack with the combo, so it is ignored mid-combo. It sets currentAttackData to
	/// chargeData so the hit handlers use the charge damage and attack type.
	/// </summary>
	public virtual void ChargeAttack()
	{
		//If we can't attack no need to go on
		if (!canAttack)
		{
			return;
		}
		currentAttackData = chargeData;
		StartCoroutine("PerformChargeAttackSteps");
	}
	
	/// <summary>
	/// Unlike the combo, the lunge starts inside the coroutine after moveForwardDelay and the hit
	/// delay counts from then, so the box appears at moveForwardDelay + timeDelayForHit.
	/// </summary>
	IEnumerator PerformChargeAttackSteps()
	{
		canAttack = false;
		forceAttack *= 3;
		
		OnChargeAttackingHandler(true);
		ShowTrailRenderer();
		
		yield return new WaitForSeconds(chargeData.moveForwardDelay);
		
		owner.StartMoveForAttack(chargeData.moveForwardTime);
		
		yield return new WaitForSeconds(chargeData.timeDelayForHit);

		GameObject rangeBox = CreateRangeBox(chargeData.rangeBoxPrefab);
		RangeBox rangeBoxComponent = rangeBox.GetComponent<RangeBox>();
		rangeBoxComponent.EnemyHitHandler += OnEnemyHit;
		rangeBoxComponent.DestructibleHitHandler += OnDestructibleHit;
		rangeBoxComponent.PlayerHitHandler += OnPlayerHit;

		// Movement stays blocked from impact until the recovery wait ends.
		OnBlockMovementHandler(false);
		if (chargedImpactFX != null)
		{
			chargedImpactFX.Play();
		}

		if(isHeavy){
			AudioController.Play("ChargeAttackHeavyImpact");
		}else {
			AudioController.Play("ChargeAttackDualImpact");
		}

		yield return new WaitForSeconds(chargeData.rangeBoxShowTime);
		
		rangeBoxComponent.EnemyHitHandler -= OnEnemyHit;
		rangeBoxComponent.DestructibleHitHandler -= OnDestructibleHit;
		rangeBoxComponent.PlayerHitHandler -= OnPlayerHit;

		Destroy(rangeBox);
		yield return new WaitForSeconds(chargeData.waitTimeAfterAttack);
		
		OnChargeAttackingHandler(false);
		OnBlockMovementHandler(true);
		HideTrailRenderer();
		
		canAttack = true;
		forceAttack /= 3;
	}

	/// <summary>
	/// The damage override applies only to Player targets, where the charged check picks which
	/// override value to use; the attack type passed on is always BASIC_ATTACK.
	/// </summary>
	void OnPlayerHit(Collider _player)
	{
		if (isOverrideDamage)
		{
			if (currentAttackData.attackType == CharacterBase.AttackType.CHARGED_ATTACK)
			{
				_player.GetComponent<Player>().Hit(damageChargedAttack, this, CharacterBase.AttackType.BASIC_ATTACK, transform.position);
			}
			else
			{
				_player.GetComponent<Player>().Hit(damageAttack, this, CharacterBase.AttackType.BASIC_ATTACK, transform.position);
			}
		}
		else
		{
			_player.GetComponent<Player>().Hit(currentAttackData.dammage, this, CharacterBase.AttackType.BASIC_ATTACK, transform.position);
		}
	}

	/// <summary>
	/// Enemies and bosses always take the attack data's damage and type; _isBoss only selects which
	/// component to fetch.
	/// </summary>
	void OnEnemyHit(Collider _collider, bool _isBoss)
	{
		if (_isBoss)
		{
			BeywarriorBoss enemy = _collider.gameObject.GetComponent<BeywarriorBoss>();
			enemy.Hit(currentAttackData.dammage, this, currentAttackData.attackType, transform.position);
		}
		else
		{
			Enemy enemy = _collider.gameObject.GetComponent<Enemy>();
			enemy.Hit(currentAttackData.dammage, this, currentAttackData.attackType, transform.position);
		}
	}

	void OnDestructibleHit(Collider collider)
	{
		collider.gameObject.GetComponent<GPIBase>().Hit(currentAttackData.attackType, this);
	}

	/// <summary>
	/// Spawns the prefab under rangeBoxAnchor at zero local offset and rotation, so its placement
	/// comes from the anchor; the prefab must carry a RangeBox component.
	/// </summary>
	protected GameObject CreateRangeBox(GameObject prefab)
	{
		GameObject rangeBox = Instantiate(prefab) as GameObject;
		Transform rangeBoxTransform = rangeBox.transform;
		rangeBoxTransform.parent = rangeBoxAnchor.transform;
		rangeBoxTransform.localPosition = Vector3.zero;
		rangeBoxTransform.localEulerAngles = Vector3.zero;
		rangeBox.GetComponent<RangeBox>().isPlayer = isPlayer;
		return rangeBox;
	}

	/// <summary>
	/// level up do weapon
	/// </summary>
	public void LevelUp()
	{
		// Incremented then clamped: from 5 the level stays 5. No lower bound is applied.
		level++;
		if (level > WEAPON_MAX_LEVEL)
		{
			level = WEAPON_MAX_LEVEL;
		}
	}

	/// <summary>
	/// Rates an arbitrary level without ascension.
	/// </summary>
	public int CalculatePower(int _weaponLevel)
	{
		return CalculatePower(_weaponLevel, false);
	}
	
	/// <summary>
	/// Uses the current level, and counts ascension only when requested and the weapon's type is
	/// not NONE.
	/// </summary>
	public int CalculatePower(bool _ascension)
	{
		return CalculatePower(level, (_ascension && Ascension.ascensionType != Ascension.ASCENSION_TYPE.NONE));
	}

	/// <summary>
	/// Power is combo damage per second of combo time. Example: three steps of 50 damage with
	/// default timings give 150 damage over 1.2 s. At level 1 with ascension this is 150 + round(1
	/// × 0.3 × 150) + (round(225) − 150) = 150 + 45 + 75 = 270, and 270 / 1.2 = 225.
	/// </summary>
	public int CalculatePower(int _weaponLevel, bool _ascention)
	{
		int totalDamages = GetTotalComboDammages();
		int weaponLevelModifier = Mathf.RoundToInt(_weaponLevel * EXTRA_DAMMAGE_PER_WEAPON_LEVEL * totalDamages);
		
		int ascensionModifier = 0;
		if (_ascention)
		{
			ascensionModifier = Mathf.RoundToInt(totalDamages * 1.5f) - totalDamages;
		}
		
		totalDamages = totalDamages + weaponLevelModifier + ascensionModifier;
		
		return Mathf.RoundToInt(totalDamages / GetTotalComboTime());
	}
	
	/// <summary>
	/// Counts only hit delay, box time and recovery; moveForwardDelay and moveForwardTime are left
	/// out.
	/// </summary>
	float GetTotalComboTime(){
		float totalTime = 0;
		for (int i = 0; i < attackDatas.Length; i++) {
			AttackData attackData = attackDatas[i];
			totalTime += attackData.timeDelayForHit + attackData.rangeBoxShowTime + attackData.waitTimeAfterAttack;
		}
		return totalTime;
	}
	
	int GetTotalComboDammages(){
		int totalDamages = 0;
		
		for (int i = 0; i < attackDatas.Length; i++) {
			totalDamages += attackDatas[i].dammage;
		}
		
		return totalDamages;
	}
	
	/// <summary>
	/// Unrecognized strings leave the type unchanged. global:: is needed because the Ascension
	/// property hides the type name inside this class.
	/// </summary>
	public virtual void SetAscension(string ascensionString)
	{
		switch (ascensionString)
		{
		case "Darkness":
			Ascension.ascensionType = global::Ascension.ASCENSION_TYPE.DARKNESS;
			break;
		case "Light":
			Ascension.ascensionType = global::Ascension.ASCENSION_TYPE.LIGHT;
			break;
		case "Crystal":
			Ascension.ascensionType = global::Ascension.ASCENSION_TYPE.CRYSTAL;
			break;
		}
	}
	
	/// <summary>
	/// Empty hooks; subclasses override them to display trails during attacks.
	/// </summary>
	public virtual void ShowTrailRenderer()
	{
	}

	public virtual void HideTrailRenderer()
	{
	}

	public virtual void Unequip()
	{}

	/// <summary>
	/// Stays in effect for the rest of the weapon's life, because nothing in this class clears
	/// isOverrideDamage.
	/// </summary>
	public void OverrideDamage(int _damageAttack, int _damageChargedAttack)
	{
		damageAttack = _damageAttack;
		damageChargedAttack = _damageChargedAttack;
		isOverrideDamage = true;
	}

	#endregion
}
