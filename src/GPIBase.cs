using UnityEngine;

/// <summary>
/// Counts hits and fires Use once hitBeforeAction is reached.
/// </summary>
public class GPIBase : MonoBehaviour 
{
	public float	cooldownForRespawn = 0;
	public float	cooldownForDestroy = 0;
	public int		hitBeforeAction = 1;
	/// <summary>
	/// Le nombre de fois que rentre dans le trigger, le player attaque
	/// </summary>
	protected int	nbrHits = 0;
	
	public void Hit(CharacterBase.AttackType _attackType, BaseWeapon _weapon)
	{
		// nbrHits is never reset here, so every hit past the threshold calls Use again. Subclasses
		// guard with isOpen.
		nbrHits++;
		if(nbrHits >= hitBeforeAction)
		{
			Use(_attackType, _weapon);
			// Respawn takes precedence over destroy. With both at zero, nothing is scheduled.
			if(cooldownForRespawn > 0)
				Invoke("ReUse", cooldownForRespawn);
			else if(cooldownForDestroy > 0)
				Invoke("DestroyObject", cooldownForDestroy);
			
		}
	}
	
	protected virtual void Use(CharacterBase.AttackType _attackType, BaseWeapon _weapon)
	{
	}
	
	/// <summary>
	/// Reutilise l'objet spécifé par un script ancestor
	/// </summary>
	protected virtual void ReUse()
	{
	}
}
