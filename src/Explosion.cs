/*
 * A trigger volume that deals damage as a charged attack to one side only: enemies when isEnemy is
 * false, the player when it is true. SetDamage supplies the damage, weapon and side; before it is
 * called, damage is 0 and only enemies are hit.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
	private int			damageToInflict;
	private bool		isEnemy;
	private BaseWeapon 	weapon;
	
	void OnTriggerEnter (Collider coll)
	{
		if(!isEnemy && coll.transform.tag == "Enemy")
		{
			Enemy enemy = coll.transform.GetComponent<Enemy> ();
			enemy.Hit (damageToInflict, weapon, CharacterBase.AttackType.CHARGED_ATTACK, transform.position);
		}
		else if(isEnemy && coll.transform.tag == "Player")
		{
			Singletons.player.Hit (damageToInflict, weapon, CharacterBase.AttackType.CHARGED_ATTACK, transform.position);
		}
	}
	
	public void SetDamage (int _explodeDamage, BaseWeapon _weapon, bool _isEnemy)
	{
		damageToInflict = _explodeDamage;
		isEnemy = _isEnemy;
		weapon = _weapon;
	}
}
