using UnityEngine;

/// <summary>
/// Stationary caster: fires a random run of missiles, then teleports to the phantom once its area
/// is free. Navigation and aggro switching do nothing.
/// </summary>
public class Mystic : Enemy
{
	private bool isAttacking;								//true when in attacking state
	private bool isTeleporting;								//true when teleporting
	public MysticAnimation animationController;				//animation manager
	public GameObject phantomAgent;							//game object of the phantom that follow the player
	public GameObject projectilePrefab;						//magic missile prefab
	public GameObject teleportationFX;						//object for the teleport start vfx
	public ParticleSystem anticipationFX;					//particle system for the teleportation anticipation
	public float castingTeleportationTime=1f;				//time of anticipation before teleportation
	public float castingMagicMissileTime=1f;				//time of anticipation before Magic missile
	public float castingCooldown=2.5f;						//time coolown after attack
	public float disappearingTime;							//time before the mystic get back from the portation
	private bool isInterrupted;								//is interrupted in its teleportation (then cancel)
	public GameObject dummyHand;							//the hand of the mystic (to parent the projectile)
	private GameObject tempSmokeBomb;						//object of the fx before
	private PhantomAgent phantomAgentScript;				//the script of the phantom agent
	private Vector3 teleportationTarget;					//the position target to teleport the mystic
	private int currentNumberAttack;						//the number of attack before teleporting
	public int minNumberAttack=1;							//minimum number of magic missile
	public int maxNumberAttack=3;							//maximum number of magic missile
	private GameObject tempMagicMissile;					//the magic missile in class to move it and parent it to the hand	
	private int currentAttackIndex=0;						//indext of the corrent Attack of the Mystic
	
	#region CharacterBase OVerride

	protected override void Start()
	{
		animationController.SetAnimatedModel(model.transform);
		// Reparented to a sibling so it moves on its own and is not carried along when the mystic
		// moves.
		phantomAgent.transform.parent=transform.parent;
		phantomAgentScript = phantomAgent.GetComponent<PhantomAgent>();
		// Inclusive range via +1: 1 to 3 missiles with the defaults.
		currentNumberAttack=Random.Range(minNumberAttack, maxNumberAttack+1);
		anticipationFX.Stop();
		
		base.Start();
	}
	
	public override void Hit(int _damages, BaseWeapon _weapon, AttackType _hurtReaction,Vector3 _impactPosition, bool _byPassInvincibility=false)
	{
		if(!isDead)
		{
			Vector3 targetPos = _impactPosition-transform.position;
			targetPos.Normalize();
			targetPos += transform.position+Vector3.up*1.5f;
			switch(_hurtReaction)
			{
				case AttackType.BASIC_ATTACK:
					KnockBack(_impactPosition, smallHit.hitForce);
					PlaySmallHitFX(_weapon,targetPos);
					break;
				case AttackType.CHARGED_ATTACK:
					KnockBack(_impactPosition, bigHit.hitForce);
					PlayBigHitFX(_weapon,targetPos);
					break;
				case AttackType.SPINNER_ATTACK:
					KnockBack(_impactPosition, bigHit.hitForce);
					PlayBigHitFX(_weapon,targetPos);
					break;
				case AttackType.SPINNER_BUMP:
					KnockBack(_impactPosition, smallHit.hitForce);
					_damages = 0;
					break;
				case AttackType.STORM_ATTACK:
					KnockBack(_impactPosition, bigHit.hitForce);
					PlayBigHitFX(_weapon,targetPos);
					break;
				case AttackType.STORM_ATTACK_REVERSE:
					KnockBack(_impactPosition, bigHit.hitForce,true);
					PlayBigHitFX(_weapon,targetPos);
					break;
			}
			// Any hit cancels a missile still in its casting window.
			isInterrupted=true;
			base.Hit(_damages, _weapon, _hurtReaction,targetPos, _byPassInvincibility);
		}
	}
	
	protected override void Die(bool fallDeath = false)
	{
		//defining dead
		enemySlot.occupied=false;
		//play animation death
		animationController.PlayDeath();
		//call base.die to drop objects
		base.Die(fallDeath);
		// The phantom dies with the mystic.
		phantomAgentScript.KillPhantomAgent();
		Invoke("DestroyDeath",1f);
	}
	
	private void DestroyDeath()
	{
		Destroy(gameObject);
	}
	
	public override void KnockBack(Vector3 _impactPosition, float _impactForce, bool _isAttracting=false)
	{
		Vector3 targetPos;
		if(!_isAttracting)
			targetPos = transform.position-_impactPosition;
		else
			targetPos = _impactPosition-transform.position;
		targetPos.Normalize();
		rigidbody.velocity=targetPos*(_impactForce*2);
		animationController.PlayHurt();
		Invoke("GetBack",0.5f);
		AudioController.Play("EnemySmallHurt");
	}
	
	private void GetBack()
	{
		rigidbody.velocity=Vector3.zero;
	}
	
	protected override void Update()
	{
		model.transform.rotation = Quaternion.Slerp(model.transform.rotation, Quaternion.LookRotation(Singletons.player.transform.position-transform.position, Vector3.up), 15*Time.deltaTime);	
		// A new action starts only when neither casting nor teleporting. An interrupted cast still
		// counts toward the run.
		if(!isAttacking && !isTeleporting)
		{
			//if his attack indexattack is inferior to the target number of attack
			if(currentAttackIndex<currentNumberAttack)
			{
				isAttacking=true;
				CastingMagicMissile();
				currentAttackIndex++;
			}
			//when the phantom agent can teleport
			else if(phantomAgentScript.canTeleport)
			{
				isTeleporting=true;
				teleportationTarget=phantomAgent.transform.position;
				CastingTeleportation();
				//reset the attack system
				currentAttackIndex=0;
				currentNumberAttack=Random.Range(minNumberAttack, maxNumberAttack+1);
			}
		}
		if(tempMagicMissile!=null)
		{
			// Pinned to the hand every frame while held.
			tempMagicMissile.transform.localPosition=new Vector3(0,-0.08065531f, -0.1106531f);
		}
		base.Update();
	}
	
	public override void CleanNavitation()
	{
	}
	
	public override void SwitchToAttack (EnemySlotManager.EnemySlot target)
	{
	}
	
	public override void SwitchToAttackGO (GameObject _target)
	{
	}
	
	public override void SwitchToWander()
	{
	}

	#endregion CharacterBase OVerride

	#region MYSTIC_ATTACK
	
	/// <summary>
	/// Method called when the mystic is about to launch a magic missile
	/// </summary>
	private void CastingMagicMissile()
	{
		AudioController.Play("MysticCasting");
		animationController.PlayAnticipation();
		tempMagicMissile = Instantiate(projectilePrefab) as GameObject;
		tempMagicMissile.transform.parent = dummyHand.transform;
		tempMagicMissile.transform.localEulerAngles=Vector3.zero;
		tempMagicMissile.transform.localPosition=new Vector3(0,-0.08065531f, -0.1106531f);
		isInterrupted=false;
		Invoke("CreateMagicMissile",castingMagicMissileTime);
	}
	
	/// <summary>
	/// Invoked 1 sec after cast
	/// </summary>
	private void CreateMagicMissile()
	{
		if(!isInterrupted)
		{
			animationController.PlayAttack();
			// The cooldown runs from the throw, so casts start about 1 + 2.5 = 3.5 s apart with
			// the defaults.
			Invoke("CastingCooldown",castingCooldown);
			Invoke("ThrowBall", 0.2f);
		}
		else
		{
			// An interrupted missile is dropped and the next cast may start on the next frame.
			Destroy(tempMagicMissile);
			isAttacking=false;
		}
	}
	
	/// <summary>
	/// Invoked 0.2 sec after attack to throw the ball
	/// </summary>
	private void ThrowBall()
	{
		// Detached with yaw only, then SetDamage arms it.
		tempMagicMissile.transform.parent = transform.parent;
		tempMagicMissile.transform.eulerAngles =new Vector3(0,model.transform.eulerAngles.y,0);
		tempMagicMissile.GetComponent<HomingBall>().SetDamage(weapon.attackDatas[0].dammage,weapon);
		// Cleared so Update stops pinning it to the hand.
		tempMagicMissile=null;
	}
	
	/// <summary>
	/// Invok method after attack to reactivate the magic missile and allow to attack again
	/// </summary>
	private void CastingCooldown()
	{
		isAttacking=false;
	}
	
	#endregion MYSTIC_ATTACK
	
	#region MYSTIC_TELEPORTING
	
	/// <summary>
	/// Method to launch the casting of the gate;
	/// </summary>
	private void CastingTeleportation()
	{
		animationController.PlayAnticipationTeleportion();
		isInterrupted=false;
		anticipationFX.Play();
		Invoke("Teleport",castingTeleportationTime);
		// The FX leads the teleport by 0.55 s: at 0.45 s with the default 1 s cast.
		Invoke("FXPortation",castingTeleportationTime-0.55f);
	}
	
	/// <summary>
	/// Method invoked to display the beginning of the shadow grab teleporation
	/// </summary>
	private void FXPortation()
	{
		animationController.PlayTeleportation();
		tempSmokeBomb= Instantiate(teleportationFX) as GameObject;
		tempSmokeBomb.transform.position=transform.position;
		AudioController.Play("MysticTeleportationDisappear");
	}
	
	/// <summary>
	/// Method invoked to disable the mystic and move him to target
	/// </summary>
	private void Teleport()
	{
		//disable the model and the collider of the mystic
		gameObject.collider.enabled=false;
		model.SetActive(false);
		rigidbody.useGravity=false;
		anticipationFX.Stop();
		transform.position=teleportationTarget;
		isTeleporting=false;
		Invoke("Reappearing",disappearingTime);
		Invoke("FXReappearing",disappearingTime-0.55f);
		// Update stops while away; the invoked Reappearing turns it back on.
		enabled=false;
	}
	
	/// <summary>
	/// Method called when re-appearing.
	/// </summary>
	private void Reappearing()
	{
		animationController.PlayTeleportationStandup();
		rigidbody.useGravity=true;
		gameObject.collider.enabled=true;
		model.SetActive(true);
		enabled=true;
		AudioController.Play("MysticTeleportationAppear");
	}
	
	private void FXReappearing()
	{
		tempSmokeBomb= Instantiate(teleportationFX) as GameObject;
		tempSmokeBomb.transform.position=teleportationTarget;
	}
	
	#endregion MYSTIC_TELEPORTING
}
