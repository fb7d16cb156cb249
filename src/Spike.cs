/*
 * A trap that plays a looping sound at its position and damages the player on contact.
 */
using UnityEngine;

public class Spike : MonoBehaviour {
	
	private BaseWeapon weapon;
	public int damage = 40;
	
	// Use this for initialization
	void Start () {
		AudioController.Play("SpikeBarLoop", transform);
		// The BaseWeapon on this object is passed to Hit as the source of the damage.
		weapon = gameObject.GetComponent<BaseWeapon>();
	}
	
	void OnTriggerEnter(Collider other)
	{
	 	if(other.tag == "Player")
		{
			// Damage goes to Singletons.player, not to the object that touched it. The hit point
			// is one unit in front of the spike, along its forward axis.
			Singletons.player.Hit(damage, weapon, CharacterBase.AttackType.TRAP_SMALL, transform.position + transform.forward, false);
		}
	}
}
