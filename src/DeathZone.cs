/*
 * Makes a Player that enters fall and kills any Enemy that enters.
 */
using UnityEngine;

public class DeathZone : MonoBehaviour 
{
	void OnTriggerEnter (Collider other)
	{
		if(other.tag == "Player")
		{
			Singletons.player.Fall();
		}
		else if(other.tag == "Enemy")
		{
			other.GetComponent<Enemy>().Kill();
		}
	}
}
