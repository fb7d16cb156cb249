/*
 * A trigger volume that deals a set damage as a charged attack to any Enemy or the Player it
 * touches, crediting the BaseWeapon on the same object.
 */
using UnityEngine;

public class BombExplosion : MonoBehaviour 
{
	private int damageToInflict;
	private BaseWeapon weapon;

	private void Start ()
	{
		weapon = gameObject.GetComponent<BaseWeapon>();
	}
	
	void OnTriggerEnter (Collider coll)
	{
		if(coll.transform.tag == "Enemy")
		{
			Enemy enemy = coll.transform.GetComponent<Enemy> ();
			enemy.Hit (damageToInflict, weapon, CharacterBase.AttackType.CHARGED_ATTACK, transform.position);
		}
		else if(coll.transform.tag == "Player")
		{
			Singletons.player.Hit (damageToInflict, weapon, CharacterBase.AttackType.CHARGED_ATTACK, transform.position);
		}
	}
	
	public void SetDamage (int _explodeDamage)
	{
		// Until this is called, damageToInflict stays 0, so earlier hits deal no damage.
		damageToInflict = _explodeDamage;
	}
}
