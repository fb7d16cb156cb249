using UnityEngine;

/// <summary>
/// Enemy that chases with steering, attacks through its sword child, sometimes charges a dash, and
/// vanishes upward on spinner hits to drop back onto the player.
/// </summary>
public class CorruptedNinja : Enemy
{
	private Interaction_Chase scriptChase;						//script for the chasing mecanic
	private Interaction_Wander scriptWander;					//script for the wander mecanic
	private SteeringAgentComponent scriptSteering;				//script for the steering mecanic
	private bool isAttacking;									//true if player in agro's area
	private bool isDashing;										//true if the enemy is dashing toward player with his sword
	private bool isPreparingDash;								//true when preparing for the next dashing
	private bool isDodging;										//true when invisible
	private float timerDash;									//timer before the dash
	private GameObject tempSmokeBomb;							//smoke bomb object
	private bool isDying;										//true is dying
		
	private bool canMove=true;									//true if the ninja can move (not attacking)
	public NinjaAnimation animationController;					//animation manager
	public GameObject smokebomb;								//smoke bomb FX object
	public ParticleSystem anticipationFX;						//fx for anticipation
	public float timeAttackCoolDown=2f;							//time cooldown before next attack
	public float chanceOfDashing=30f;							//chances to dash before attacking
	public float speedTargetingDash=1f;							//speed of movement for dashing toward player
	public float timeDashCharging=2f;							//time before the dash
	public float timeBeforeReappearing=1f;						//time before the ninja reappear when disappeared
	public LayerMask layerBlocking=256;							//layer mask for collision reappearing
	
	protected override void Start()
	{
		//first we search all the scripts and components
		scriptChase = GetComponent<Interaction_Chase>();
		// Chase starts off and only SwitchToAttack or SwitchToAttackGO turns it on, so the ninja
		// wanders first.
		scriptChase.enabled=false;
		scriptWander = GetComponent<Interaction_Wander>();
		scriptSteering = GetComponent<SteeringAgentComponent>();
		scriptSteering.m_isOnFoot=true;

		//stop the fx of anticipation
		anticipationFX.gameObject.SetActive(false);
		
		//we set the animation controller and play the run animation
		animationController.SetAnimatedModel(model.transform);
		animationController.PlayMovement();

		//listen if the script of weapon (child) isattacking
		((CorruptedNinjaSword)weapon).OnAttackingHandler+=PlayAttackAnim;
		//Event used when Ninja must stop moving
		((CorruptedNinjaSword)weapon).OnAcceptMovementHandler+=OnAcceptMovement;
		//event used when Ninja move toward the target
		((CorruptedNinjaSword)weapon).OnMovingFowardHandler+=OnMovingFoward;
		//Call the parent start method
		base.Start();
	}
	
	///Overriding base method
	public override void Hit(int _damages, BaseWeapon _weapon, AttackType _hurtReaction,Vector3 _impactPosition, bool _byPassInvincibility=false)
	{
		// Hits are ignored entirely while dodging or dashing: no damage, knockback or FX.
		if(!isDead && !isDodging && !isDashing)
		{
			// Point one unit from the centre toward the impact, 1.5 up. An impact at (3,0,0) on a
			// ninja at the origin gives (1,1.5,0), which base.Hit receives instead of the raw
			// impact.
			Vector3 targetPos = _impactPosition-transform.position;
			targetPos.Normalize();
			targetPos += transform.position+Vector3.up*1.5f;
	
			switch(_hurtReaction)
			{
				case AttackType.BASIC_ATTACK:
					KnockBack(_impactPosition, smallHit.hitForce);
					PlaySmallHit(_impactPosition,_weapon);
					break;
				case AttackType.CHARGED_ATTACK:
					KnockBack(_impactPosition, bigHit.hitForce);
					PlayBigHit(_impactPosition,_weapon);
					break;
				case AttackType.SPINNER_ATTACK:
					// Spinner attacks never damage; the ninja leaves a smoke bomb where it stood
					// and dodges.
					tempSmokeBomb = Instantiate(smokebomb) as GameObject;
					tempSmokeBomb.transform.position=transform.position;
					Dodge();
					_damages = 0;
					break;
				case AttackType.SPINNER_BUMP:
					tempSmokeBomb = Instantiate(smokebomb) as GameObject;
					tempSmokeBomb.transform.position=transform.position;
					Dodge();		
					_damages = 0;
					break;
				case AttackType.STORM_ATTACK:
					KnockBack(_impactPosition, bigHit.hitForce);
					PlayBigHit(_impactPosition,_weapon);
					break;
				case AttackType.STORM_ATTACK_REVERSE:
					// The reverse storm pulls the ninja toward the impact instead of pushing it
					// away.
					KnockBack(_impactPosition, bigHit.hitForce,true);
					PlayBigHit(_impactPosition,_weapon);
					break;
			}
			base.Hit(_damages, _weapon, _hurtReaction,targetPos, _byPassInvincibility);
		}
	}
	
	private void PlaySmallHit(Vector3 _positionEnemy, BaseWeapon _weapon)
	{
		Vector3 targetPos = _positionEnemy-transform.position;
		targetPos.Normalize();
		// The factor sets how far out from the centre the hit FX appears.
		targetPos *= 1f;
		targetPos += transform.position+Vector3.up*1.5f;
		
		PlaySmallHitFX(_weapon,targetPos);
		AudioController.Play("EnemySmallHurt");
		// Hurt animations are skipped while preparing a dash so the anticipation is not replaced.
		if(!isPreparingDash)
			animationController.PlaySmallHurt();
	}
	
	private void PlayBigHit(Vector3 _positionEnemy, BaseWeapon _weapon)
	{
		Vector3 targetPos = _positionEnemy-transform.position;
		targetPos.Normalize();
		targetPos *= 1f;
		targetPos += transform.position+Vector3.up*1.5f;
		
		PlayBigHitFX(_weapon,targetPos);
		AudioController.Play("EnemyBigHurt");
		if(!isPreparingDash)
			animationController.PlayBigHurt();
	}
	
	//Swith When Attacking (overriding base)
	public override void SwitchToAttack(EnemySlotManager.EnemySlot target)
	{
		// Ignored once dying, so a late aggro cannot restart the chase.
		if(!isDying)
		{
			scriptWander.enabled = false;
			// Runs before base.SwitchToAttack replaces enemySlot, so the previous slot is the one
			// released.
			CleanNavitation();
			scriptChase.enabled = true;
			scriptChase.m_chaseObject=target.enemySlotGO;
			base.SwitchToAttack(target);
		}
	}

	///Swith When Attacking (overriding base)
	public override void SwitchToAttackGO(GameObject _target)
	{
		if(!isDying)
		{
			scriptWander.enabled = false;
			CleanNavitation();
			scriptChase.enabled = true;
			scriptChase.m_chaseObject=_target;
			base.SwitchToAttackGO(_target);
		}
	}
	
	//When the player is no more in the area of the Ninja, switch back to wander
	public override void SwitchToWander()
	{
		if(!isDying)
		{
			scriptChase.enabled=false;
			CleanNavitation();
			scriptWander.enabled=true;
			scriptWander.ResetWandering();
			base.SwitchToWander();
		}
	}

	/// <summary>
	/// isDying is set first because pending GetBack and FinishDash calls check it. Destruction
	/// waits one second so the death animation can play.
	/// </summary>
	protected override void Die(bool fallDeath = false)
	{
		//when is dead, cancel everything 
		//stop script
		isDying=true;
		scriptChase.enabled=false;
		scriptWander.enabled=false;
		scriptSteering.enabled=false;
		CleanNavitation();
		rigidbody.velocity=Vector3.zero;
		//reset navigation
		enemySlot.occupied=false;
		//play animation death
		animationController.PlayDeath();
		//call base.die to drop objects
		base.Die(fallDeath);
		//detroy the model
		Invoke("DestroyModel",1f);
	}

	/// <summary>
	/// Call after death to destroy the model 1 sec later
	/// </summary>
	private void DestroyModel()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// On collision of the ninja areaa when triger
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnTriggerEnter(Collider other)
	{
		// While dashing, entering the zone is ignored so the dash keeps its course and steering
		// state.
		if(other.tag=="ZoneAttack" && !isDashing)
		{
			scriptSteering.enabled=false;
			isAttacking=true;
			animationController.StopMovement();
		}
	}
	
	/// <summary>
	/// On collision when the ninja collide
	/// </summary>
	/// <param name="other">Other.</param>
	private void OnCollisionEnter(Collision other)
	{
		// Contact hurts the player only during a dash, always as a charged attack worth
		// attackDamage.
		if(isDashing && other.gameObject.tag=="Player")
		{
			Singletons.player.Hit(attackDamage,weapon,AttackType.CHARGED_ATTACK, transform.position);
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if(other.tag=="ZoneAttack" && !isDashing)
		{
			// Steering resumes only if the weapon currently allows movement.
			if(canMove)
				scriptSteering.enabled=true;
			isAttacking=false;
			animationController.PlayMovement();
		}
	}

	/// <summary>
	/// Push the ninja away from the impact, or toward it when attracting
	/// </summary>
	/// <param name="_impactPosition">position of the origin of the impact.</param>
	/// <param name="_impactForce">how far away the enemy is ejected.</param>
	/// <param name="_isAttracting">if the enemy is pulled or the contrary.</param>
	public override void KnockBack(Vector3 _impactPosition, float _impactForce, bool _isAttracting=false)
	{
		// No knockback while preparing a dash, so a hit cannot break the charge.
		if(!isDying && !isPreparingDash)
		{
			//cancel all moving
			scriptSteering.enabled=false;
			pathAgent.CancelActiveRequest();
			animationController.StopMovement();
			//calculate the new direction
			Vector3 targetPos;
			if(!_isAttracting)
				targetPos = transform.position-_impactPosition;
			else
				targetPos = _impactPosition-transform.position;
			targetPos.Normalize();
			//Move the Ninja
			rigidbody.velocity=targetPos*(_impactForce*2);
			// Each knockback schedules its own GetBack, so repeated hits restore movement 0.5 s
			// after each one.
			Invoke("GetBack",0.5f);
		}
	}
	/// <summary>
	/// Call 0.5 sec after impact to get the ninja back to a normal state
	/// </summary>
	private void GetBack()
	{
		if(!isDying)
		{
			scriptSteering.enabled=true;
			// The path request was cancelled on knockback, so the chase must request a new one.
			scriptChase.ResetRequest();
			rigidbody.velocity=Vector3.zero;
			animationController.PlayMovement();
		}
	}

	/// <summary>
	/// Method called during Attack (use in children event)
	/// </summary>
	/// <param name="_attackStep">_attack step</param>
	private void PlayAttackAnim(int _attackStep)
	{
		animationController.PlayAttack(_attackStep);
	}
	
	/// <summary>
	/// Method called by the weapon to allow or forbid the movement
	/// </summary>
	/// <param name="_isAccepting">true if the ninja is allowed to move</param>
	private void OnAcceptMovement(bool _isAccepting)
	{
		//bool to know if we are allowed to move
		canMove=_isAccepting;
		//if we are allowed and if we are not attacking
		if(canMove && !isAttacking)
			scriptSteering.enabled=true;
		else if(!canMove)
			scriptSteering.enabled=false;
	}
		
	/// <summary>
	/// Listen to the weapon child event to move the Ninja
	/// </summary>
	private void OnMovingFoward()
	{
		// Teleports one unit along the model's facing per event, bypassing physics.
		transform.position += model.transform.forward;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	protected override void Update ()
	{
		//when not dodging
		if(!isDodging && !isDying)
		{
			//when attacking and can move
			if(isAttacking && canMove)
			{
				//turn around player
				model.transform.rotation = Quaternion.Slerp(model.transform.rotation, Quaternion.LookRotation(Singletons.player.transform.position-transform.position, Vector3.up), 15*Time.deltaTime);	
				//cooldown for next attack
				timerAttack+=Time.deltaTime;
				// The cooldown only advances while attacking and movable; dash, dodge and
				// FinishDash reset it.
				if(timerAttack>=timeAttackCoolDown)
				{
					timerAttack=0;
					//if the Ninja wanna dash
					if(chanceOfDashing>=Random.Range(1, 101))
					{
						scriptSteering.enabled=false;
						canMove=false;
						isPreparingDash=true;
						animationController.PlayAnticipation();
					}
					else
						weapon.Attack();
				}
			}
			//anticipation dash
			if(isPreparingDash)
			{
				// Shown every frame of the charge; the dash branch hides it.
				anticipationFX.gameObject.SetActive(true);
				//start fx
				timerDash+=Time.deltaTime;
				if(timerDash>=timeDashCharging)
				{
					timerDash=0;
					isPreparingDash=false;
					Dash();
				}
			}
			
			//when dashing toward player
			if(isDashing)
			{
				//stop fx
				anticipationFX.gameObject.SetActive(false);
				// 30 units per second for the 0.5 s dash covers about 15 units.
				transform.position += model.transform.forward*Time.deltaTime*30;
			}
		}
		
		//when reappearing, timer with raycast to get to know when placed correctly
		if(isDodging && Physics.Raycast(transform.position+transform.up*0.5f,transform.up*-1,2,layerBlocking))
		{
			isDodging=false;
			animationController.PlayLanding();
			scriptSteering.enabled=true;
		}
		base.Update();
	}

	
	#region OnSpinner

	/// <summary>
	/// Method called when spinner attack
	/// </summary>
	private void Dodge()
	{
		isDodging=true;
		timerAttack=0;
		timerDash=0;
		canMove=true;
		isPreparingDash=false;
		isDashing=false;
		// Hidden, lifted 15 units and frozen so it hangs out of reach until Reappearing.
		model.GetComponentInChildren<SkinnedMeshRenderer>().enabled=false;
		transform.position+=Vector3.up*15;
		this.rigidbody.constraints=RigidbodyConstraints.FreezeAll;
		anticipationFX.gameObject.SetActive(false);
		Invoke("Reappearing",timeBeforeReappearing);
	}
	
	/// <summary>
	///Method called when the Ninja reappear after spinner attack
	/// </summary>
	private void Reappearing()
	{
		model.GetComponentInChildren<SkinnedMeshRenderer>().enabled=true;
		this.rigidbody.constraints=RigidbodyConstraints.FreezeRotation;
		// Only rotation stays frozen, so gravity drops it from 15 above the player until the
		// raycast in Update sees ground.
		transform.position=Singletons.player.transform.position+(Vector3.up*15);
		weapon.ChargeAttack();
		animationController.PlayFall();
	}
	
	#endregion OnSpinner

	#region OnDash

	/// <summary>
	/// The ninja dash toward the player
	/// </summary>
	private void Dash()
	{
		animationController.PlayMovement();
		animationController.PlayDashAttack();
		isDashing=true;
		// The dash lasts 0.5 s, and hits are ignored until FinishDash.
		Invoke("FinishDash",0.5f);
	}

	/// <summary>
	/// Call 0.5 sec after dashing to stop the dash and get back to normal state
	/// </summary>
	private void FinishDash()
	{
		// Triggers were ignored during the dash, so isAttacking still holds its pre-dash value.
		if(isAttacking)
			animationController.StopMovement();
		isDashing=false;
		// Steering stays off if the ninja died mid-dash.
		scriptSteering.enabled=!isDying;
		canMove=true;
		timerAttack=0;
	}

	#endregion OnDash
}
