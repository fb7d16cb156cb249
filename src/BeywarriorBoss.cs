/*
 * Runs a boss enemy built on Player. Start clones the model, weapon, armor and spinner from the
 * inventory lists at one shared index and totals each phase's action counts. While the boss is
 * inside a "ZoneAttack" trigger, Update faces the player and, each time timerAttack reaches
 * coolDown, plays the next action of a shuffled sequence, or spins until its spinner time runs
 * out. Hit moves to the next phase at each health threshold and sends the chase target behind the
 * model, and StopRetreating polls until arrival before chasing the player again. Below half health
 * the materials blink red, and they blink faster below a quarter.
 */
using UnityEngine;
using System.Collections;

public class BeywarriorBoss : Player
{
	/// <summary>
	/// Seconds between red and normal colour toggles while blinking: TIME_HALF_HEALTH applies above
	/// a quarter of max health, TIME_QUARTER_HEALTH at or below it.
	/// </summary>
	private const float TIME_HALF_HEALTH = 1.0f;
	private const float TIME_QUARTER_HEALTH = 0.5f;

	/// <summary>
	/// Phases count from 1: bossInfo[currentPhase-1] holds the active phase's action counts, while
	/// bossInfo[currentPhase] holds the health threshold that starts the next phase.
	/// </summary>
	private int currentPhase = 1;
	/// <summary>
	/// Seconds Update waits between actions. Each action rewrites it: attack at the end of its
	/// coroutine, charged attack at once, spinner after each spin. The first wait is therefore 2.
	/// </summary>
	private float coolDown = 2f;
	public int spinnerDamage = 10;
	public int attackDamage = 10;
	public int chargedAttackDamage = 10;
	public float attackCoolDown = 2f;
	public float chargeAttackCoolDown = 2f;
	public float stormAttackCoolDown = 2f;
	public float spinnerAttackCoolDown = 1f;
	/// <summary>
	/// Compared against timerSpinner. In the attack zone that timer grows by whole cool-downs per
	/// cycle, and outside the zone it grows by frame time.
	/// </summary>
	public float timeOnSpinner = 5f;
	public float timeWaitChargeAttack = 2f;

	private Interaction_Chase scriptChase;
	[HideInInspector]
	public PathAgentComponent pathAgent;
	private SteeringAgentComponent scriptSteering;

	private bool isAttacking;
	private bool isChargingInput;
	private bool isRetreating;
	private bool isDying;
	private bool isPerformingAction;
	int indexReference;
	float timerAttack;
	float timerSpinner;

	bool canAttack;
	/// <summary>
	/// Per phase, the number of actions in one generated sequence. For example, counts of 3
	/// attacks, 1 charged and 2 spinner give 6.
	/// </summary>
	int[] segmentBySequence;
	BossAction[] sequence;
	int indexActionSequence;

	/// <summary>
	/// Counts re-checks in StopRetreating. Rescheduling is allowed while it is 0 to 4, so there are
	/// at most five extra 0.5 s polls and a retreat lasts at most 1 + 2.5 = 3.5 s.
	/// </summary>
	int testStopRetreating;

	[SerializeField]
	public BossInfo[] bossInfo;

	public GameObject deathFX;
	public GameObject burstFX;

	private SpawnPoint spawnPoint;
	public enum BossAction
	{
		ATTACK,
		CHARGED_ATTACK,
		SPINNER_ATTACK
	}

	protected override void Start ()
	{
		AudioController.PlayMusic ("BossFight");

		pathAgent = GetComponent<PathAgentComponent>();
		scriptChase = GetComponent<Interaction_Chase>();
		scriptChase.m_chaseObject = Singletons.player.gameObject;
		scriptSteering = GetComponent<SteeringAgentComponent> ();
		scriptSteering.m_isOnFoot = true;

		// This index is used for all four inventory lists and for listBeywarriorInfo, so each list
		// needs an entry at it.
		indexReference = Singletons.inventory.GetLockedWarrior ();

		GameObject newBeywarrior = (GameObject)Instantiate( Singletons.inventory.listBeywarrior[indexReference] );
		newBeywarrior.transform.parent = transform;
		newBeywarrior.transform.localPosition = Vector3.zero;
		model = newBeywarrior;
		FindModelGameObject(newBeywarrior.GetComponent<ItemInfoWarrior>());

		GameObject newWeapon = (GameObject)Instantiate( Singletons.inventory.listWeapon[indexReference] );
		newWeapon.transform.parent = transform;
		newWeapon.transform.localPosition = Vector3.zero;
		weapon = newWeapon.GetComponent<BaseWeapon>();
		weapon.owner = this;
		// Replaces the weapon's own damage with this boss's inspector values before equipping.
		weapon.OverrideDamage(attackDamage, chargedAttackDamage);
		OnEquip();

		GameObject newArmor = (GameObject)Instantiate( Singletons.inventory.listArmor[indexReference] );
		newArmor.transform.parent = transform;
		armor = newArmor.GetComponent<BaseArmor>();

		GameObject newSpinner = (GameObject)Instantiate( Singletons.inventory.listSpinner[indexReference] );
		newSpinner.transform.parent = transform;
		newSpinner.transform.localPosition = Vector3.zero;
		spinner = newSpinner.GetComponent<Spinner>();
		spinner.owner = this;
		spinner.HideSpinner ();
		
		vectorDirection = Vector3.forward;
		lastNoneZeroDirection = Vector3.zero;

		selfTransform = GetComponent<Transform>();
		colliderOnFoot = GetComponent<BoxCollider>();
		colliderOnSpinner = GetComponent<CapsuleCollider>();
		transitionFX.Stop();

		spinner.HideSpinner();
		animationController.PlayMovement();
		currentHealth = maxHealth;

		//init phase array
		segmentBySequence = new int[bossInfo.Length];
		// The sum per phase is used as both the sequence length and the regeneration limit in
		// Update.
		for(int i=0;i<bossInfo.Length;i++)
		{
			segmentBySequence[i] = bossInfo[i].attackFrequence + bossInfo[i].chargedAttackFrequence + bossInfo[i].spinnerAttackFrequence;
		}

		// Needs model, which is assigned above. The accessory materials are read only when the
		// referenced objects exist, matching the null checks in the colour methods.
		modelMainMaterial = model.GetComponentInChildren<SkinnedMeshRenderer>().material;

		modelAccessory1GameObject = (Singletons.inventory.listBeywarriorInfo[indexReference] as ItemInfoWarrior).modelAccessory1GameObjectRef;
		if(modelAccessory1GameObject != null)
		{
			modelAccessory1Material = modelAccessory1GameObject.renderer.material;
		}

		modelAccessory2GameObject = (Singletons.inventory.listBeywarriorInfo[indexReference] as ItemInfoWarrior).modelAccessory2GameObjectRef;
		if(modelAccessory2GameObject != null)
		{
			modelAccessory2Material = modelAccessory2GameObject.renderer.material;	
		}
	}

	bool isBlinking;
	public override void Hit (	int _damages, BaseWeapon _weapon, AttackType _hurtReaction, Vector3 _impactPosition, bool _byPassInvincibility=false)
	{
		if(isDead == false)
		{
			// Always passes true as _byPassInvincibility, whatever the caller gave.
			base.Hit(_damages, _weapon, _hurtReaction, _impactPosition, true);

			if(isBlinking == false && currentHealth <= maxHealth/2f)
			{
				isBlinking = true;
			}

			// The bound check keeps the last phase from reading past bossInfo. Only one phase
			// advances per hit, even if the damage crosses several thresholds.
			if(currentPhase < bossInfo.Length && currentHealth <= bossInfo[currentPhase].healthRemaining)
			{
				if(onSpinner == true)
				{
					GetOffSpinner();
				}

				float distanceFallBackFromStart = 30.0f;
				currentPhase++;
				isRetreating = true;
				testStopRetreating =0;

				// Shortens the fall-back distance by 2 until the point behind the model lies on
				// the path terrain. If no point fits, the loop runs 30, 28, ..., 0 and stops at
				// -2, which gives a point 2 units in front.
				while( Singletons.spawnManager.pathManager.PathTerrain.IsInBounds( model.transform.position - model.transform.forward* distanceFallBackFromStart ) == false &&  distanceFallBackFromStart >= 0)
				{
					distanceFallBackFromStart -= 2.0f;
				}

				// CYCLONE and HURRICANE storms launch 1 s after the retreat starts. FIREWHIRL and
				// TYPHOON launch when it ends, in StopRetreating.
				if(spinner.stormAttack.stormAttackType == StormAttack.StormAttackType.CYCLONE || spinner.stormAttack.stormAttackType == StormAttack.StormAttackType.HURRICANE )
				{
					Invoke("StormAttackLaunch", 1.0f);
				}

				// A temporary object that serves as the chase target until StopRetreating points
				// the chase back at the player.
				GameObject target = new GameObject("TargetBoss");
				target.transform.position = model.transform.position - model.transform.forward * distanceFallBackFromStart;
				scriptChase.m_chaseObject = target;
				Invoke ("StopRetreating", 1f);
				scriptSteering.enabled = true;
				isAttacking = false;
				animationController.PlayMovement();
			}
		}
	}

	void StopRetreating()
	{
		// Keeps polling every 0.5 s while the boss is farther than the steering arrival distance
		// from the target, up to the retry limit.
		if(scriptSteering.m_arrivalDistance < Vector3.Distance(transform.position, scriptChase.m_chaseObject.transform.position) && testStopRetreating <= 4)
		{
			Invoke ("StopRetreating", 0.5f);
			testStopRetreating++;
		}
		else
		{
			isRetreating = false;
			scriptChase.m_chaseObject = Singletons.player.gameObject;
			if(spinner.stormAttack.stormAttackType == StormAttack.StormAttackType.FIREWHIRL || spinner.stormAttack.stormAttackType == StormAttack.StormAttackType.TYPHOON )
			{
				Invoke("StormAttackLaunch", 1.0f);
			}
		}
	}

	/// <summary>
	/// Setting isDying turns off Update, the trigger handlers, KnockBack and GetBackOn. The object
	/// is destroyed 6 s later, and the spawn point is told only if SetSpawnPoint was called.
	/// </summary>
	protected override void Die(bool fallDeath=false)
	{
		isDead = true;
		ChangeMaterialToNormalColor();
		GameObject deathFXObject = (GameObject)Instantiate( deathFX );
		deathFXObject.transform.parent = transform;
		deathFXObject.transform.localPosition = new Vector3(0,0.5f,0);

		GameObject burstFXObject = (GameObject)Instantiate( burstFX );
		burstFXObject.transform.parent = transform;
		burstFXObject.transform.localPosition = new Vector3(0,0.5f,0);

		isDying = true;
		scriptChase.enabled = false;
		scriptSteering.enabled = false;
		pathAgent.CancelActiveRequest();
		rigidbody.velocity = Vector3.zero;
		animationController.PlayBossDeath();
		Invoke ("DestroyModel", 6f);

		if(spawnPoint != null)
		{
		spawnPoint.ChildDeath();
		}
	}

	private void DestroyModel()
	{
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		// Entering the attack zone sets isAttacking, which drives Update. Steering stops only on
		// foot, so the boss keeps moving while on the spinner.
		if(other.tag == "ZoneAttack" && isDying == false && isRetreating == false)
		{
			if(onSpinner == false)
			{
				scriptSteering.enabled = false;
			}
			isAttacking = true;
			animationController.StopMovement();
		}

		if(cycloneActivated == true && other.tag == "Player")
		{
			Singletons.player.Hit(spinner.attackDamage, weapon, AttackType.STORM_ATTACK, transform.position, false);
		}
	}
	
	private void OnCollisionEnter(Collision other)
	{
		// Any spinner contact triggers a SPINNER_BUMP reaction, but damage is dealt only while the
		// spinner is attacking. Otherwise the hit deals 0.
		if(other.gameObject.tag == "Player" && onSpinner == true )
		{
			if(spinner.IsAttacking == true)
			{
				Singletons.player.Hit(spinnerDamage, weapon, AttackType.SPINNER_BUMP, transform.position, false);
			}
			else
			{
				Singletons.player.Hit(0, weapon, AttackType.SPINNER_BUMP, transform.position, false);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "ZoneAttack" && isDying == false && isRetreating == false)
		{
			scriptSteering.enabled = true;
			isAttacking = false;

			if(onSpinner == false)
			{
				animationController.PlayMovement();
			}
		}
	}
	
	public override void  KnockBack (	Vector3 _impactPosition, float _impactForce, bool _isAttracting=false)
	{
		if(isDying == false)
		{
			scriptSteering.enabled = false;
			pathAgent.CancelActiveRequest();
			animationController.StopMovement();
			// Pushes away from the impact point, or toward it when attracting. Speed is twice the
			// force, so a force of 5 gives a speed of 10. Steering resumes 0.5 s later in
			// GetBackOn.
			Vector3 direction = _isAttracting == false ? transform.position - _impactPosition : _impactPosition - transform.position;
			direction.Normalize();
			rigidbody.velocity =   direction * _impactForce * 2;
			Invoke ("GetBackOn", 0.5f);
		}
	}

	void GetBackOn()
	{
		// Stays stopped if the boss is dying or has entered the attack zone in the meantime.
		if(isDying == false && isAttacking == false)
		{
			scriptSteering.enabled = true;
			scriptChase.ResetRequest();
			rigidbody.velocity = Vector3.zero;
			animationController.PlayMovement();
		}
	}
	
	private void PlayAttackAnim(int _attackStep)
	{
		animationController.PlayAttack(_attackStep);
	}
	
	private void OnAcceptMovement(bool _isAccepting)
	{
		canMove = _isAccepting;

		// Steering comes back only when movement is allowed and the boss is outside the attack
		// zone. If movement is allowed inside the zone, steering stays as it is.
		if(canMove == true && isAttacking == false)
		{
			scriptSteering.enabled = true;
		}
		else if(canMove == false)
		{
			scriptSteering.enabled = false;
		}
	}
	
	private void OnMovingFoward()
	{
		// Moves one world unit along the model's facing per call.
		transform.position += model.transform.forward; 
	}

	protected override void Update ()
	{
		if(isDying == false)
		{
			// Actions are timed only while no action is running and no retreat is under way, so
			// timerAttack pauses during attack combos and charges.
			if(isAttacking == true && isPerformingAction ==false && isRetreating == false)
			{
				model.transform.rotation = Quaternion.Slerp(model.transform.rotation, Quaternion.LookRotation(Singletons.player.transform.position - transform.position, Vector3.up), 15 * Time.deltaTime);
				timerAttack += Time.deltaTime;


				if(timerAttack >= coolDown )
				{
					timerAttack = 0;
	
					if(onSpinner)
					{
						// Spinner time advances by the cool-down just waited. With a prior
						// cool-down of 2, spinnerAttackCoolDown 1 and timeOnSpinner 5,
						// timerSpinner goes 2, 3 and 4 with a spin each time, then dismounts at 5.
						timerSpinner += coolDown;
	
						if(timeOnSpinner <= timerSpinner)
						{
							timerSpinner = 0;
							GetOffSpinner();
						}
						else
						{
							spinner.Attack();
							animationController.PlaySpinnerAttack();
							coolDown = spinnerAttackCoolDown;
						}
					}
					else
					{
						//generate random sequence
	
						if(sequence == null || segmentBySequence[currentPhase-1] <= indexActionSequence || sequence.Length <= indexActionSequence )
						{
							indexActionSequence = 0;
							GenerateSequence();
						}
	
	
						switch(sequence[indexActionSequence])
						{
							case BossAction.ATTACK:
								// The coroutine sets isPerformingAction, so Update waits until the
								// combo ends before counting the next cool-down.
								StartCoroutine("attack");
								break;
							case BossAction.CHARGED_ATTACK:
								chargeAttack();
								coolDown = chargeAttackCoolDown;
								break;
							case BossAction.SPINNER_ATTACK:
								GetOnSpinner();
								break;
						}
	
						indexActionSequence++;
	
					}
				}
	
			}
			else if(scriptSteering.enabled == false && isAttacking == false && isPerformingAction == false)
			{
				scriptSteering.enabled = true;
			}
			else if(onSpinner )
			{
				timerSpinner += Time.deltaTime;
				timerAttack += Time.deltaTime;
	
				if(timeOnSpinner <= timerSpinner && timerAttack >= coolDown)
				{
					timerSpinner =0 ;
					timerAttack = 0;
					GetOffSpinner();
				}
				else if( timerAttack >= coolDown && timeOnSpinner > timerSpinner)
				{
					timerAttack = 0;
					spinner.Attack();
					animationController.PlaySpinnerAttack();
					coolDown = spinnerAttackCoolDown;
				}
			}
	
			if(isBlinking)
			{
				timePassLowHealth += Time.deltaTime;
	
				// && binds tighter than ||: above a quarter of max health the colour toggles every
				// 1 s, and at or below a quarter every 0.5 s.
				if(timePassLowHealth >= TIME_HALF_HEALTH && currentHealth > maxHealth /4f || timePassLowHealth >= TIME_QUARTER_HEALTH && currentHealth <= maxHealth/4f)
				{
					timePassLowHealth = 0;
	
					if(isRed)
					{
						isRed =false;
						ChangeMaterialToNormalColor();
					}
					else
					{
						isRed =true;
						ChangeMaterialToHitColor();
					}
				}
			}
		}
	}
	

	float timePassLowHealth;
	bool isRed;
	void ChangeMaterialToHitColor()
	{
		modelMainMaterial.color = new Color(1,0,0,1);

		if(modelAccessory1GameObject != null)
		{
			modelAccessory1Material.color = new Color(1,0,0,1);
		}

		if(modelAccessory2GameObject != null)
		{
			modelAccessory2Material.color = new Color(1,0,0,1);
		}
	}
	void ChangeMaterialToNormalColor()
	{
		modelMainMaterial.color = new Color(1,1,1,1);
		
		if(modelAccessory1GameObject != null)
		{
			modelAccessory1Material.color = new Color(1,1,1,1);
		}
		
		if(modelAccessory2GameObject != null)
		{
			modelAccessory2Material.color = new Color(1,1,1,1);	
		}	
	}

	protected override void SmallHitFeedBack(){}

	protected override void BigHitFeedBack(){}

	/// <summary>
	/// Three swings 0.3 s apart, plus a fourth if the weapon has at least four attack entries, so a
	/// combo lasts 0.6 or 0.9 s.
	/// </summary>
	IEnumerator attack()
	{
		isPerformingAction = true;
		weapon.Attack();
		yield return new WaitForSeconds(0.3f);
		weapon.Attack();
		yield return new WaitForSeconds(0.3f);
		weapon.Attack();
		if(weapon.attackDatas.Length >=4)
		{
			yield return new WaitForSeconds(0.3f);
			weapon.Attack();
		}
		coolDown = attackCoolDown;
		isPerformingAction = false;
	}

	protected override void StormAttackLaunch()
	{	
		AudioController.Play("StormAttack");
		spinner.StartStormAttack(this, true);
	}

	/// <summary>
	/// Chains three steps: charge animation, then completion FX after the weapon's charge time,
	/// then the swing after timeWaitChargeAttack. isPerformingAction stays set until
	/// PlayChargeAttackAnim is called with false.
	/// </summary>
	void chargeAttack()
	{
		isPerformingAction = true;
		isChargingAttack = true;
		PlayChargeAnim(false);
		Invoke("PlayChargeCompleted", weapon.chargeData.chargeTime);
	}


	public override void PlayChargeCompleted()
	{
		chargeCompletedLeftFX.Play();
		chargeCompletedRightFX.Play();
		Invoke("PlayChargeAttack", timeWaitChargeAttack);
	}

	public void PlayChargeAttack()
	{
		weapon.ChargeAttack();
		isChargingAttack = false;
	}

	protected override void OnBlockMoveInput(bool _isFree)
	{
		if(_isFree == true && isChargingInput == true)
		{
			isChargingBegin = true;
		}
	}
	
	/// <summary>
	/// Steers for _time seconds with knockback disabled, and StopMovingForAttack restores both.
	/// </summary>
	public override void StartMoveForAttack(float _time)
	{
		canBeKnockBack = false;
		isMovingForAttack = true;
		scriptSteering.enabled = true;
		Invoke ("StopMovingForAttack", _time);
	}
	
	protected override void StopMovingForAttack()
	{
		scriptSteering.enabled = false;
		isMovingForAttack = false;
		canBeKnockBack = true;
	}

	public override void PlayChargeAttackAnim(bool _isStarting)
	{
		base.PlayChargeAttackAnim(_isStarting);

		if(_isStarting  == false)
		{
			isPerformingAction = false;
		}
	}

	protected override void GetOnSpinner()
	{
		onSpinner = true;
		AudioController.Play("Spawning");
		colliderOnFoot.enabled = false;
		colliderOnSpinner.enabled = true;
		spinnerTrailFX.Play();

		// Low mass and some drag let bumps push the spinner around. Y position stays frozen, and
		// the model is raised 2.2 to sit on the spinner.
		rigidbody.mass = 1.0f;
		rigidbody.drag = 0.5f;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;

		spinner.ShowSpinner();

		model.transform.localPosition = new Vector3(0, 2.2f, 0);
		scriptSteering.m_isOnFoot = false;
		scriptSteering.m_overrideArrived = true;
	}

	protected override void GetOffSpinner()
	{
		onSpinner = false;
		AudioController.Play("Unspawning");
		colliderOnFoot.enabled = true;
		colliderOnSpinner.enabled = false;
		spinnerTrailFX.Stop();

		// The heavy mass and zero velocity make the boss hard to push on foot. Movement animation
		// resumes only outside the attack zone.
		rigidbody.mass = 100.0f;
		rigidbody.drag = 0f;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
		rigidbody.velocity = Vector3.zero;
		
		isMoving = false;
		spinner.HideSpinner();
		
		model.transform.localPosition = new Vector3(0, 0, 0);
		scriptSteering.m_isOnFoot = true;
		scriptSteering.m_overrideArrived = false;

		if(isAttacking == false)
		{
			animationController.PlayMovement();
		}

	}
	
	private void GenerateSequence()
	{
		int nbAttack = bossInfo[currentPhase-1].attackFrequence;
		int nbChargedAttack= bossInfo[currentPhase-1].chargedAttackFrequence;
		int nbSpinner = bossInfo[currentPhase-1].spinnerAttackFrequence;
		int index =0;

		sequence = new BossAction[segmentBySequence[currentPhase-1]];

		while(index < sequence.Length)
		{
			// Random.Range with ints excludes the maximum, so values are 0 to 3. A 3, or a draw
			// for an action whose count is used up, fills nothing and draws again. The loop ends
			// once the counts exactly fill the array, because its length is their sum. For
			// example, 2 attacks and 1 spinner can give ATTACK, SPINNER, ATTACK.
			int randomValue = Random.Range(0,4);

			switch (randomValue)
			{
			case 0:	// attack
				if(nbAttack > 0)
				{
					sequence[index] = BossAction.ATTACK;
					nbAttack--;
					index++;
				}
				break;
			case 1: //chargeAttack
				if(nbChargedAttack > 0)
				{
					sequence[index] = BossAction.CHARGED_ATTACK;
					nbChargedAttack--;
					index++;
				}
				break;
			case 2: //spinner
				if(nbSpinner > 0)
				{
					sequence[index] = BossAction.SPINNER_ATTACK;
					nbSpinner--;
					index++;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Lets Die notify the spawn point. Without this call, no notification is sent.
	/// </summary>
	public void SetSpawnPoint(SpawnPoint _spawnPoint)
	{
		spawnPoint = _spawnPoint;
	}
}
