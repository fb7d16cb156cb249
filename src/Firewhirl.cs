/*
 * Moves one fire of the Firewhirl storm attack in a straight line and damages what it touches
 * along the way. Nothing happens until Init, which records the start point, turns on movement and
 * adds a gravity-free Rigidbody and a trigger sphere of hitRadius. Update then pushes the fire
 * forward until it is radius away from the start. isEnemy decides whether it hurts enemies and
 * bosses or the player.
 */
using UnityEngine;

///<summary>
/// One fire of the Firewhirl storm attack: spreads out along its forward up to the radius and burns what it touches
/// </summary>
public class Firewhirl : MonoBehaviour
{
	public float hitRadius = 1f;

	private float radius;
	private float movementSpeed;
	private int damage;
	private bool isEnemy;
	private Vector3 startPosition;
	private bool isMoving;

	public void Init(float _radius, float _movementSpeed, int _damage, bool _isEnemy)
	{
		radius = _radius;
		movementSpeed = _movementSpeed;
		damage = _damage;
		isEnemy = _isEnemy;
		startPosition = transform.position;
		isMoving = true;

		// Unity sends trigger messages only when a Rigidbody is involved, and gravity is switched
		// off so the fire stays level.
		var rb = gameObject.AddComponent<Rigidbody>();
		rb.useGravity = false;

		SphereCollider colliderSphere = gameObject.AddComponent<SphereCollider>();
		colliderSphere.radius = hitRadius;
		colliderSphere.isTrigger = true;
	}

	void Update()
	{
		if (!isMoving)
			return;

		transform.position += transform.forward * movementSpeed * Time.deltaTime;
		if (Vector3.Distance(startPosition, transform.position) >= radius)
		{
			// Snaps back onto the radius when a frame overshoots it, e.g. radius 5 at speed 10 and
			// 30 fps stops exactly 5 away after 15 frames.
			transform.position = startPosition + transform.forward * radius;
			isMoving = false;
		}
	}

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
			// Destructibles are hit whatever isEnemy is.
			other.GetComponent<GPIBase>().Hit(CharacterBase.AttackType.STORM_ATTACK, Singletons.player.weapon);
		}
		else if (isEnemy && other.tag == "Player")
		{
			other.GetComponent<Player>().Hit(damage, Singletons.player.weapon, CharacterBase.AttackType.STORM_ATTACK, transform.position, false);
		}
	}
}
