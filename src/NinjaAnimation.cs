/*
 * Drives a character's animation by adding hurt, run, dash, attack, fall and landing clips to the
 * base Death/Idle setup. A movement flag, set through PlayMovement and StopMovement, makes Update
 * crossfade to run or idle every frame. The other methods start one-shot or looping clips on
 * higher layers. The dash attack is limited to the torso through a mixing transform.
 */
using UnityEngine;

public class NinjaAnimation : AnimationController {
	
	private enum NinjaAnimationName{
		SmallHurt,
		BigHurt,
		Run,
		DashAnticipation,
		DashAttack,
		Attack,
		Fall,
		Landing
	}
	
	private AnimationState animSmallHurt;
	private AnimationState animBigHurt;
	private AnimationState animRun;
	private AnimationState animAnticipation;
	private AnimationState animDashAttack;
	private AnimationState animAttack;
	private AnimationState animFall;
	private AnimationState animLanding;
	
	/// <summary>
	/// Read each frame by Update to choose between the run and idle crossfades.
	/// </summary>
	private bool isMoving;
	
	/// <summary>
	/// Needs to be assigned before setup runs, because the dash attack's mixing transform is built
	/// from it.
	/// </summary>
	public Transform torso;
	
	protected override void initAnims()
	{
		base.initAnims();
		
		animSmallHurt = animatedModel.animation[ NinjaAnimationName.SmallHurt.ToString() ];
		animBigHurt = animatedModel.animation[ NinjaAnimationName.BigHurt.ToString() ];
		animRun = animatedModel.animation[ NinjaAnimationName.Run.ToString() ];
		animAnticipation = animatedModel.animation[ NinjaAnimationName.DashAnticipation.ToString() ];
		animDashAttack = animatedModel.animation[ NinjaAnimationName.DashAttack.ToString() ];
		animAttack = animatedModel.animation[ NinjaAnimationName.Attack.ToString() ];
		animFall = animatedModel.animation[ NinjaAnimationName.Fall.ToString() ];
		animLanding = animatedModel.animation[ NinjaAnimationName.Landing.ToString() ];
		
		// The base Start also calls setupAnimsOptions after initAnims, so these options end up
		// applied twice.
		setupAnimsOptions();
	}
	
	protected override void setupAnimsOptions()
	{
		base.setupAnimsOptions();
		
		if (animSmallHurt)
		{
			animSmallHurt.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animSmallHurt.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No small hurt animation set for : " + gameObject.name);

		if (animBigHurt)
		{
			animBigHurt.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animBigHurt.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No big hurt animation set for : " + gameObject.name);
		
		if (animRun)
		{
			// Run shares idle's layer 1, so the two crossfade into each other as isMoving changes.
			animRun.layer = 1;
			animRun.wrapMode = WrapMode.Loop;
		}
		else
			Debug.LogError("No run animation set for : " + gameObject.name);
		
		if (animAnticipation)
		{
			animAnticipation.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animAnticipation.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No anticipation animation set for : " + gameObject.name);
		
		if (animDashAttack)
		{
			animDashAttack.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animDashAttack.wrapMode = WrapMode.Once;
			// Limits the dash attack to the torso's subtree, so the rest of the body keeps its
			// current animation.
			animDashAttack.AddMixingTransform(torso);
		}
		else
			Debug.LogError("No dash attack animation set for : " + gameObject.name);
		
		if (animAttack)
		{
			animAttack.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animAttack.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No attack1 animation set for : " + gameObject.name);
		
		if (animFall)
		{
			animFall.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			// Fall loops until PlayLanding or another clip replaces it.
			animFall.wrapMode = WrapMode.Loop;
		}
		else
			Debug.LogError("No fall animation set for : " + gameObject.name);
		
		if (animLanding)
		{
			animLanding.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animLanding.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No landing animation set for : " + gameObject.name);
	
	}
	
	void Update () {
		
		// Runs every frame, so the last PlayMovement or StopMovement call decides the base pose
		// continuously.
		if( isMoving ) {
			PlayRun();
		}
		else {
			PlayIdle();
		}
		
	}

	public void PlayMovement ()
	{	
		isMoving = true;
	}
	
	public void StopMovement ()
	{	
		isMoving = false;
	}
	
	public void PlaySmallHurt(){
		
		// Play switches to the hurt clip instantly, with no fade.
		animatedModel.animation.Play( NinjaAnimationName.SmallHurt.ToString() );
		
	}
	
	public void PlayBigHurt(){

		animatedModel.animation.Play( NinjaAnimationName.BigHurt.ToString() );
		
	}

	public void PlayRun ()
	{
		
		animatedModel.animation.CrossFade( NinjaAnimationName.Run.ToString(), 0.2f );
	}
	
	public void PlayAnticipation()
	{
		
		animatedModel.animation.Play( NinjaAnimationName.DashAnticipation.ToString() );
	}
	
	public void PlayDashAttack()
	{
		
		animatedModel.animation.Play( NinjaAnimationName.DashAttack.ToString() );
	}

  	public void PlayAttack (int _index)
	{
		
		// PlayQueued starts the attack only after the clips currently playing have finished.
		animatedModel.animation.PlayQueued( NinjaAnimationName.Attack.ToString() );
	}

	public void PlayFall(){

		// Without a fade length, CrossFade uses Unity's default of 0.3 seconds.
		animatedModel.animation.CrossFade( NinjaAnimationName.Fall.ToString() );	

	}

	public void PlayLanding(){

		animatedModel.animation.CrossFade( NinjaAnimationName.Landing.ToString() );
	}

}
