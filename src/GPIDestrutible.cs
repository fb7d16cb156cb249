/*
 * An object broken by strong attacks. Use accepts charged and storm attacks, optionally limited to
 * one ascension type, and fires only once. Animated objects play their opening animation and
 * effect half a second later; others spawn fxOpen and destroy themselves.
 */
using UnityEngine;

public class GPIDestrutible : GPIBase
{
	public GameObject fxOpen;
	public Ascension.ASCENSION_TYPE destroyBy;
	public bool isAnimated;
	public GameObject colliderToRemove;
	private bool isActivated;
	private ScriptTrigger scriptTrigger;

	void Start ()
	{	
		// fxOpen's particles are stopped so that they play only when the object opens.
		if(isAnimated && fxOpen != null)		{	fxOpen.particleSystem.Stop ();	}
		scriptTrigger = GetComponent<ScriptTrigger> ();
	}
	
	protected override void Use (CharacterBase.AttackType _attackType, BaseWeapon _weapon)
	{
		if(_attackType == CharacterBase.AttackType.CHARGED_ATTACK || _attackType == CharacterBase.AttackType.STORM_ATTACK || _attackType == CharacterBase.AttackType.STORM_ATTACK_REVERSE)
		{
			// NONE lets all three attack types through. Otherwise only a charged attack from a
			// weapon of that ascension type counts; for example, destroyBy CRYSTAL ignores storm
			// attacks and non-crystal weapons.
			if(destroyBy ==  Ascension.ASCENSION_TYPE.NONE || ((_attackType != CharacterBase.AttackType.STORM_ATTACK && _attackType != CharacterBase.AttackType.STORM_ATTACK_REVERSE)&& _weapon.Ascension.ascensionType == destroyBy))
			{
				// isActivated keeps repeated hits from restarting the script or the animation.
				if(!isActivated)
				{
					if(scriptTrigger )
					{
						scriptTrigger.StartScript();
					}
					isActivated = true;
					if(isAnimated)
					{
						Invoke ("PlayAnimation",0.5f);
					}
					else
					{
						if(fxOpen!=null)
						{
							// The effect spawns 1.5 units above the object's position.
							Instantiate (fxOpen, new Vector3 (transform.position.x, transform.position.y + 1.5f, transform.position.z), Quaternion.identity);
						}
						Destroy (gameObject);
					}
				}
			}
		}
	}

	private void PlayAnimation ()
	{
		animation.Play ("Take 001");
		if(fxOpen!=null)
		{
			fxOpen.particleSystem.Play ();
		}
		// The own collider is turned off so the opened object no longer collides.
		collider.enabled = false;
		if(colliderToRemove != null)	{	Destroy (colliderToRemove);	}
	}
}
