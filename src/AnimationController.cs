/*
 * Drives a legacy Animation component on a separate model transform, looking up the Death and Idle
 * clip states by enum name and setting their layer and wrap mode. Setup runs in Start, or in
 * SetAnimatedModel when the component is disabled. Either path logs an error and disables the
 * component if the model or its Animation component is missing, which also stops subclass Update
 * loops. Subclasses override initAnims and setupAnimsOptions to add their own clips, and both need
 * animatedModel to be set first.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

	protected enum BasicAnimation {
		Death,
		Idle,
	}
	
	protected Transform animatedModel;
	
	protected AnimationState animDead;
	protected AnimationState animIdle;

	void Start () {
		if( animatedModel == null ) {
			Debug.LogError( "The animated model is not set." );
			enabled = false;
		}
		else if( !CheckAnims() ) {
			Debug.LogError( "The animated model does not seem to have the appropriate animations needed." );
			enabled = false;
		}
		else {
			initAnims();
			setupAnimsOptions();
			animatedModel.animation.Stop(); // Stop all the animations 
		}

	}
	
	/// <summary>
	/// Setup re-runs only when the component is disabled; if it is already enabled, only the model
	/// reference changes and the cached AnimationState fields keep pointing at the previous model's
	/// states.
	/// </summary>
	public void SetAnimatedModel( Transform _animatedModel ) {
		animatedModel = _animatedModel;
		
		if( !enabled ) {
			enabled = true;
			if( animatedModel == null ) {
				Debug.LogError( "The animated model is not set." );
				enabled = false;
			}
			else if( !CheckAnims() ) {
				Debug.LogError( "The animated model does not seem to have the appropriate animations needed." );
				enabled = false;
			}
			else {
				initAnims();
				setupAnimsOptions();
				animatedModel.animation.Stop(); // Stop all the animations 
			}
		}
	
	}
	
	protected virtual void initAnims()
	{
		// Clip lookup uses the enum member name, so the model's clips must be named exactly
		// "Death" and "Idle"; a missing clip yields null, which setupAnimsOptions reports.
		animDead = animatedModel.animation[BasicAnimation.Death.ToString()];
		animIdle = animatedModel.animation[BasicAnimation.Idle.ToString()];
	}
	
	protected virtual void setupAnimsOptions()
	{
		if (animDead)
		{
			// Layer 30 outranks idle's layer 1 so death overrides it, and ClampForever holds the
			// final pose after the clip ends.
			animDead.layer = 30;
			animDead.wrapMode = WrapMode.ClampForever;
			animDead.blendMode = AnimationBlendMode.Blend;
		}
		else
			Debug.LogError("No death animation set for : " + gameObject.name);

		if (animIdle)
		{
			animIdle.layer = 1;
			animIdle.wrapMode = WrapMode.Loop;
		}
		else
			Debug.LogError("No idle animation set for : " + gameObject.name);
	}
	
	private bool CheckAnims ()
	{
		// Uses Unity's object-to-bool conversion, which is false when the model has no Animation
		// component.
		if( !animatedModel.animation ) {
			return false;
		}
		return true;
	}

	public virtual void PlayIdle ()
	{
		// Fades to idle over 0.2 seconds instead of snapping.
		animatedModel.animation.CrossFade( BasicAnimation.Idle.ToString(), 0.2f );
	}
	
	public virtual void PlayDeath ()
	{
		// Play starts the clip immediately with no fade.
		animatedModel.animation.Play( BasicAnimation.Death.ToString() );
	}

	public virtual void StopDeath ()
	{
		animatedModel.animation.Stop( BasicAnimation.Death.ToString() );
	}
		
	public virtual void StopAnim()
	{
		animatedModel.animation.Stop();
	}

}
