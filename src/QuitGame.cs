/*
 * Tears down the persistent game objects and singletons, then returns to the loader scene.
 * GameManager.QuitGame triggers this by instantiating the prefab that carries this component.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    void Start()
    {
    	Destroy(GameObject.Find("ItemManager"));
    	Destroy(GameObject.Find("Main Camera"));
    	Destroy(GameObject.Find("RedeemCodeManager"));
    	Destroy(GameObject.Find("RegistrationManager"));
    	// Singletons is cleared after the managers above are destroyed and before Root is.
    	Singletons.OnDestroy();
    	Destroy(GameObject.Find("Root"));
    	Destroy(GameObject.Find("SoundController"));
    	Destroy(GameObject.Find("UserManager"));
    	Destroy(GameObject.Find("WebService"));
    	
    	// The time scale is reset in case the game was paused, since Time.timeScale keeps its
    	// value across scene loads.
    	Time.timeScale = 1;
    	Application.LoadLevel("SceneLoader");
		Resources.UnloadUnusedAssets();
		Destroy(gameObject);
    }
}
