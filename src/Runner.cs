using UnityEngine;

public class Runner : Enemy
{
	Interaction_Chase chase; //a link to the chase script/.
	
	//Start
	protected override void Start()
	{
		//get the script for chasing
		chase = GetComponent<Interaction_Chase>();
		base.Start();
	}
	
	protected override void Die(bool fallDeath = false)
	{
		//if not dead cancel all
		chase.enabled=false;
		// Loot always drops as a normal death and the object is destroyed at once, with no delay.
		base.Die(false);
		//destroy the game object
		Destroy(gameObject);
	}
}
