/*
 * When the player enters, shows the start menu and reloads the current scene.
 */
using UnityEngine;

public class EndZone : MonoBehaviour {

	void OnTriggerEnter (Collider other) 
	{
		if(other.tag == "Player")
		{
			Singletons.menu.ShowStartMenu(true);
			Singletons.levelManager.ReloadLevel();
		}
	}
}
