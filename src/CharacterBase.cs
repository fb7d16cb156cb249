/*
 * Gives characters a health and damage model. Hit scales incoming damage by armor, weapon
 * ascension and weapon level, subtracts the result from currentHealth and calls Die once health
 * reaches zero. Heal caps health at maxHealth, while Kill and Resurrect set health directly. Hit
 * effects clone a prefab chosen from a HitData by the weapon's ascension type and scale it by
 * weapon level. Start fills health, so a subclass overriding Start needs to call the base.
 */
using UnityEngine;

public class CharacterBase : MonoBehaviour
{
	
	public enum AttackType
	{
		BASIC_ATTACK,		//Base attack
		CHARGED_ATTACK,		//Special attack
		SPINNER_BUMP,		//Player bump by a regular spinner
		BIG_SPINNER_BUMP,	//Any iem (player or spinner) hit by a bog spinner
		SPINNER_ATTACK,		//Attack from a normal spinner
		STORM_ATTACK,		//Attack from a spinner storm
		STORM_ATTACK_REVERSE,		//Attack from a spinner storm up to down

		FALL,			//an item fell to its death
		
		TRAP_SMALL,		//Attack from a trap (dart)
		TRAP_BIG		//Attack from a trap (Stone)
	}

	public BaseArmor armor;
	public BaseWeapon weapon;
	public GameObject model;
	public GameObject sModel;
	public HitData smallHit;
	public HitData bigHit;
	public HitData criticalHit;
	protected bool isDead = false;
	[HideInInspector]
	public float currentHealth;
	public float maxHealth = 100f;

	protected virtual void Start ()
	{
		currentHealth = maxHealth;
	}

	protected virtual void Update ()
	{
		
	}

	protected void PlayBigHitFX (BaseWeapon _weapon, Vector3 _position)
	{
		// Clones the prefab matching the weapon's ascension from the big-hit set and plays it at
		// the impact point.
		var fx = Instantiate(FindFXForAscension(_weapon.ascension.ascensionType, bigHit)) as GameObject;
		fx.transform.position = _position;
		PlayHitFX(fx.particleSystem, _weapon);
	}

	protected void PlaySmallHitFX (BaseWeapon _weapon, Vector3 _position)
	{
		var fx = Instantiate(FindFXForAscension(_weapon.ascension.ascensionType, smallHit)) as GameObject;
		fx.transform.position = _position;
		PlayHitFX(fx.particleSystem, _weapon);
	}

	protected void PlayCriticalHitFX (BaseWeapon _weapon, Vector3 _position)
	{
		var fx = Instantiate(FindFXForAscension(_weapon.ascension.ascensionType, criticalHit)) as GameObject;
		fx.transform.position = _position;
		PlayHitFX(fx.particleSystem, _weapon);
	}

	/// <summary>
	/// NONE and any unlisted type fall through to normalHit.
	/// </summary>
	GameObject FindFXForAscension (Ascension.ASCENSION_TYPE ascensionType, HitData hitData)
	{
		switch (ascensionType)
		{
			case Ascension.ASCENSION_TYPE.CRYSTAL:
				return hitData.crystalHit;
			case Ascension.ASCENSION_TYPE.LIGHT:
				return hitData.lightHit;
			case Ascension.ASCENSION_TYPE.DARKNESS:
				return hitData.darknessHit;
			default:
				return hitData.normalHit;
		}
	}

	protected void PlayHitFX (ParticleSystem _fx, BaseWeapon _weapon)
	{
		//Increase the size of the FX per level of the weapon
		_fx.startSize = 5 + _weapon.level;
		_fx.Play();
	}

	public virtual void Hit (int _damages, BaseWeapon _weapon, AttackType _hurtReaction, Vector3 _impactPosition, bool _byPassInvincibility = false)
	{
		if (armor.isEbonite) //if the armor is ebonite; the damages are lowered by 25% (75% left)
			_damages += Mathf.RoundToInt(_damages * 0.75f) - _damages;
		else if(_weapon != null)
		{
			var ascensionChange = 0;
			if (_weapon.Ascension && _weapon.Ascension.ascensionType != Ascension.ASCENSION_TYPE.NONE)
			{

				Ascension ascension = null;
				// Takes the first armor ascension whose type matches the weapon's.
				foreach (var armorAscension in armor.Ascensions)
				{
					if (armorAscension.ascensionType == _weapon.Ascension.ascensionType)
					{
						ascension = armorAscension;
						break;
					}
				}
				if(ascension != null)
				{
					// For example, 20 damage with weapon modifier 1.5 and armor modifier 2 gives
					// RoundToInt(60) - 20 = 40 extra; the critical effect plays only when the
					// armor modifier exceeds 1.
					ascensionChange = Mathf.RoundToInt(_damages * _weapon.Ascension.modifier * ascension.modifier) - _damages;
					if (ascension.modifier > 1)
					{
						PlayCriticalHitFX(_weapon, _impactPosition);
					}
				}
				else
					ascensionChange = Mathf.RoundToInt(_damages * _weapon.Ascension.modifier) - _damages;
			}
			// The level bonus is computed from the incoming damage, not from the
			// ascension-adjusted value, and both changes are then added together.
			var levelChange = Mathf.RoundToInt(_weapon.level * BaseWeapon.EXTRA_DAMMAGE_PER_WEAPON_LEVEL * _damages);
			_damages += ascensionChange + levelChange;
		}
		// Die runs on every hit that leaves health at or below zero, including hits after death.
		currentHealth -= _damages;
		if (currentHealth <= 0)
		{
			Die();
		}
	}

	public virtual void Hit(int _damages, AttackType _hurtReaction, Vector3 _impactPosition, bool _byPassInvincibility = false)
	{
		// Passing a null weapon means only the ebonite reduction can change the damage.
		Hit(_damages, null, _hurtReaction, _impactPosition, _byPassInvincibility);
	}

	public virtual void Kill()
	{
		currentHealth = 0;
		// Passes true for Die's fallDeath flag.
		Die(true);
	}

	public virtual void Heal (int _value)
	{
		currentHealth += _value;
		if( currentHealth > maxHealth ){ 
			currentHealth = maxHealth;
			}
	}

	/// <summary>
	/// Returns the damage delta, 0 for a NONE weapon; for example 10 damage with weapon 1.2 and
	/// matching armor 0.5 gives RoundToInt(6) - 10 = -4.
	/// </summary>
	int GetDammageChange (int damages,Ascension weaponAscension ,Ascension armorAscenson)
	{
		if(weaponAscension.ascensionType == Ascension.ASCENSION_TYPE.NONE)
			return 0;
		if(weaponAscension.ascensionType == armorAscenson.ascensionType)
			return Mathf.RoundToInt((float)damages * weaponAscension.modifier * armorAscenson.modifier) - damages;
		else
			return Mathf.RoundToInt((float)damages * weaponAscension.modifier) - damages;
	}

	protected virtual void Die(bool fallDeath = false)
	{
		isDead = true;
	}

	protected virtual void Resurrect()
	{
		// Restores full health and clears the death flag.
		currentHealth = maxHealth;
		isDead = false;
	}
}
