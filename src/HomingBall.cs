using UnityEngine;

/// <summary>
/// Projectile that flies forward while turning toward a point 2 units along its own up from the
/// player.
/// </summary>
public class HomingBall : MonoBehaviour
{	
	private Transform target;			//To know who is the target
	public float movingSpeed = 10.0f;	//speed of the prefab
	public float turningSpeed = 2.0f;	//speed of the turning
	private Vector3 tempVector;			//usefull vector3
	private int damage;					//Damage done by the prefab
	private BaseWeapon weapon;			//caster
	private bool hasCollide=false;		//have struck something

	void Start()
	{
		target=Singletons.player.transform;
		// Stays inert until SetDamage, so the missile held in the hand neither moves nor collides.
		this.enabled=false;
		collider.enabled=false;
	}
	void Update()
	{
		//action made each frame
		transform.position += transform.forward * Time.deltaTime * movingSpeed;
		//turn toward the target
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position + (transform.up *2)- transform.position, Vector3.up), turningSpeed * Time.deltaTime);
	}

	//If the object collide with something
	void OnCollisionEnter(Collision other)
	{
		//If it struck the environment (layer 10) or the terrain (layer 8)
		if(other.collider.gameObject.layer==10 || other.collider.gameObject.layer==8)
			hasCollide=true;
		//else we check if there no other colliders in area of detonation (possible hit multiple target)
		else if(Physics.OverlapSphere(transform.position, 1f, GameLayer.layers.PLAYER).Length>0)
		{
			hasCollide=true;
			Singletons.player.Hit(damage,weapon,weapon.attackDatas[0].attackType, transform.position);
		}

		if(hasCollide)
		{
			Destroy(this.gameObject);
		}
	}
	
	public void SetDamage(int _explodeDamage, BaseWeapon _weapon)
	{
		AudioObject audio = AudioController.Play("MysticFiringProjectileLoop");
		if(audio!=null)
		{
			audio.transform.parent = transform;
			audio.transform.localPosition = Vector3.zero;
		}
		TimedObjectDestructor timeout = gameObject.AddComponent<TimedObjectDestructor>();
		// Destroys itself after 5 s if it hit nothing.
		timeout.timeOut = 5.0f;
		damage=_explodeDamage;		
		weapon=_weapon;
		this.enabled=true;
		collider.enabled=true;
	}
}
