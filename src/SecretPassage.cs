/*
 * Teleports the player to the hidden destination marker on entry, switching to the secret-area
 * music when this passage is an entry and back to the level music otherwise.
 */
using UnityEngine;

public class SecretPassage : MonoBehaviour
{
	public GameObject destination;
	public bool isEntry;
	// Use this for initialization
	void Start()
	{
		destination.renderer.enabled = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{	
			Singletons.player.transform.position = destination.transform.position;
			if(isEntry)
			{
				AudioController.PlayMusic("SecretArea");
			}
			else
			{
				Singletons.levelManager.LoadMusic();
			}
		}
	}
}
