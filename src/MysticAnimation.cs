/*
 * Adds six clips to the base Death/Idle setup: anticipation, attack, three teleport steps and
 * hurt. Attack and teleport steps go on the movement-action layer and hurt on the single-action
 * layer, all playing once. Update requests idle every frame. Callers sequence the teleport steps
 * themselves, since each method starts a single crossfade.
 */
using UnityEngine;

public class MysticAnimation : AnimationController {
		
	private enum MysticAnimationName{
		Anticipation,
		Attack,
		Anticipation_Teleport,
		Teleport,
		Teleport_StandUp,
		Hurt,
		Death		
	}
	
	private AnimationState animAnticipation;
	private AnimationState animAttack;
	private AnimationState animAnticipationTeleport;
	private AnimationState animTeleport;
	private AnimationState animTeleportStandUp;
	private AnimationState animHurt;
	
	protected override void initAnims()
	{
		base.initAnims();
		
		animAnticipation = animatedModel.animation[ MysticAnimationName.Anticipation.ToString() ];
		animAttack = animatedModel.animation[ MysticAnimationName.Attack.ToString() ];
		animAnticipationTeleport = animatedModel.animation[ MysticAnimationName.Anticipation_Teleport.ToString() ];
		animTeleport = animatedModel.animation[ MysticAnimationName.Teleport.ToString() ];
		animTeleportStandUp = animatedModel.animation[ MysticAnimationName.Teleport_StandUp.ToString() ];
		animHurt = animatedModel.animation[ MysticAnimationName.Hurt.ToString() ];
		
		// The base Start also calls setupAnimsOptions after initAnims, so these options end up
		// applied twice.
		setupAnimsOptions();
	}
	
	protected override void setupAnimsOptions()
	{
		base.setupAnimsOptions();
		
		if (animAnticipation)
		{
			// The attack and teleport steps share the movement-action layer, so starting one of
			// them fades out another that is still playing there.
			animAnticipation.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animAnticipation.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No anticipation animation set for : " + gameObject.name);
		
		if (animAttack)
		{
			animAttack.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animAttack.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No attack animation set for : " + gameObject.name);
		
		if (animAnticipationTeleport)
		{
			animAnticipationTeleport.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animAnticipationTeleport.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No anticipation teleportation animation set for : " + gameObject.name);
		
		if (animTeleport)
		{
			animTeleport.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animTeleport.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No teleportation animation set for : " + gameObject.name);

		if (animTeleportStandUp)
		{
			animTeleportStandUp.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			animTeleportStandUp.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No teleportation standup animation set for : " + gameObject.name);
		
		if (animHurt)
		{
			// Hurt uses the single-action layer instead, so it can play alongside the
			// movement-action clips.
			animHurt.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animHurt.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No hurt animation set for : " + gameObject.name);
		
	}
	
	void Update () {

		// Idle is requested every frame as the fallback pose.
		PlayIdle();

	}

	public void PlayAnticipation(){
	
		animatedModel.animation.CrossFade( MysticAnimationName.Anticipation.ToString(), 0.2f );
		
	}
	
	public void PlayAttack(){
		
		// CrossFadeQueued waits for the other playing clips to finish, so calling PlayAnticipation
		// and then PlayAttack chains the attack after the wind-up.
		animatedModel.animation.CrossFadeQueued( MysticAnimationName.Attack.ToString(), 0.2f );
		
	}
	
	public void PlayAnticipationTeleportion(){
	
		animatedModel.animation.CrossFade( MysticAnimationName.Anticipation_Teleport.ToString(), 0.2f );
		
	}
	
	public void PlayTeleportation(){
		
		// The teleport sequence is anticipation, teleport, then standup, and the caller triggers
		// each step at the right time.
		animatedModel.animation.CrossFade( MysticAnimationName.Teleport.ToString(), 0.2f );
		
	}
	
	public void PlayTeleportationStandup(){
		
		animatedModel.animation.CrossFade( MysticAnimationName.Teleport_StandUp.ToString(), 0.2f );
		
	}			
	
	public void PlayHurt(){
	
		animatedModel.animation.CrossFade( MysticAnimationName.Hurt.ToString(), 0.2f );
		
	}
			  	
}
