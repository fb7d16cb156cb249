/*
 * Turns gravity off for the rigidbodies of Player- or Enemy-tagged colliders while they are inside
 * this trigger, and back on when they leave.
 */
using UnityEngine;

public class NoGravityTrigger : MonoBehaviour {

	private void OnTriggerEnter ( Collider other )
	{
		if ( other.tag == "Player" || other.tag == "Enemy" )
		{
			other.rigidbody.useGravity = false;
		}
	}
	
	private void OnTriggerExit ( Collider other )
	{
		if ( other.tag == "Player" || other.tag == "Enemy" )
		{
			other.rigidbody.useGravity = true;
		}
	}

}
