/*
 * Drives the controllable character each frame: it reads input through the input interfaces, moves
 * the character on foot by translation or on the spinner by rigidbody forces, and rides rails by
 * handing movement to a NavMeshAgent. Update runs the steps in a fixed order (rail, attack, move,
 * storm attack, transformation, menus), and shared flags such as onSpinner, isOnRail, isOnSwitch,
 * canMove and canUseMoveInput decide which branch each step takes. Hit routes each AttackType to a
 * small or big hurt reaction and a knockback before passing the damage to the base class. Many
 * delayed transitions (regaining control, leaving a switch, respawn, hit flashes) are scheduled
 * with Invoke by method name, so renaming those methods breaks them silently. The weapon reports
 * its attack and movement-lock events through handlers that OnEquip subscribes and OnUnequip and
 * OnDestroy remove.
 */
using UnityEngine;

public class Player : CharacterBase
{
	#region Instance Variables
	#region Public/[HideInInspector]
	[HideInInspector]
	public OverHeadIcon icon;
	[HideInInspector]
	public Rail railToJumpOn;
	[HideInInspector]
	public bool isJumpingOnRail = false;
	[HideInInspector]
	public bool isOnRail = false;
	[HideInInspector]
	public bool isRailReversed = false;
	[HideInInspector]
	public bool onSpinner = false;
	[HideInInspector]
	public bool isOnSwitch = false;
	[HideInInspector]
	public bool isInCharge = false;
	[HideInInspector]
	public Transform selfTransform;
	[HideInInspector]
	public EnemySlotManager enemySlotManager = null;
	
	[HideInInspector]
	public Vector3 startingRotation = new Vector3(0f, 180f, 0f);
	#endregion
	#region public
	public GameObject[] enemySlot;
	
	public float transformationTime = 0.2f;
	public Spinner spinner;
	public ParticleSystem transitionFX;
	public ParticleSystem chargeIdleLeftFX;
	public ParticleSystem chargeCompletedLeftFX;
	public ParticleSystem chargeIdleRightFX;
	public ParticleSystem chargeCompletedRightFX;
	public ParticleSystem spinnerTrailFX;
	
	/// <summary>
	/// Bitmask with only layer 8 set by default. Both the ground raycast and the wall raycasts use
	/// it.
	/// </summary>
	public LayerMask layerBlocking = 1 << 8;
	
	/// <summary>
	/// Length of vectorDirection after SetWaypoint scales it. Move adds vectorDirection * deltaTime
	/// per frame, so this is in units per second.
	/// </summary>
	public float speedOnFoot = 0.2f;
	/// <summary>
	/// Multiplier applied to foot speed on tar, e.g. 0.2 * 0.3 = 0.06.
	/// </summary>
	public float modSpeedTar = 0.3f;
	public float speedOnSpinner = 10f;
	public float invincibilityTimeSmallHurt = 0.3f;
	public float invincibilityTimeBigHurt = 0.8f;
	/// <summary>
	/// Compared against velocity.sqrMagnitude, so 400 corresponds to a speed of 20.
	/// </summary>
	public float magnitudeForSpeedCaping = 400f;
	/// <summary>
	/// Force applied on the spinner once the speed cap is exceeded, replacing the normal push.
	/// </summary>
	public float forceCaping = 10f;
	
	// SOUND //
	private AudioObject soundCharging;
	private AudioObject soundRailing;
	#endregion
	
	#region Protected
	/// <summary>
	/// Cleared by StartMoveForAttack and restored by StopMovingForAttack, so attack dashes cannot
	/// be interrupted by hits.
	/// </summary>
	protected bool canBeKnockBack = true;
	
	/// <summary>
	/// Normalized horizontal direction scaled by walking speed. Move uses it for translation and
	/// Update uses it to rotate the model.
	/// </summary>
	protected Vector3 vectorDirection;
	/// <summary>
	/// Last non-zero vectorDirection, already scaled by speed. StartMoveForAttack uses it to dash
	/// forward without input.
	/// </summary>
	protected Vector3 lastNoneZeroDirection;
	
	/// <summary>
	/// Master gate: when false, Move returns immediately. Written by DisableMoveInput,
	/// EnableMoveInput and the weapon's OnBlockMove event.
	/// </summary>
	protected bool canMove;
	/// <summary>
	/// When false, Move pins the waypoint to the current position unless rotation changes are
	/// accepted. While on a switch, it also makes Move pull the player toward the switch.
	/// </summary>
	private bool canUseMoveInput;
	
	protected bool isMoving;
	protected bool cycloneActivated;
	protected bool isChargingAttack;
	protected bool isMovingForAttack;
	
	protected PlayerAnimation animationController;
	
	#endregion
	#region Private
	private int damageReductionCyclone;
	
	private Vector3 waypoint;
	private Vector3 vectorInput;
	private Vector3 gravity;
	
	/// THIS GUY IS SO CLOSE PATHFINDING ;)
	private NavMeshAgent navMeshAgent;
	/// <summary>
	/// Index into navMeshAgent.path.corners of the corner the model currently faces. MoveOnRail
	/// resets it to 0.
	/// </summary>
	private int currentPositionPath = 0;
	
	private IMoveInput moveInput;
	private ITransformInput transformInput;
	private IAttackInput attackInput;
	private IStormAttackInput stormAttackInput;
	private IOtherInput otherInput;

	
	/// <summary>
	/// Value of onSpinner at the last mount or dismount, used by Move to detect transitions.
	/// </summary>
	private bool lastStateOnSpinner;
	
	/// <summary>
	/// True for 1 s after an on-foot knockback, so Move does not wipe the knockback velocity with
	/// RemoveVelocity.
	/// </summary>
	private bool hasBeenPush;
	
	// STATUS //
	private bool onTar;
	private bool onTarCorrupted;
	private bool inAir;
	private bool isCharging;
	protected bool isChargingBegin;
	private bool isChargeTrigger;
	private bool changeRotation;
	
	// OTHER MODELS //
	private GameObject dummyLeftWeapon;
	private GameObject dummyRightWeapon;
	private GameObject dummyRight2Weapon;
		
	private GameObject impactChargedAttackFX;
	
	private GameObject rangeBoxAnchor;

	
	protected BoxCollider colliderOnFoot;			// Collider while on foot
	protected CapsuleCollider colliderOnSpinner;	// Collider while on spinner
	
	/// <summary>
	/// Written only while grounded. Fall teleports back here.
	/// </summary>
	private Vector3 lastSafePosition = Vector3.zero;
	private float refreshRate = 0.1f;
	private float refreshTimer = 0f;
	
	// Raycast of friends //
	private RaycastHit hitInfo;
	
	protected Material modelMainMaterial;
	protected Material modelAccessory1Material;
	protected GameObject modelAccessory1GameObject;
	protected Material modelAccessory2Material;
	protected GameObject modelAccessory2GameObject;
	#endregion
	private float previousHealth;
	private Switch currentSwitch;
	/// <summary>
	/// Lerp factor for snapping onto a switch. It grows by 2 per second, so it reaches 1 after 0.5
	/// s, matching the GiveBackMoveInput delay.
	/// </summary>
	private float switchMoveTime;
	/// <summary>
	/// Counts down in Update. Hit is ignored while it is above zero unless invincibility is
	/// bypassed.
	/// </summary>
	private float invincibilityTimer;
	private float tarDamageTimer;
	/// <summary>
	/// Spinner push scaled by frame time; equals speedOnSpinner at 60 fps and doubles at 30 fps.
	/// </summary>
	private float tempSpeedOnSpinner;
	
	#endregion
	
	#region Properties
	public GameObject DummyLeftWeapon
	{
		get { return dummyLeftWeapon; }
	}

	public GameObject DummyRightWeapon
	{
		get { return dummyRightWeapon; }
	}
	public GameObject DummyRight2Weapon
	{
		get { return dummyRight2Weapon; }
	}
	public GameObject ImpactChargedAttackFX
	{
		get { return impactChargedAttackFX; }
	}
	public GameObject RangeBoxAnchor
	{
		get { return rangeBoxAnchor; }
	}
	#endregion
	
	#region Methods
	
	/// <summary>
	/// Stores the cyclone state read by Hit (damage reduction) and by OnTriggerEnter (contact
	/// damage).
	/// </summary>
	public void CycloneActivated(bool _isActivated, int _damageReduction)
	{
		cycloneActivated = _isActivated;
		damageReductionCyclone = _damageReduction;
	}
	
	protected override void Start()
	{
		// A registered game re-equips the inventory's current items. Otherwise the index-0 weapon,
		// warrior, armor and spinner are unlocked and equipped.
		if (Singletons.gameManager.isRegister)
		{
			Singletons.inventory.EquipBeywarrior(Singletons.inventory.GetCurrentBeyWarrior().indexInArray, false);
			Singletons.inventory.EquipWeapon(Singletons.inventory.GetCurrentWeapon().indexInArray, false);
			bool isEquipingEbonite = (Singletons.inventory.GetCurrentArmor() as ItemInfoArmor).isEboniteEquiped;
			Singletons.inventory.EquipArmor(
				Singletons.inventory.GetCurrentBeyWarrior().indexInArray,
				isEquipingEbonite,
				false
			);
			// Applies the same ebonite flag to the model materials that EquipArmor just received.
			ChangeArmorSet(isEquipingEbonite);
			Singletons.inventory.EquipSpinner(Singletons.inventory.GetCurrentSpinner().indexInArray);
		}
		else
		{
			Singletons.inventory.UnlockWeapon(0, true);
			Singletons.inventory.UnlockBeywarrior(0, true);
			Singletons.inventory.UnlockArmor(0, false, false, true);
			Singletons.inventory.UnlockSpinner(0);
			Singletons.inventory.EquipBeywarrior(0, false);
			Singletons.inventory.EquipWeapon(0, false);
			Singletons.inventory.EquipArmor(0, false, false);
			Singletons.inventory.EquipSpinner(0);
		}
		
		
		navMeshAgent = GetComponent<NavMeshAgent>();
		
		vectorDirection = Vector3.forward;
		lastNoneZeroDirection = Vector3.zero;
		
		selfTransform = GetComponent<Transform>();
		
		enemySlotManager = gameObject.AddComponent<EnemySlotManager>();
		enemySlotManager.Init(enemySlot);
		
		transformInput = Singletons.input.transformInput;
		attackInput = Singletons.input.attackInput;
		moveInput = Singletons.input.moveInput;
		stormAttackInput = Singletons.input.stormAttackInput;
		otherInput = Singletons.input.otherInput;
		
		colliderOnFoot = GetComponent<BoxCollider>();
		colliderOnSpinner = GetComponent<CapsuleCollider>();
		
		attackInput.Init(weapon);

		// Inactive the navmesh until we want to use it ( Rail riding )
		navMeshAgent.updateRotation = false;
		navMeshAgent.enabled = false;
		
		transitionFX.Stop();
		spinner.HideSpinner();
		
		EnableMoveInput();
		canUseMoveInput = true;
		
		// Health upgrades are added before the HUD is initialised, so the HUD shows the raised
		// maximum.
		maxHealth += Singletons.inventory.healthUpgradeCurrent * Inventory.healthUpgradeValue;
		Singletons.menu.hud.Init((int)maxHealth, true);
		
		base.Start();
		
		// Applied after base.Start so the starting facing is the last write to the model rotation.
		model.transform.eulerAngles = startingRotation;
	}
	
	/// <summary>
	/// Sets health directly without updating the HUD.
	/// </summary>
	public void InitHealth(int health)
	{
		currentHealth = health;
	}
	
	/// <summary>
	/// Subscribes this player to the equipped weapon's events. OnUnequip and OnDestroy remove the
	/// same five handlers, so a handler added here must be removed in both places or it is called
	/// twice after re-equipping.
	/// </summary>
	public void OnEquip()
	{
		weapon.OnAttackingHandler			+= this.PlayAttackAnim;
		weapon.OnChargeAttackingHandler		+= this.PlayChargeAttackAnim;
		
		weapon.OnBlockMovementHandler		+= this.OnBlockMove;
		weapon.OnBlockMoveInputHandler		+= this.OnBlockMoveInput;
		
		weapon.OnAcceptRotationChangingHandler += this.OnAcceptRotationChange;
	}
	
	public void OnUnequip()
	{
		weapon.OnAttackingHandler			-= this.PlayAttackAnim;
		weapon.OnChargeAttackingHandler		-= this.PlayChargeAttackAnim;
		
		weapon.OnBlockMovementHandler		-= this.OnBlockMove;
		weapon.OnBlockMoveInputHandler		-= this.OnBlockMoveInput;
		
		weapon.OnAcceptRotationChangingHandler -= this.OnAcceptRotationChange;
	}
	
	void OnDestroy()
	{
		weapon.OnAttackingHandler			-= this.PlayAttackAnim;
		weapon.OnChargeAttackingHandler		-= this.PlayChargeAttackAnim;
		
		weapon.OnBlockMovementHandler		-= this.OnBlockMove;
		weapon.OnBlockMoveInputHandler		-= this.OnBlockMoveInput;
		weapon.OnAcceptRotationChangingHandler -= this.OnAcceptRotationChange;

	}	
	
	/// <summary>
	/// Order matters: AttackInput can change rail or charge state before Move reads it, and
	/// CheckEnvironment updates tar and air flags after movement.
	/// </summary>
	protected override void Update()
	{
		if (isOnRail)
		{
			RailUpdate();
			// The loop starts only when it is not already playing, and it is parented at the
			// player's origin so it follows the player along the rail.
			if (!(AudioController.IsPlaying("RailRidingLoop")))
			{
				soundRailing = AudioController.Play("RailRidingLoop");
				if (soundRailing != null)
				{
					soundRailing.transform.parent = transform;
					soundRailing.transform.localPosition = Vector3.zero;
				}
			}
		}
		else if (AudioController.IsPlaying("RailRidingLoop"))
		{
			AudioController.Stop("RailRidingLoop");
		}
		
		AttackInput();
		Move();
		StormAttackLaunch();
		Transformation();
		GetOtherInput();
				
		if (invincibilityTimer > 0)
		{
			invincibilityTimer -= Time.deltaTime;
		}
		
		CheckEnvironment();
		
		if (vectorDirection != Vector3.zero)
		{
			// With t = 15 * deltaTime the model covers about a quarter of the remaining turn per
			// frame at 60 fps.
			model.transform.rotation = Quaternion.Slerp(model.transform.rotation, Quaternion.LookRotation(vectorDirection, Vector3.up), 15f * Time.deltaTime);
		}
		base.Update();
	}
	
	/// <summary>
	/// Casts 2 units downward from 0.5 above the pivot, so ground up to 1.5 below the feet counts
	/// as standing. Tar flags and walk sounds change only on transitions, and a missed ray sets
	/// inAir only when the player is on foot.
	/// </summary>
	private void CheckEnvironment()
	{
		if (Physics.Raycast(transform.position + transform.up * 0.5f, transform.up * -1, out hitInfo, 2, layerBlocking))
		{
			if (hitInfo.collider.tag == "Tar" && !onTar)
			{
				onTar = true;
				animationController.SwitchWalkSound(true);
			}
			else if (hitInfo.collider.tag == "TarCorrupted" && !onTarCorrupted)
			{
				onTarCorrupted = true;
				animationController.SwitchWalkSound(true);
			}
			else if (hitInfo.collider.tag != "Tar" && hitInfo.collider.tag != "TarCorrupted")
			{
				if (onTar || onTarCorrupted)
				{
					onTar = false;
					onTarCorrupted = false;
					animationController.SwitchWalkSound(false);
				}
			}
			
			// Landing feedback plays once, on the first frame the ground ray hits again.
			if (inAir)
			{
				inAir = false;
				animationController.PlayLanding();
				AudioController.Play("Landing");
			}
		}
		else
		{
			if (!inAir && !onSpinner)
			{
				inAir = true;
				animationController.PlayFall();
			}
		}
	}
	
	/// <summary>
	/// Skipped in the air, so LoadLastSafePosition returns the player to a grounded spot.
	/// </summary>
	public void SaveLastSafePosition()
	{
		if (!inAir)
			lastSafePosition = transform.position;
	}
	
	public void LoadLastSafePosition()
	{
		transform.position = lastSafePosition;
	}
	
	#region RAIL
		
	/// <summary>
	/// Zeroes rigidbody velocity every frame so physics does not fight the agent. The player pops
	/// off within 0.5 of the destination, and the corner index advances within 0.5 of the current
	/// corner but never past the last one. The model faces the current corner at its own height, so
	/// it only yaws.
	/// </summary>
	private void RailUpdate()
	{
		gravity.Set(0f, 0f, 0f);
		rigidbody.velocity = gravity;
		
		if (Vector3.Distance(transform.position, navMeshAgent.destination) < 0.5f)
		{
			PopOffRail();
		}
		// Distance is measured from Singletons.player rather than from this transform.
		if (currentPositionPath < navMeshAgent.path.corners.Length - 1
		&& Vector3.Distance(Singletons.player.transform.position, navMeshAgent.path.corners[currentPositionPath]) < 0.5f)
		{
			currentPositionPath++;
		}
		
		if (currentPositionPath < navMeshAgent.path.corners.Length)
		{
			model.transform.LookAt(new Vector3(navMeshAgent.path.corners[currentPositionPath].x, model.transform.position.y, navMeshAgent.path.corners[currentPositionPath].z));
		}
	}
	
	#endregion
	
	#region Damage

	/// <summary>
	/// Whether or not the hit lands, the HUD is refreshed afterwards. Cyclone reduction is clamped
	/// at zero (e.g. 3 damage minus 5 reduction gives 0). Each AttackType chooses small or big hurt
	/// feedback and knockback before base.Hit applies the damage.
	/// </summary>
	public override void Hit(int _damages, BaseWeapon _weapon, AttackType _hurtReaction, Vector3 _impactPosition, bool _byPassInvincibility = false)
	{
		if (_byPassInvincibility || invincibilityTimer <= 0)
		{
			if (cycloneActivated)
			{
				_damages -= damageReductionCyclone;
				
				if (_damages < 0)
					_damages = 0;
			}
			Vector3 _impactHit = _impactPosition - transform.position;
			_impactHit.Normalize();
			// Hit effect position: one unit from the player toward the impact, raised 1.5. A
			// player at the origin hit from (4,0,0) gives (1,1.5,0).
			_impactHit += transform.position + Vector3.up * 1.5f;
			
			switch (_hurtReaction)
			{
				case AttackType.BASIC_ATTACK :
					PlayHitSmallHurt(_weapon, _impactHit);
					PlayKnockBackSmallHurt(_impactPosition);
					break;
				case AttackType.BIG_SPINNER_BUMP :
					// On the spinner a big bump deals no damage, and it knocks back 1.5x harder
					// when the spinner is not attacking.
					if (onSpinner)
					{
						_damages = 0;
					}
					else
					{
						PlayHitBigHurt(_weapon, _impactHit);
					}
					PlayKnockBackBigHurt(_impactPosition, (!spinner.IsAttacking) && onSpinner);
					break;
				case AttackType.CHARGED_ATTACK :
					PlayHitBigHurt(_weapon, _impactHit);
					PlayKnockBackBigHurt(_impactPosition, false);
					break;
				case AttackType.SPINNER_ATTACK :
					PlayHitBigHurt(_weapon, _impactHit);
					PlayKnockBackBigHurt(_impactPosition, false);
					break;
				case AttackType.SPINNER_BUMP :
					// On the spinner a small bump deals no damage and only knocks the player back
					// while on a switch.
					if (onSpinner)
					{
						_damages = 0;
						
						if (isOnSwitch)
							PlayKnockBackSmallHurt(_impactPosition);
					}
					else 
					{
						PlayHitSmallHurt(_weapon, _impactHit);
						PlayKnockBackSmallHurt(_impactPosition);
					}
					break;
				case AttackType.STORM_ATTACK :
					PlayHitSmallHurt(_weapon, _impactHit);
					PlayKnockBackSmallHurt(_impactPosition);
					break;
				case AttackType.STORM_ATTACK_REVERSE :
					PlayHitSmallHurt(_weapon, _impactHit);
					PlayKnockBackSmallHurt(_impactPosition, true);
					break;
				case AttackType.TRAP_SMALL :
					PlayHitSmallHurt(_weapon, _impactHit);
					PlayKnockBackSmallHurt(_impactPosition);
					break;
				case AttackType.TRAP_BIG :
					PlayHitBigHurt(_weapon, _impactHit);
					PlayKnockBackBigHurt(_impactPosition, false);
					break;
			}	
			
			// The charge attack zeroes damage after the knockback has already been applied by the
			// switch above.
			if (isInCharge)
				_damages = 0;
			
			base.Hit(_damages, _weapon, _hurtReaction, _impactPosition, _byPassInvincibility);
		}
		// Only the player registered in Singletons updates the HUD.
		if (Singletons.menu.hud != null && Singletons.player == this)
			Singletons.menu.hud.SetHealth((int)currentHealth);
	}
	
	/// <summary>
	/// Skipped while charging. Otherwise it flashes the model, spawns the hit effect and grants
	/// invincibilityTimeBigHurt.
	/// </summary>
	private void PlayHitBigHurt(BaseWeapon _weapon, Vector3 _impactHit)
	{
		if (!isInCharge)
		{
			BigHitFeedBack();

			PlayBigHitFX(_weapon, _impactHit);
			invincibilityTimer = invincibilityTimeBigHurt;
			AudioController.Play("BigHurt");
		}
	}
	
	/// <summary>
	/// Force is bigHit.hitForce, times 1.5 for _biggerImpact. Any knockback also releases a switch.
	/// </summary>
	private void PlayKnockBackBigHurt(Vector3 _impactPosition, bool _biggerImpact, bool _isAttracting = false)
	{
		if (canBeKnockBack)
		{
			KnockBack(_impactPosition, bigHit.hitForce * (_biggerImpact ? 1.5f : 1f), _isAttracting);
			if (!onSpinner)
			{
				animationController.PlayBigHurt();
			}
			if (isOnSwitch)
				OffSwitchControl();
		}
	}
	
	private void PlayHitSmallHurt(BaseWeapon _weapon, Vector3 _impactHit)
	{
		if (!isInCharge)
		{
			SmallHitFeedBack();
			invincibilityTimer = invincibilityTimeSmallHurt;
			PlaySmallHitFX(_weapon, _impactHit);
			AudioController.Play("SmallHurt");
		}
	}

	/// <summary>
	/// Same flow as the big version, using smallHit.hitForce without the extra multiplier.
	/// </summary>
	private void PlayKnockBackSmallHurt(Vector3 _impactPosition, bool _isAttracting = false)
	{
		if (canBeKnockBack)
		{
			KnockBack(_impactPosition, smallHit.hitForce, _isAttracting);
			if (!onSpinner)
			{
				animationController.PlaySmallHurt();
			}
			if (isOnSwitch)
				OffSwitchControl();
		}
	}
	
	#endregion
	
	#region Attack
	
	private void AttackInput()
	{
		// OnUpdate runs every frame before any branch, so the attack input keeps updating even on
		// rails or switches.
		attackInput.OnUpdate();
		
		if (isOnRail)
		{
			PopOffInput();
		}
		else if (isOnSwitch)
		{
			if (attackInput.IsAttackTriggered())
			{
				// Each attack press while on a switch adds to the switch's value.
				currentSwitch.AddValue();
			}
		}
		else 
		{
			AttackWithWeapon();
		}
	}
	
	#region Pop off rail
	
	/// <summary>
	/// Only retargets the agent to the rail's end point; RailUpdate performs the actual pop-off
	/// once the player is within 0.5 of it.
	/// </summary>
	private void PopOffInput()
	{
		if (attackInput.IsAttackTriggered() && railToJumpOn)
		{
			if (!isRailReversed)
				navMeshAgent.SetDestination(railToJumpOn.EndPoint.position);
			else
				navMeshAgent.SetDestination(railToJumpOn.EndPointReverse.position);
		}
	}
	
	/// <summary>
	/// Velocity change of input * 2 plus 6 upward launches the player off the rail. Move input
	/// returns 0.5 s later through an Invoke by name.
	/// </summary>
	private void PopOffRail()
	{
		rigidbody.AddForce(moveInput.GetDirectionInput() * 2 +  selfTransform.up * 6, ForceMode.VelocityChange);
		isOnRail = false;
		spinner.StopGrind();
		
		navMeshAgent.enabled = false;
		
		AudioController.Stop("RailRidingLoop");
		AudioController.Play("RailPopOff");
		
		Invoke("EnableMoveInput", 0.5f);
	}
	
	#endregion

	
	/// CONDITIONS D ATTAQUES (normal/chargé/chargé relaché) ///
	private void AttackWithWeapon()
	{
		if (onSpinner)
		{
			if (attackInput.IsAttackTriggered() && !spinner.IsAttacking)
			{
				AudioController.Play("Dash");
				spinner.Attack();
				animationController.PlaySpinnerAttack();
			}
		}
		else
		{
			if (isChargingBegin)
			{
				isCharging = attackInput.IsCharging();
				isChargeTrigger = attackInput.IsChargeTriggered();
				if (isCharging && !isChargingAttack)
				{
					// On start charging
					isChargingAttack = true;
					soundCharging = AudioController.Play("ChargeAttackCharging");
					PlayChargeAnim(false);
					return;
				}
				else if (!isCharging && isChargingAttack)
				{
					// On release charge input button
					isChargingAttack = false;
					isChargingBegin = false;
					if (!isChargeTrigger)
					{
						if (soundCharging != null && soundCharging.IsPlaying())
						{
							soundCharging.Stop();
						}
						PlayChargeAnim(true);
					}
				}
			
				if (isChargeTrigger)
				{
					weapon.ChargeAttack();
					return;
				}
			}
			if (attackInput.IsAttackTriggered())
			{
				ResetChargeAnim();
				weapon.Attack();
			}
		}
	}
	
	/// <summary>
	/// Ready feedback plays only on foot and while the button is still held.
	/// </summary>
	public virtual void PlayChargeCompleted()
	{
		if(!onSpinner && isCharging)
		{
			AudioController.Play("ChargeAttackReady");
			chargeCompletedLeftFX.Play();
			chargeCompletedRightFX.Play();
		}
	}
	#endregion
	/// TOUTES LES CONDITIONS POUR PALLIER A L ABSENCE DE L INPUT ///
	
	public virtual void StartMoveForAttack(float _time)
	{
		canBeKnockBack = false;
		isMovingForAttack = true;
		// lastNoneZeroDirection is speed-scaled, so a direction of (0.2,0,0) puts the waypoint 20
		// units ahead.
		SetWaypoint(lastNoneZeroDirection * 100 + selfTransform.position);
		Invoke("StopMovingForAttack", _time);
	}
	
	protected virtual void StopMovingForAttack()
	{
		isMovingForAttack = false;
		canBeKnockBack = true;
	}
	#region Move
	private void Move()
	{
		// FIRST : ON CHECK SI ON PEUT BOUGER //
		if (!canMove)
			return;
		vectorInput = moveInput.GetDirectionInput();
		
		// ON BOUGE OU ON EST JUSTE EN TRAIN DE SE RETOURNER ?
		if (isMovingForAttack || (!canUseMoveInput && !changeRotation))
		{
			if (!isMovingForAttack && !canUseMoveInput)
				SetWaypoint(selfTransform.position);
		}
		else
		{
			SetWaypoint(vectorInput + selfTransform.position);
		}
		
		// VERIF SI ON NE SE SERAIT PAS FAIT ECRASER SUR UN SWITCH //
		if (isOnSwitch)
		{
			// Any movement while on a switch leaves it.
			if (isMoving)
			{
				isMoving = false;
				OffSwitchControl();
			}
			if (!canUseMoveInput)
			{
				// Lerping from the current position with a growing factor pulls the player onto
				// the switch centre within 0.5 s.
				switchMoveTime += Time.deltaTime * 2;
				transform.position = Vector3.Lerp(transform.position, currentSwitch.transform.position, switchMoveTime);
			}
		}
		// ... OU NON BONSOIR //
		else
		{
			// Mount and dismount run here rather than in Transformation. Because RemoveControl
			// disables the component, this happens on the first Update after control returns.
			if (lastStateOnSpinner && !onSpinner)
			{
				lastStateOnSpinner = onSpinner;
				GetOffSpinner();
			}
			else if (!lastStateOnSpinner && onSpinner)
			{
				lastStateOnSpinner = onSpinner;
				GetOnSpinner();
			}
			if (!onSpinner)
			{
				if (isMoving)
				{
					// On foot, horizontal velocity is cleared every frame so position comes only
					// from translation, except during the 1 s after a knockback.
					if (!hasBeenPush)
					{
						RemoveVelocity();
					}
					
					if (!changeRotation)
					{
						// ON VERIFIE S'IL Y A DES MURS EN BUT DE CORPS //
						if (!Physics.Raycast(transform.position + Vector3.up * 2, model.transform.forward, 2, layerBlocking))
						{
							selfTransform.position += vectorDirection * Time.deltaTime;
						}
						else if (inAir)
						{
							selfTransform.position -= vectorDirection * Time.deltaTime;
						}
					}
					
					// Walking stops once the player is within 1 unit of the waypoint.
					if (Vector3.Distance(selfTransform.position, waypoint) <= 1)
					{
						isMoving = false;
					}
				}
			}
			else 
			{
				// The trail shows only above a speed of 8.
				if (rigidbody.velocity.magnitude <= 8 && spinnerTrailFX.isPlaying)
					spinnerTrailFX.Stop();
				else if (rigidbody.velocity.magnitude > 8 && spinnerTrailFX.isStopped)
					spinnerTrailFX.Play();
					
				tempSpeedOnSpinner = speedOnSpinner * Time.deltaTime * 60;
		
				// ON VERIFIE S'IL Y A DES MURS EN BUT DE CORPS //
				if (!Physics.Raycast(transform.position + Vector3.up * 2, model.transform.forward, 2, layerBlocking))
				{

					// Above the cap the term reduces to forceCaping. At 30 fps the push is 20, and
					// once the speed exceeds 20 it drops to 10.
					rigidbody.AddForce(model.transform.forward * 
						(tempSpeedOnSpinner - ((rigidbody.velocity.sqrMagnitude > magnitudeForSpeedCaping)? tempSpeedOnSpinner - forceCaping : 0))
					);
				}
			}
		}
	}
	
	private void DisableMoveInput()
	{
		canMove = false;
		animationController.StopMovement();
	}
	
	private void EnableMoveInput()
	{
		canMove = true;
	}
	
	private void OnBlockMove(bool _isFree)
	{
		canMove = _isFree;
	}
	
	/// <summary>
	/// When input is released while the charge button is still held and the component is enabled,
	/// it arms the charge path in AttackWithWeapon.
	/// </summary>
	protected virtual void OnBlockMoveInput(bool _isFree)
	{
		canUseMoveInput = _isFree;
		if (_isFree)
		{
			if (attackInput.IsCharging() && enabled)
			{
				isChargingBegin = true;
			}
		}
	}
	
	private void OnAcceptRotationChange(bool _isAccepting)
	{
		changeRotation = _isAccepting;
	}
	
	protected virtual void StormAttackLaunch()
	{
		if (stormAttackInput.GetStormAttackInput())
		{
			// Needs at least one token and the spinner mechanic unlocked. The token is spent and
			// the HUD updated together.
			if (Singletons.inventory.stormTokenCurrent > 0 &&
				Singletons.inventory.spinnerMecanicUnlocked)
			{
				AudioController.Play("StormAttack");
				spinner.StartStormAttack(this);
				Singletons.inventory.stormTokenCurrent--;
				Singletons.menu.hud.ConsumeToken();
			}
		}
	}
	
	/// <summary>
	/// Tokens stop at stormTokenMax plus stormUpgradeCurrent. The first restored token also shows
	/// the storm tutorial once and saves that preference.
	/// </summary>
	public void RestoreStormToken()
	{
		if (Singletons.inventory.stormTokenCurrent < Inventory.stormTokenMax + Singletons.inventory.stormUpgradeCurrent)
		{
			Singletons.inventory.stormTokenCurrent++;
			Singletons.menu.hud.AddToken();
			if (!Singletons.tutorialManager.tutorialStormAttackPlayed)
			{
				Singletons.userManager.UpdatePreference("tutorialStormAttack", "true");
				Singletons.tutorialManager.tutorialStormAttackPlayed = true;
				Singletons.messageManager.ShowMessage(true, "Tutorial", "StormAttack", string.Empty, true, 3f);
			}
		}
	}

	
	/// <summary>
	/// The waypoint is flattened to the player's height so the direction stays horizontal. Input
	/// (1,0,1) gives about (0.141,0,0.141) at speed 0.2, and about (0.042,0,0.042) on tar. A
	/// waypoint equal to the position gives a zero direction, which stops the movement animation.
	/// </summary>
	private void SetWaypoint(Vector3 _waypoint)
	{
		waypoint.Set(_waypoint.x, transform.position.y, _waypoint.z);
		vectorDirection = waypoint - selfTransform.position;
		vectorDirection.Normalize();
		vectorDirection *= speedOnFoot * ((onTar || onTarCorrupted) ? modSpeedTar : 1);
		
		// HACK POUR EVITER D'AVOIR A SE RETOURNER EN STORM ATTACK//
		if (vectorDirection != Vector3.zero)
		{
			lastNoneZeroDirection = vectorDirection;
			isMoving = true;
			if (!onSpinner)
			{
				animationController.PlayMovement();
			}
			else
			{
				animationController.StopMovement();
			}
		}
		else
		{
			animationController.StopMovement();
		}
	}
	#endregion
	
	#region SPINNER STATES
	/// <summary>
	/// Switches to the capsule collider and a light, lightly damped body (mass 1, drag 0.5) so
	/// forces can move it. The model is raised 2.2 to sit on the spinner and the camera zooms out.
	/// </summary>
	protected virtual void GetOnSpinner()
	{
		AudioController.Play("Spawning");
		AudioObject soundRiding = AudioController.Play("RidingLoop");
		if (soundRiding != null)
		{
			soundRiding.transform.parent = transform; 
		}
		Singletons.menu.hud.ShowOnSpinner(true);
		colliderOnFoot.enabled = false;
		colliderOnSpinner.enabled = true;
		spinnerTrailFX.Play();
		rigidbody.mass = 1f;
		rigidbody.drag = 0.5f;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		
		Singletons.cameraManager.ChangeZoom(1.2f);
		
		spinner.ShowSpinner();
		
		model.transform.localPosition = new Vector3(0f, 2.2f, 0f);
	}

	/// <summary>
	/// Reverses GetOnSpinner. Mass 100 with zero velocity keeps the on-foot body from drifting
	/// while position is set by translation.
	/// </summary>
	protected virtual void GetOffSpinner()
	{
		AudioController.Play("Unspawning");
		AudioController.Stop("RidingLoop");
		Singletons.menu.hud.ShowOnSpinner(false);
		colliderOnFoot.enabled = true;
		colliderOnSpinner.enabled = false;
		spinnerTrailFX.Stop();
		rigidbody.mass = 100f;
		rigidbody.drag = 0f;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		
		rigidbody.velocity = Vector3.zero;
		isMoving = false;
		
		Singletons.cameraManager.ChangeZoom(1.0f);
		
		spinner.HideSpinner();
		
		model.transform.localPosition = new Vector3(0f, 0f, 0f);
	}
	#endregion
	
	#region Transformation
	/// <summary>
	/// Toggles onSpinner and freezes control for transformationTime. Refused during a spinner
	/// attack, on a rail or on a switch, or before the mechanic is unlocked.
	/// </summary>
	private void Transformation()
	{
		if (transformInput.GetTransformationInput() &&
			Singletons.inventory.spinnerMecanicUnlocked &&
			!spinner.IsAttacking &&
			!isOnRail &&
			!isOnSwitch)
		{
			RemoveControl(transformationTime);
			onSpinner = !onSpinner;
			transitionFX.Play();
		}
	}
	#endregion
	
	/// <summary>
	/// Disabling the component stops Update, which pauses all input handling. Control returns
	/// through an Invoke of GiveControl only when timeRemove is positive; otherwise GiveControl
	/// must be called elsewhere.
	/// </summary>
	public void RemoveControl(float timeRemove = 0f)
	{
		animationController.StopMovement();
		enabled = false;
		isChargingBegin = false;
		if (timeRemove > 0)
		{
			Invoke("GiveControl", timeRemove);
		}
		
		rigidbody.velocity = Vector3.zero;
		isMoving = false;
	}
	
	public void GiveControl()
	{
		enabled = true;
	}
	
	#region Misc
	public void GetOtherInput()
	{
		if (otherInput.GetInventoryInput())
		{
			Singletons.menu.ShowInventoryMenu();
		}
		if (otherInput.GetPauseInput())
		{
			AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pagePause, Application.loadedLevelName);
			Singletons.menu.ShowPauseMenu();
		}
	}
	
	/// <summary>
	/// Collisions matter only on the spinner. Enemies and the boss take spinner damage while it is
	/// attacking and otherwise a zero-damage bump, while destructibles always receive
	/// SPINNER_ATTACK.
	/// </summary>
	private void OnCollisionEnter(Collision other)
	{
		if (onSpinner)
		{
			#region Collision avec les ennemis
			if (other.gameObject.tag == "Enemy")
			{
				if (spinner.IsAttacking)
				{
					other.gameObject.GetComponent<Enemy>().Hit(spinner.attackDamage, weapon, AttackType.SPINNER_ATTACK, transform.position);
				}
				else
				{
					other.gameObject.GetComponent<Enemy>().Hit(0, weapon, AttackType.SPINNER_BUMP, transform.position);
				}
			}
			#endregion
			#region Collision avec les destructibles
			else if (other.gameObject.tag == "Destructible")
			{
				other.gameObject.GetComponent<GPIBase>().Hit(AttackType.SPINNER_ATTACK, weapon);
			}
			#endregion
			#region Collision avec le boss
			else if (other.gameObject.tag == "Boss")
			{
				if (spinner.IsAttacking)
				{
					other.gameObject.GetComponent<BeywarriorBoss>().Hit(spinner.attackDamage, weapon, AttackType.SPINNER_ATTACK, transform.position);
				}
				else
				{
					other.gameObject.GetComponent<BeywarriorBoss>().Hit(0, weapon, AttackType.SPINNER_BUMP, transform.position);
				}
			}
			#endregion
		}
	}
	
	/// <summary>
	/// The cyclone takes precedence. A switch is entered only while on the spinner and not already
	/// on a switch.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (cycloneActivated)
		{
			if (other.tag == "Enemy")
			{
				other.GetComponent<Enemy>().Hit(spinner.attackDamage, weapon, AttackType.STORM_ATTACK, transform.position);
			}
			else if (other.tag == "Destructible")
			{
				other.GetComponent<GPIBase>().Hit(AttackType.STORM_ATTACK, weapon);
			}
		}
		else if (onSpinner && other.tag == "Switch" && !isOnSwitch)
		{
			currentSwitch = other.GetComponent<Switch>();
			OnSwitchControl(other.transform.position);
		}
	}

	
	/// <summary>
	/// Pushes away from the impact, or toward it when attracting. Downward components are removed
	/// so the push never drives into the ground. Speed is force * 2 on foot or force * 1 on the
	/// spinner, times 1.5 when attracting: force 10 on foot while attracting gives 30. It replaces
	/// the current velocity.
	/// </summary>
	public virtual void KnockBack(Vector3 _impactPosition, float _impactForce, bool _isAttracting = false)
	{
		Vector3 knockbackVector = (!_isAttracting) 
			? transform.position - _impactPosition 
			: _impactPosition - transform.position;
		
		knockbackVector.Normalize();
		
		if (knockbackVector.y < 0f)
			knockbackVector.Set(knockbackVector.x, 0f, knockbackVector.z);
		
		
		rigidbody.velocity = knockbackVector * _impactForce * (((!onSpinner) ? 2f : 1f) * ((_isAttracting) ? 1.5f : 1f));
		if (!onSpinner)
		{
			hasBeenPush = true;
			Invoke("GetBack", 1f);
		}
	}
	
	private void GetBack()
	{
		hasBeenPush = false;
	}
	
	/// <summary>
	/// Keeps vertical velocity so falling continues.
	/// </summary>
	private void RemoveVelocity()
	{
		gravity.Set(0f, rigidbody.velocity.y, 0f);
		rigidbody.velocity = gravity;
	}
	#endregion
	#region Death
	
	public void Kill()
	{
		currentHealth = 0f;
		Die();
	}
	
	/// <summary>
	/// Deals 5 damage ignoring invincibility and teleports to the last safe position. Dismounting
	/// here also syncs lastStateOnSpinner so Move does not dismount again.
	/// </summary>
	public void Fall()
	{
		Hit(5, null, AttackType.FALL, Vector3.zero, true);
		rigidbody.velocity = Vector3.zero;
		LoadLastSafePosition();
		if (onSpinner)
		{
			GetOffSpinner();
			onSpinner = !onSpinner;
			lastStateOnSpinner = onSpinner;
		}
	}
	
	/// <summary>
	/// Timeline: the screen fades at 2 s, and control and Resurrect both come back at 6 s.
	/// </summary>
	protected override void Die(bool fallDeath = false)
	{
		AudioController.Play("DyingHumanoid");
		animationController.PlayDeath();
		
		Singletons.spawnManager.ClearZone();
		rigidbody.velocity = Vector3.zero;
		navMeshAgent.enabled = false;
		if (onSpinner)
		{
			onSpinner = false;
			lastStateOnSpinner = false;
			GetOffSpinner();
		}
		RemoveControl(6f);
		
		Invoke("Resurrect", 6f);
		Invoke("FadeBlack", 2);
	}
	
	private void FadeBlack()
	{
		Singletons.menu.hud.FadeIn();
	}
	
	/// <summary>
	/// Moves to the checkpoint and clears the rail state. Move input returns 0.5 s later.
	/// </summary>
	protected override void Resurrect()
	{
		transform.position = Singletons.gameManager.CurrentCheckPoint;
		animationController.StopDeath();
		
		isOnRail = false;
		
		Invoke("EnableMoveInput", 0.5f);
		
		base.Resurrect();
		Singletons.menu.hud.SetHealth((int)currentHealth);
	}
	#endregion
	#region RAIL
	
	/// <summary>
	/// Clears horizontal velocity and disables movement, then launches toward the jump point with a
	/// velocity change of five times the offset plus 2 upward. A point 2 units ahead gives 10
	/// forward.
	/// </summary>
	public void JumpOnRail(Vector3 _jumpPosition, float _jumpForce, float _jumpForceOnAltitude)
	{
		if (isJumpingOnRail)
			return;
		
		isJumpingOnRail = true;
		
		RemoveVelocity();
		DisableMoveInput();
		
		AudioController.Play("RailEmbarking");
		
		rigidbody.AddForce((_jumpPosition - selfTransform.position) * 5 +  selfTransform.up * 2, ForceMode.VelocityChange);
	}
	
	/// <summary>
	/// Enables the agent if needed and restarts corner tracking from the first corner.
	/// </summary>
	public void MoveOnRail(Vector3 _railEndPoint)
	{
		isOnRail = true;
		spinner.PlayGrind();
		
		isJumpingOnRail = false;
		
		if (!navMeshAgent.enabled)
			navMeshAgent.enabled = true;
		
		navMeshAgent.destination = _railEndPoint;
		currentPositionPath = 0;
	}
	#endregion
	
	#region MECHANIC SWITCH
	/// <summary>
	/// Stops the player and blocks input for 0.5 s while Move pulls it onto the switch. The capsule
	/// centre is raised to 2.2.
	/// </summary>
	public void OnSwitchControl(Vector3 _position)
	{
		currentSwitch.GetOn();
		
		isOnSwitch = true;
		
		isMoving = false;
		rigidbody.velocity = Vector3.zero;
		canUseMoveInput = false;
		
		switchMoveTime = 0f;
		
		colliderOnSpinner.center = new Vector3(0f, 2.2f, 0f);
		
		Invoke("GiveBackMoveInput", 0.5f);
	}
	
	private void GiveBackMoveInput()
	{
		canUseMoveInput = true;
	}
	
	/// <summary>
	/// Restores the capsule centre to 1.7. isOnSwitch stays true for another 0.5 s until
	/// SetOffSwitch runs.
	/// </summary>
	public void OffSwitchControl()
	{
		currentSwitch.GetOff();
		
		colliderOnSpinner.center = new Vector3(0f, 1.7f, 0f);
		
		Invoke("SetOffSwitch", 0.5f);
	}
	
	private void SetOffSwitch()
	{
		isOnSwitch = false;
		
		Singletons.tutorialManager.StopFeedback(TutorialManager.FeedbackType.ATTACK);
	}
	
	#endregion
	#region ANIMATIONS
	
	public void PlayAttackAnim(int _index)
	{
		// important !
		animationController.PlayAttack(_index);
	}
	
	public void PlayChargeAnim(bool _isReverse)
	{
		// important !
		animationController.PlayCharge(_isReverse);
		
		// Reverse releases the charge, so the idle charge effects stop; otherwise they start.
		if (_isReverse)
		{
			chargeIdleLeftFX.Stop();
			chargeIdleRightFX.Stop();
		}
		else
		{
			chargeIdleLeftFX.Play();
			chargeIdleRightFX.Play();
		}
	}
	
	public void ResetChargeAnim()
	{
		animationController.StopChargeAnim();
	}
	
	/// <summary>
	/// Starting the charged attack ends the idle charge effects and makes the player immune to
	/// damage until it ends.
	/// </summary>
	public virtual void PlayChargeAttackAnim(bool _isStarting)
	{
		if (_isStarting)
		{
			animationController.PlayChargeAttack();
			
			chargeIdleLeftFX.Stop();
			chargeIdleRightFX.Stop();
			
			isInCharge = true;
		}
		else
			isInCharge = false;
	}
	
	public void StopSpinnerAttackAnim()
	{
		animationController.StopSpinnerAttack();
	}
	#endregion
	
	/// <summary>
	/// Only onTar is written here. CheckEnvironment also writes it whenever the ground tag changes.
	/// </summary>
	public void TarAffected(bool _isEntering, bool _isCorrupted)
	{
		onTar = _isEntering;
	}
	
	#region SETUP BEYWARRIOR BASED ON INFO
	
	/// <summary>
	/// Caches the warrior's weapon dummies, effects and materials for later use. The .material
	/// accessor gives per-renderer materials, and the hit flash tints those cached materials. The
	/// charge and trail effects are stopped so they begin idle.
	/// </summary>
	public void FindModelGameObject(ItemInfoWarrior _itemInfoWarrior)
	{
		/// WEAPON 
		dummyLeftWeapon = _itemInfoWarrior.dummyLeftWeaponRef;
		dummyRightWeapon = _itemInfoWarrior.dummyRightWeaponRef;
		dummyRight2Weapon = _itemInfoWarrior.dummyRight2WeaponRef;
		impactChargedAttackFX = _itemInfoWarrior.impactChargedAttackFXRef;
		rangeBoxAnchor = _itemInfoWarrior.rangeBoxAnchorRef;
		
		/// MODEL COMPONENTS AND MATERIAL
		modelMainMaterial = model.GetComponentInChildren<SkinnedMeshRenderer>().material;
		
		modelAccessory1GameObject = _itemInfoWarrior.modelAccessory1GameObjectRef;
		if (modelAccessory1GameObject)
		{
			modelAccessory1Material = modelAccessory1GameObject.renderer.material;
		}
		
		modelAccessory2GameObject = _itemInfoWarrior.modelAccessory2GameObjectRef;
		if (modelAccessory2GameObject)
		{
			modelAccessory2Material = modelAccessory2GameObject.renderer.material;
		}
		
		/// SFX & OTHER FEEDBACK
		chargeIdleLeftFX = _itemInfoWarrior.chargeIdleLeftFXRef;
		chargeIdleRightFX = _itemInfoWarrior.chargeIdleRightFXRef;
		spinnerTrailFX = _itemInfoWarrior.spinnerTrailFXRef;
		
		chargeCompletedLeftFX = _itemInfoWarrior.chargeCompletedLeftFXRef;
		chargeCompletedRightFX = _itemInfoWarrior.chargeCompletedRightFXRef;
		
		chargeIdleLeftFX.Stop();
		chargeIdleRightFX.Stop();
		
		spinnerTrailFX.Stop();
		
		
		/// MODEL ANIMATIONS
		sModel = _itemInfoWarrior.sModelRef;
		
		animationController = gameObject.GetComponent<PlayerAnimation>();
		if (animationController != null)
		{
			// isASnake is read from the model's own ItemInfoWarrior, not from the parameter.
			animationController.isASnake = model.GetComponent<ItemInfoWarrior>().isASnake;
			animationController.torso = _itemInfoWarrior.torsoRef;
			animationController.SetAnimatedModel(sModel.transform);
		}
	}
	
	#endregion
	
	public override void Heal(int _value)
	{
		base.Heal(_value);
		Singletons.menu.hud.SetHealth((int)currentHealth);
	}

	#region HitFeedBack
	
	/// <summary>
	/// Flashes red and white twice over 0.15 s. BigHitFeedBack does the same over 0.3 s.
	/// </summary>
	protected virtual void SmallHitFeedBack()
	{
		ChangeMaterialToHitColor();
		Invoke("ChangeMaterialToNormalColor", 0.05f);
		Invoke("ChangeMaterialToHitColor", 0.1f);
		Invoke("ChangeMaterialToNormalColor", 0.15f);
	}
	
	protected virtual void BigHitFeedBack()
	{
		ChangeMaterialToHitColor();
		Invoke("ChangeMaterialToNormalColor", 0.1f);
		Invoke("ChangeMaterialToHitColor", 0.2f);
		Invoke("ChangeMaterialToNormalColor", 0.3f);
	}
	
	/// <summary>
	/// Accessories are tinted only when they exist.
	/// </summary>
	private void ChangeMaterialToHitColor()
	{
		modelMainMaterial.color = new Color(1f, 0f, 0f, 1f);
		if (modelAccessory1GameObject)
		{
			modelAccessory1Material.color = new Color(1f, 0f, 0f, 1f);
		}
		if (modelAccessory2GameObject)
		{
			modelAccessory2Material.color = new Color(1f, 0f, 0f, 1f);
		}
	}
	
	private void ChangeMaterialToNormalColor()
	{
		modelMainMaterial.color = new Color(1f, 1f, 1f, 1f);
		if (modelAccessory1GameObject)
		{
			modelAccessory1Material.color = new Color(1f, 1f, 1f, 1f);
		}
		if (modelAccessory2GameObject)
		{
			modelAccessory2Material.color = new Color(1f, 1f, 1f, 1f);
		}
	}
	
	#endregion
	
	/// <summary>
	/// Assigns the ebonite or normal material to the body and accessories. It then re-caches them
	/// so hit flashes tint the new materials instead of the replaced ones.
	/// </summary>
	public void ChangeArmorSet(bool _isEbonite)
	{		
		if (_isEbonite)
		{
			model.GetComponentInChildren<SkinnedMeshRenderer>().material = Singletons.inventory.ChangeToEbonite();
			if (modelAccessory1GameObject)
			{
				modelAccessory1GameObject.renderer.material = Singletons.inventory.ChangeToEbonite();
				modelAccessory1Material = modelAccessory1GameObject.renderer.material;
			}
			if (modelAccessory2GameObject)
			{
				modelAccessory2GameObject.renderer.material = Singletons.inventory.ChangeToEbonite();
				modelAccessory2Material = modelAccessory2GameObject.renderer.material;
			}
			armor.isEbonite = true;
		}
		else
		{
			model.GetComponentInChildren<SkinnedMeshRenderer>().material = Singletons.inventory.ChangeToNormal();
			if (modelAccessory1GameObject)
			{
				modelAccessory1GameObject.renderer.material = Singletons.inventory.ChangeToNormal();
				modelAccessory1Material = modelAccessory1GameObject.renderer.material;
			}
			if (modelAccessory2GameObject)
			{
				modelAccessory2GameObject.renderer.material = Singletons.inventory.ChangeToNormal();
				modelAccessory2Material = modelAccessory2GameObject.renderer.material;
			}
			armor.isEbonite = false;
		}
		
		modelMainMaterial = model.GetComponentInChildren<SkinnedMeshRenderer>().material;
	}
	
	public void ChangeAnimSet(bool _is2h)
	{
		if (_is2h)
			animationController.initTHAnims();
		else
			animationController.initDWAnims();
	}
	#endregion
}
