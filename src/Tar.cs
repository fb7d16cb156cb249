/*
 * When the player enters it, it tells the Player component on the colliding object about the tar,
 * passing the enterTar and corrupted flags.
 */
using UnityEngine;

public class Tar : MonoBehaviour {
	void OnTriggerEnter(Collider other)
	{
	 	if(other.tag == "Player")
		{
			other.GetComponent<Player>().TarAffected(enterTar, corrupted);
		}
	}
	
	/// <summary>
	/// The two settings passed to TarAffected, used on entry.
	/// </summary>
	public bool corrupted = false;
	public bool enterTar = true;
}
