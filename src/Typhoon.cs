/*
 * Travels straight along its forward axis at movementSpeed, hits targets as they enter its trigger
 * sphere, and destroys itself once the base timer reaches durationTime.
 */
#region

using UnityEngine;

#endregion

public class Typhoon : StormAttack
{
	private SphereCollider colliderSphere;
	public float radius = 1;
	public float cycloneKnockBackStrength = 10;
	public float movementSpeed = 1;


	public override void StartSpecialAttack(Player _owner, bool _isEnemy = false)
	{
		base.StartSpecialAttack(_owner, _isEnemy);

		var rb = gameObject.AddComponent<Rigidbody>();
		rb.useGravity = false;

		colliderSphere = gameObject.AddComponent<SphereCollider>();
		// Unlike Hurricane, this storm takes its trigger size from the radius field.
		colliderSphere.radius = radius;
		colliderSphere.isTrigger = true;
	}


	public override void EndSpecialAttack()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Moves first, then lets the base timer count, so the frame that ends the storm still advances
	/// it.
	/// </summary>
	protected override void Update()
	{
		transform.position += transform.forward * movementSpeed * Time.deltaTime;

		base.Update();
	}

	/// <summary>
	/// Hits only on entry, with STORM_ATTACK as the type; destructibles are hit whichever side cast
	/// the storm.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (!isEnemy && other.tag == "Enemy")
		{
			other.GetComponent<Enemy>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK, transform.position, false);
		}
		else if (!isEnemy && other.tag == "Boss")
		{
			other.GetComponent<BeywarriorBoss>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK, transform.position, false);
		}
		else if (other.tag == "Destructible")
		{
			other.GetComponent<GPIBase>().Hit(CharacterBase.AttackType.STORM_ATTACK, Singletons.player.weapon);
		}
		else if (isEnemy && other.tag == "Player")
		{
			other.GetComponent<Player>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK, transform.position, false);
		}
	}
}
