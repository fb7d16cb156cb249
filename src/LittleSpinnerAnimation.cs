/*
 * Extends the base Death/Idle setup with SmallHit and BigHit clips on the single-action layer, and
 * requests an idle crossfade every frame from Update. The hurt methods fade into their clips over
 * 0.2 seconds.
 */
using UnityEngine;

public class LittleSpinnerAnimation : AnimationController {
		
	private enum LittleSpinnerAnimationName{
		SmallHit,
		BigHit
	}
	
	private AnimationState animSmallHit;
	private AnimationState animBigHit;
	
	protected override void initAnims()
	{
		base.initAnims();
		
		animSmallHit = animatedModel.animation[ LittleSpinnerAnimationName.SmallHit.ToString() ];
		animBigHit = animatedModel.animation[ LittleSpinnerAnimationName.BigHit.ToString() ];

		// The base Start also calls setupAnimsOptions after initAnims, so these options are
		// applied a second time with the same values.
		setupAnimsOptions();
	}
	
	protected override void setupAnimsOptions()
	{
		base.setupAnimsOptions();
		
		if (animSmallHit)
		{
			animSmallHit.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			// Once plays the hurt clip a single time and then lets it stop.
			animSmallHit.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No small hurt animation set for : " + gameObject.name);

		if (animBigHit)
		{
			animBigHit.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animBigHit.wrapMode = WrapMode.Once;
		}
		else
			Debug.LogError("No big hurt animation set for : " + gameObject.name);
	
	}
	
	void Update () {

		// Idle is requested every frame, so the model returns to idle as soon as nothing else is
		// playing on top of it.
		PlayIdle();

	}
	
	public void PlaySmallHurt(){
		
		animatedModel.animation.CrossFade( LittleSpinnerAnimationName.SmallHit.ToString(), 0.2f );
		
	}
	
	public void PlayBigHurt(){

		animatedModel.animation.CrossFade( LittleSpinnerAnimationName.BigHit.ToString(), 0.2f );
		
	}
		  	
}
