using UnityEngine;

/// <summary>
/// Use this class to manage animation for the StrongSpinner
/// </summary>
public class StrongSpinnerAnimation : AnimationController {
		
	/// <summary>
	/// Enumeration containing names of all used animations.
	/// </summary>
	enum StrongSpinnerAnimationName{
		SmallHit,
		BigHit,
		Anticipation,
		AttackLoop
	};
	
	#region ModelAnimations
	/// <summary>
	/// Retrieved AnimationStates are stated here
	/// </summary>
	AnimationState animSmallHit;
	AnimationState animBigHit;
	AnimationState animAnticipation;
	AnimationState animAttackLoop;
	#endregion
	
	
	/// <summary>
	/// Retrieves StrongSpinner model animations and initializes custom data.
	/// </summary>
	protected override void initAnims ()
	{
		base.initAnims ();
		// ToString gives the member's name, which is used as the clip key.
		this.animSmallHit = this.animatedModel.animation[StrongSpinnerAnimationName.SmallHit.ToString()];
		this.animBigHit = this.animatedModel.animation[StrongSpinnerAnimationName.BigHit.ToString()];
		this.animAnticipation = this.animatedModel.animation[StrongSpinnerAnimationName.Anticipation.ToString()];
		this.animAttackLoop = this.animatedModel.animation[StrongSpinnerAnimationName.AttackLoop.ToString()];
		this.setupAnimsOptions();
	}
	
	/// <summary>
	/// Initializes animations layer/blending stuff.
	/// </summary>
	protected override void setupAnimsOptions ()
	{
		base.setupAnimsOptions ();
		
		// A missing clip is logged and left null rather than stopping setup.
		if (this.animSmallHit) {
			this.animSmallHit.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			this.animSmallHit.wrapMode = WrapMode.Once;
		} else {
			Debug.LogError("No small hurt animation set for : " + gameObject.name);
		}
		
		if (this.animBigHit) {
			this.animBigHit.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			this.animBigHit.wrapMode = WrapMode.Once;
		} else {
			Debug.LogError("No big hurt animation set for : " + gameObject.name);
		}
		
		if (this.animAnticipation) {
			// Anticipation and the attack loop use the movement-action layer; hits use the
			// single-action layer.
			this.animAnticipation.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			this.animAnticipation.wrapMode = WrapMode.Once;
		} else {
			Debug.LogError("No anticipation animation set for : " + gameObject.name);
		}
		
		if (this.animAttackLoop) {
			this.animAttackLoop.layer = (int)AnimationBlendLayerIndex.SINGLE_MOVEMENT_ACTION;
			this.animAttackLoop.wrapMode = WrapMode.Loop;
		} else {
			Debug.LogError("No attack loop animation set for : " + gameObject.name);
		}
	}
	
	/// <summary>
	/// Manages animations that are played without outside call.
	/// </summary>
	void Update(){
		// Idle is requested every frame.
		PlayIdle();
	}

	#region PublicMethods
	/// <summary>
	/// Plays small hurt animation
	/// </summary>
	public void PlaySmallHurt(){
		this.animatedModel.animation.CrossFade ( StrongSpinnerAnimationName.SmallHit.ToString(), 0.2f );
	}
	
	/// <summary>
	/// Plays big hurt animation
	/// </summary>
	public void PlayBigHurt(){
		this.animatedModel.animation.CrossFade ( StrongSpinnerAnimationName.BigHit.ToString(), 0.2f );
	}
	
	/// <summary>
	/// Plays gust attack animations.
	/// </summary>
	public void PlayGustAttack(){
		this.animatedModel.animation.CrossFade ( StrongSpinnerAnimationName.Anticipation.ToString(), 0.2f );
		// Queued, so the loop starts after the anticipation and repeats until StopGustAttack.
		this.animatedModel.animation.CrossFadeQueued ( StrongSpinnerAnimationName.AttackLoop.ToString(), 0.2f );
	}
	
	/// <summary>
	/// Stops the gust attack animation.
	/// </summary>
	public void StopGustAttack(){
		this.animatedModel.animation.Stop( StrongSpinnerAnimationName.AttackLoop.ToString() );
	}
	#endregion
}
