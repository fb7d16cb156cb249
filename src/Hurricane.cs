/*
 * Damages targets as they enter a trigger sphere around the storm and again as they leave it, and
 * destroys itself when the base timer reaches durationTime.
 */
#region

using UnityEngine;

#endregion

public class Hurricane : StormAttack
{
	private SphereCollider colliderSphere;
	public float radius = 1;
	public float hurricaneKnockInStrength = 10;

	public override void StartSpecialAttack(Player _owner, bool _isEnemy = false)
	{
		base.StartSpecialAttack(_owner, _isEnemy);

		// A Rigidbody is needed for trigger messages; gravity is off so the storm does not fall.
		// The sphere is given a radius of 2.5.
		var rb = gameObject.AddComponent<Rigidbody>();
		rb.useGravity = false;

		colliderSphere = gameObject.AddComponent<SphereCollider>();
		colliderSphere.radius = 2.5f;
		colliderSphere.isTrigger = true;
	}


	public override void EndSpecialAttack()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Storms cast by the player's side hit enemies and bosses, storms cast by the enemy side hit
	/// the player, and destructibles are hit either way. Damage is credited to the scene player's
	/// weapon in every case.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (!isEnemy && other.tag == "Enemy")
		{
			other.GetComponent<Enemy>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK_REVERSE, transform.position, false);
		}
		else if (!isEnemy && other.tag == "Boss")
		{
			other.GetComponent<BeywarriorBoss>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK_REVERSE, transform.position, false);
		}
		else if (other.tag == "Destructible")
		{
			other.GetComponent<GPIBase>().Hit(CharacterBase.AttackType.STORM_ATTACK_REVERSE, Singletons.player.weapon);
		}
		else if (isEnemy && other.tag == "Player")
		{
			other.GetComponent<Player>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK_REVERSE, transform.position, false);
		}
	}

	/// <summary>
	/// Leaving the sphere hits again, so a target that passes through takes damage twice;
	/// destructibles are not hit on exit.
	/// </summary>
	private void OnTriggerExit(Collider other)
	{
		if (!isEnemy && other.tag == "Enemy")
		{
			other.GetComponent<Enemy>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK_REVERSE, transform.position, false);
		}
		else if (!isEnemy && other.tag == "Boss")
		{
			other.GetComponent<BeywarriorBoss>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK_REVERSE, transform.position, false);
		}
		else if (isEnemy && other.tag == "Player")
		{
			other.GetComponent<Player>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK_REVERSE, transform.position, false);
		}
	}
}
