/*
 * Drives the player's legacy Animation clips and walk sound in a one-handed set and a two-handed
 * set whose clip names carry the _2H suffix. initDWAnims or initTHAnims looks up each clip state
 * by enum name, then setupAnimsOptions assigns layers, wrap modes and torso-only mixing. Other
 * components set flags through PlayMovement, StopMovement, PlayFall and PlayLanding, and each
 * frame Update turns isMoving and isInAir into a run or idle crossfade plus the matching walk
 * sound. Most Play methods pick the suffix from twoHanded, so that flag must match the set last
 * initialized.
 */
using UnityEngine;

/// <summary>
/// Concrete class for the player
/// </summary>
public class PlayerAnimation : AnimationController {
	/// <summary>
	/// Appended to a clip name to select the two-handed variant, so that Run becomes Run_2H.
	/// </summary>
	protected const string TWO_HANDED_SUFFIX = "_2H";

	/// <summary>
	/// Mixing root for the charge clips, so they move only the torso hierarchy while lower layers
	/// keep animating the rest of the body.
	/// </summary>
	public Transform torso;
	public Transform leftLeg;
	public Transform rightLeg;

	/// <summary>
	/// Only changes the charge attack: with two-handed clips it limits that attack to the torso and
	/// also fades in the one-handed clip.
	/// </summary>
	public bool isASnake = false;

	/// <summary>
	/// Clip states cached by the init methods; setupAnimsOptions and the charge and spinner methods
	/// change their speed, time and wrap mode at run time.
	/// </summary>
	protected AnimationState animRun;
	protected AnimationState animFlinchHurt;
	protected AnimationState animSmallHurt;
	protected AnimationState animBigHurt;
	protected AnimationState animBigHurt_Standup;
	protected AnimationState animAttack1;
	protected AnimationState animAttack2;
	protected AnimationState animAttack3;
	protected AnimationState animAttack4;
	protected AnimationState animCharge;
	protected AnimationState animChargeIdle;
	protected AnimationState animChargeAttack;
	protected AnimationState animFall;
	protected AnimationState animLanding;
	protected AnimationState animSpinnerAttack;
	protected AnimationState animBossDeath;
	protected AnimationState animBossIntro;

	/// <summary>
	/// Set by PlayMovement, StopMovement, PlayFall and PlayLanding, and read by Update every frame;
	/// twoHanded records which clip set was loaded last.
	/// </summary>
	protected bool isMoving = false;
	protected bool isInAir = false;
	protected bool twoHanded = false;

	/// <summary>
	/// Instance of the most recently started walk sound.
	/// </summary>
	protected AudioObject tempSound;
	/// <summary>
	/// Name of the sound that Update starts and stops; SwitchWalkSound swaps it between the two
	/// constants below.
	/// </summary>
	protected string WalkSound = WALK_DIRT;

	protected const string WALK_DIRT = "WalkDirt";
	protected const string WALK_TAR = "WalkTar";

	/// <summary>
	/// Default initialization loads the one-handed set.
	/// </summary>
	protected override void initAnims() {
		initDWAnims();
	}

	public void initDWAnims() {
		// Cleared before setup because setupAnimsOptions reads it to decide torso mixing for the
		// charge attack.
		twoHanded = false;
		// Base initialization runs only on this path; initTHAnims sets the inherited animDead and
		// animIdle directly instead.
		base.initAnims();

		// Indexing by enum name needs a clip with exactly that name; a missing clip leaves a null
		// state, which setupAnimsOptions then reports.
		this.animRun = animatedModel.animation[PlayerAnimationName.Run.ToString ()];
		this.animFlinchHurt = animatedModel.animation[PlayerAnimationName.FlinchHurt.ToString ()];
		this.animSmallHurt = animatedModel.animation[PlayerAnimationName.SmallHurt.ToString ()];
		this.animBigHurt = animatedModel.animation[PlayerAnimationName.BigHurt.ToString ()];
		this.animBigHurt_Standup = animatedModel.animation[PlayerAnimationName.BigHurt_Standup.ToString ()];
		this.animAttack1 = animatedModel.animation[PlayerAnimationName.Attack1.ToString ()];
		this.animAttack2 = animatedModel.animation[PlayerAnimationName.Attack2.ToString ()];
		this.animAttack3 = animatedModel.animation[PlayerAnimationName.Attack3.ToString ()];
		this.animAttack4 = animatedModel.animation[PlayerAnimationName.Attack4.ToString ()];
		this.animCharge = animatedModel.animation[PlayerAnimationName.Charge.ToString ()];
		this.animChargeIdle = animatedModel.animation[PlayerAnimationName.ChargeIdle.ToString ()];
		this.animChargeAttack = animatedModel.animation[PlayerAnimationName.ChargeAttack.ToString ()];
		this.animFall = animatedModel.animation[PlayerAnimationName.Fall.ToString ()];
		this.animLanding = animatedModel.animation[PlayerAnimationName.Landing.ToString ()];
		this.animSpinnerAttack = animatedModel.animation[PlayerAnimationName.SpinnerAttack.ToString ()];
		this.animBossDeath = animatedModel.animation[PlayerAnimationName.BossDeath.ToString ()];
		this.animBossIntro = animatedModel.animation[PlayerAnimationName.BossIntro.ToString ()];
		
		// Reapplies layers and wrap modes to the newly fetched states.
		setupAnimsOptions();
	}

	public void initTHAnims() {
		// Set before the lookups and the setup so the snake check and later Play calls use the _2H
		// names.
		twoHanded = true;
		// Death and Idle come from the base enum, so their two-handed clips are named like
		// Idle_2H.
		this.animDead = animatedModel.animation[BasicAnimation.Death.ToString() + TWO_HANDED_SUFFIX];
		this.animIdle = animatedModel.animation[BasicAnimation.Idle.ToString() + TWO_HANDED_SUFFIX];
		this.animRun = animatedModel.animation[PlayerAnimationName.Run.ToString() + TWO_HANDED_SUFFIX];
		this.animFlinchHurt = animatedModel.animation[PlayerAnimationName.FlinchHurt.ToString() + TWO_HANDED_SUFFIX];
		this.animSmallHurt = animatedModel.animation[PlayerAnimationName.SmallHurt.ToString() + TWO_HANDED_SUFFIX];
		this.animBigHurt = animatedModel.animation[PlayerAnimationName.BigHurt.ToString() + TWO_HANDED_SUFFIX];
		this.animBigHurt_Standup = animatedModel.animation[PlayerAnimationName.BigHurt_Standup.ToString() + TWO_HANDED_SUFFIX];
		this.animAttack1 = animatedModel.animation[PlayerAnimationName.Attack1.ToString () + TWO_HANDED_SUFFIX];
		this.animAttack2 = animatedModel.animation[PlayerAnimationName.Attack2.ToString () + TWO_HANDED_SUFFIX];
		this.animAttack3 = animatedModel.animation[PlayerAnimationName.Attack3.ToString() + TWO_HANDED_SUFFIX];
		this.animCharge = animatedModel.animation[PlayerAnimationName.Charge.ToString() + TWO_HANDED_SUFFIX];
		this.animChargeIdle = animatedModel.animation[PlayerAnimationName.ChargeIdle.ToString() + TWO_HANDED_SUFFIX];
		this.animChargeAttack = animatedModel.animation[PlayerAnimationName.ChargeAttack.ToString() + TWO_HANDED_SUFFIX];
		this.animFall = animatedModel.animation[PlayerAnimationName.Fall.ToString() + TWO_HANDED_SUFFIX];
		this.animLanding = animatedModel.animation[PlayerAnimationName.Landing.ToString() + TWO_HANDED_SUFFIX];
		this.animSpinnerAttack = animatedModel.animation[PlayerAnimationName.SpinnerAttack.ToString() + TWO_HANDED_SUFFIX];
		this.animBossDeath = animatedModel.animation[PlayerAnimationName.BossDeath.ToString() + TWO_HANDED_SUFFIX];
		this.animBossIntro = animatedModel.animation[PlayerAnimationName.BossIntro.ToString() + TWO_HANDED_SUFFIX];
		
		setupAnimsOptions();
	}

	/// <summary>
	/// Setups the animations
	/// </summary>
	protected override void setupAnimsOptions() {
		// Base options run first; each check below then configures one player clip, or logs an
		// error and continues when that clip is missing.
		base.setupAnimsOptions();

		if(animRun) {
			// Run sits on layer 1, so attack clips on layer 10 and boss death on layer 30 override
			// it, since higher legacy layers take priority.
			animRun.layer = 1;
			animRun.wrapMode = WrapMode.Loop;
		}else{
			Debug.LogError("No run animation set for : " + gameObject.name);
		}
		
		if(animFlinchHurt) {
			// Hurt, fall, landing and boss intro clips share the single-action layer taken from
			// the enum.
			animFlinchHurt.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animFlinchHurt.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No flinch animation set for : " + gameObject.name);
		}

		if(animSmallHurt) {
			animSmallHurt.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animSmallHurt.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No small hurt animation set for : " + gameObject.name);
		}

		if(animBigHurt) {
			animBigHurt.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animBigHurt.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No big hurt animation set for : " + gameObject.name);
		}

		if(animBigHurt_Standup) {
			animBigHurt_Standup.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animBigHurt_Standup.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No big hurt stand up animation set for : " + gameObject.name);
		}

		if(animAttack1) {
			// Attack, charge and spinner clips all share layer 10.
			animAttack1.layer = 10;
			animAttack1.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No attack1 animation set for : " + gameObject.name);
		}
		
		if(animAttack2) {
			animAttack2.layer = 10;
			animAttack2.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No attack2 animation set for : " + gameObject.name);
		}

		if(animAttack3) {
			animAttack3.layer = 10;
			animAttack3.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No attack3 animation set for : " + gameObject.name);
		}

		if(animAttack4) {
			animAttack4.layer = 10;
			animAttack4.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No attack4 animation set for : " + gameObject.name);
		}

		if(animCharge) {
			animCharge.layer = 10;
			// ClampForever holds the last charge frame until another clip takes over; PlayCharge
			// switches this at run time.
			animCharge.wrapMode = WrapMode.ClampForever;
			// Torso-only mixing lets the legs keep their run or idle clip on the lower layer while
			// charging.
			animCharge.AddMixingTransform(torso);
		}else{
			Debug.LogError("No charge animation set for : " + gameObject.name);
		}

		if(animChargeIdle) {
			animChargeIdle.layer = 10;
			animChargeIdle.wrapMode = WrapMode.Loop;
			animChargeIdle.AddMixingTransform(torso);
		}else{
			Debug.LogError("No charge idle animation set for : " + gameObject.name);
		}

		if(animChargeAttack) {
			animChargeAttack.layer = 10;
			animChargeAttack.wrapMode = WrapMode.Once;
			// Only the snake's two-handed charge attack is limited to the torso; in every other
			// case it drives the whole body.
			if (this.isASnake && this.twoHanded) {
				animChargeAttack.AddMixingTransform (torso);
			}
		}else{
			Debug.LogError("No charge attack animation set for : " + gameObject.name);
		}

		if(animFall) {
			animFall.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			// Fall loops until PlayLanding replaces it.
			animFall.wrapMode = WrapMode.Loop;
		}else{
			Debug.LogError("No fall animation set for : " + gameObject.name);
		}

		if(animLanding) {
			animLanding.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animLanding.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No landing animation set for : " + gameObject.name);
		}

		if(animSpinnerAttack) {
			animSpinnerAttack.layer = 10;
			// Held at its end so the pose stays until StopSpinnerAttack plays it backward.
			animSpinnerAttack.wrapMode = WrapMode.ClampForever;
		}else{
			Debug.LogError("No spinner attack animation set for : " + gameObject.name);
		}

		if(animBossDeath) {
			animBossDeath.layer = 30;
			// Layer 30 puts boss death above layers 1 and 10 used by the other player clips.
			animBossDeath.wrapMode = WrapMode.ClampForever;
		}else{
			Debug.LogError("No death boss animation set for : " + gameObject.name);
		}

		if(animBossIntro) {
			animBossIntro.layer = (int)AnimationBlendLayerIndex.SINGLE_ACTION;
			animBossIntro.wrapMode = WrapMode.Once;
		}else{
			Debug.LogError("No intro boss animation set for : " + gameObject.name);
		}
	}

	/// <summary>
	/// Play the required animation.
	/// </summary>
	protected void Update() {
		// Run while moving on the ground, otherwise go back to idle
		if(isMoving && !isInAir) {
			// Checked by name so the sound starts once rather than on every frame.
			if(!AudioController.IsPlaying(WalkSound)) {
				tempSound = AudioController.Play(WalkSound);
				if (tempSound != null) {
					// Parented to the player so the sound follows them.
					tempSound.transform.parent = Singletons.player.transform;
				}
			}
			// Crossfading to an already playing clip keeps it running, so calling this every frame
			// does not restart the run cycle; the 0.5 s fade is longer than the 0.2 s used
			// elsewhere.
			animatedModel.animation.CrossFade(PlayerAnimationName.Run.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.5f);
		}else{
			// This branch also runs while airborne, so the walk sound stops as soon as PlayFall
			// sets isInAir.
			if(AudioController.IsPlaying(WalkSound)) {
				AudioController.Stop(WalkSound);
			}
			// Called every frame while the player is not running on the ground.
			PlayIdle();
		}
	}

	// Methods to start the state of the player
	public void PlayMovement() {
		// Only sets the flag; the next Update starts the run clip and the sound.
		isMoving = true;
	}

	public void StopMovement() {
		isMoving = false;
	}

	/// <summary>
	/// Plays the flinch hurt.
	/// </summary>
	public void PlayFlinchHurt() {
		// Play the hurt
		animatedModel.animation.CrossFade(PlayerAnimationName.FlinchHurt.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
	}

	/// <summary>
	/// Plays the small hurt.
	/// </summary>
	public void PlaySmallHurt() {
		// Play the hurt
		animatedModel.animation.CrossFade(PlayerAnimationName.SmallHurt.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
	}

	/// <summary>
	/// Plays the big hurt.
	/// </summary>
	public void PlayBigHurt() {
		// Play the hurt
		animatedModel.animation.CrossFade(PlayerAnimationName.BigHurt.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
		// Queued so the stand-up plays after the big hurt finishes.
		animatedModel.animation.CrossFadeQueued(PlayerAnimationName.BigHurt_Standup.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
	}

	/// <summary>
	/// Play the attack animation.
	/// </summary>
	public void PlayAttack(int _index) {
		// Start playing the "Attack[X]" animation.
		animatedModel.animation.PlayQueued("Attack" + (_index + 1).ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty));
	}
	
	/// <summary>
	/// Plays the charge animation.
	/// </summary>
	public void PlayCharge(bool _isReverse) {
        // The reverse path runs Charge backward once with nothing queued after it; the forward
        // path runs it at normal speed, clamps at the end and queues ChargeIdle.
        if (_isReverse)
        {
            this.animCharge.wrapMode = WrapMode.Once;
            this.animCharge.speed = -1.0f;
            this.animatedModel.animation.CrossFade(PlayerAnimationName.Charge.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
        }
        else
        {
			// Restored on every forward call because the reverse branch leaves Once and speed -1
			// on the shared state.
			this.animCharge.wrapMode = WrapMode.ClampForever;
			this.animCharge.speed = 1.0f;
            this.animatedModel.animation.CrossFade(PlayerAnimationName.Charge.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
			this.animatedModel.animation.CrossFadeQueued(PlayerAnimationName.ChargeIdle.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
        }       
	}
	
	/// <summary>
	/// Plays the charge attack animation.
	/// </summary>
	public void PlayChargeAttack() {
		// For the two-handed snake, both the one-handed ChargeAttack and ChargeAttack_2H are faded
		// in; otherwise only the clip matching twoHanded plays.
		if (this.isASnake && this.twoHanded) {
			this.animatedModel.animation.CrossFade (PlayerAnimationName.ChargeAttack.ToString(), 0.2f);
		}
		this.animatedModel.animation.CrossFade(PlayerAnimationName.ChargeAttack.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
	}
	
	/// <summary>
	/// Plays the fall animation.
	/// </summary>
	public void PlayFall(){
		// The flag makes Update skip the run clip and stop the walk sound until PlayLanding clears
		// it.
		this.isInAir = true;
		this.animatedModel.animation.CrossFade(PlayerAnimationName.Fall.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
	}
	
	/// <summary>
	/// Plays the landing animation.
	/// </summary>
	public void PlayLanding(){
		this.isInAir = false;
		// Uses Play, not CrossFade, so the landing starts at once without blending.
		this.animatedModel.animation.Play(PlayerAnimationName.Landing.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty));
	}

	/// <summary>
	/// Plays the idle.
	/// </summary>
	public override void PlayIdle() {
		// Besides explicit calls, Update calls this every frame the player is not running on the
		// ground.
		this.animatedModel.animation.CrossFade(BasicAnimation.Idle.ToString() + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
	}

	/// <summary>
	/// Plays the Death animation.
	/// </summary>
	public override void PlayDeath(){
		// Starts the death clip at once, with no blend.
		this.animatedModel.animation.Play(BasicAnimation.Death.ToString () + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty));
	}

	/// <summary>
	/// Stops the Death animation.
	/// </summary>
	public override void StopDeath(){
		this.animatedModel.animation.Stop(BasicAnimation.Death.ToString () + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty));
	}

	/// <summary>
	/// Plays the boss intro.
	/// </summary>
	public void PlayBossIntro() {
		this.animatedModel.animation.Play(PlayerAnimationName.BossIntro.ToString () + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty));
	}

	/// <summary>
	/// Plays the boss death.
	/// </summary>
	public void PlayBossDeath() {
		this.animatedModel.animation.Play(PlayerAnimationName.BossDeath.ToString () + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty));
	}
	
	public void PlaySpinnerAttack() {
		// Speed and wrap mode are restored because StopSpinnerAttack leaves them at -1 and Once.
		this.animSpinnerAttack.speed = 1;
		this.animSpinnerAttack.wrapMode = WrapMode.ClampForever;
		this.animatedModel.animation.CrossFade(PlayerAnimationName.SpinnerAttack.ToString () + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
	}
	
	public void StopSpinnerAttack() {
		this.animSpinnerAttack.speed = -1;
		// Jumping to the clip's end before reversing makes it play from the last frame back to the
		// first and then stop, since wrap mode is Once.
		this.animSpinnerAttack.time = this.animSpinnerAttack.length;
		this.animSpinnerAttack.wrapMode = WrapMode.Once;
		this.animatedModel.animation.CrossFade(PlayerAnimationName.SpinnerAttack.ToString () + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty), 0.2f);
	}

	public void SwitchWalkSound(bool onTar) {
		// Remembers whether the old sound was playing so the new one can replace it straight away.
		bool isWalking = false;
		//if we are already walking, stop the sounds
		if (AudioController.IsPlaying (WalkSound)) {
			isWalking = true;
			// Stopped under its old name, because after the swap Update checks only the new name
			// and would never stop this one.
			AudioController.Stop (WalkSound);
		}
		if(onTar) {
			WalkSound = WALK_TAR;
		} else {
			WalkSound = WALK_DIRT;
		}
		//if we were walking, start it back
		if (isWalking) {
			tempSound = AudioController.Play(WalkSound);
			if (tempSound != null) {
				tempSound.transform.parent = Singletons.player.transform;
			}
		}
	}

	public void StopChargeAnim() {
		// Both charge clips are rewound and stopped; ChargeIdle loops and Charge clamps at its
		// end, so neither would finish on its own.
		this.animChargeIdle.time = 0;
		this.animatedModel.animation.Stop (PlayerAnimationName.ChargeIdle.ToString () + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty));
		this.animCharge.time = 0;
		this.animatedModel.animation.Stop (PlayerAnimationName.Charge.ToString () + (twoHanded ? TWO_HANDED_SUFFIX : string.Empty));
	}

	/// <summary>
	/// Entry names are used verbatim as clip names through ToString, so renaming an entry breaks
	/// its lookup unless the clip is renamed too.
	/// </summary>
	protected enum PlayerAnimationName {
		Run,
		FlinchHurt,
		SmallHurt,
		BigHurt,
		BigHurt_Standup,
		Attack1,
		Attack2,
		Attack3,
		Attack4,
		Charge,
		ChargeIdle,
		ChargeAttack,
		Fall,
		Landing,
		SpinnerAttack,
		BossDeath,
		BossIntro
	}
}
