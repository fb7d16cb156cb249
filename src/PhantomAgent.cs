using UnityEngine;

public class PhantomAgent : MonoBehaviour
{
	/// <summary>
	/// Counts overlapping colliders; teleport is allowed only when none remain.
	/// </summary>
	private int numberCollider;			//to register the number of collision with the phantom
	public bool canTeleport=true;		//is the mystic area of the phantom teleport valid
	
	private void OnTriggerEnter(Collider other)
	{
		//We add a new colider when entering
		numberCollider++;
		canTeleport=false;
	}
	
	private void OnTriggerExit(Collider other)
	{
		//we supress a caller when leaving and we make sure we are not out of bond
		numberCollider--;
		if(numberCollider<=0)
		{
			canTeleport=true;
			// Clamped so extra exits cannot push the count below zero.
			numberCollider=0;
		}
	}

	public void KillPhantomAgent()
	{
		//Cancelling Navigation and away
		GetComponent<PathAgentComponent>().CancelActiveRequest();
		Destroy(gameObject);
	}
}
