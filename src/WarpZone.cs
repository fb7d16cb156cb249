/*
 * Sends the player to another scene when it enters this trigger, setting the entry point first. An
 * optional blocking collider is enabled only for unregistered users. The Yes/No callbacks handle a
 * registration prompt. Yes subscribes to both the login and the close events, and each handler
 * removes both subscriptions before acting, so only the first of them runs. A successful login
 * marks the user registered and performs the warp.
 */
using UnityEngine;

public class WarpZone : MonoBehaviour {

	public LevelManager.Scene sceneLoad;
	public string entryPoint;
	public Collider blockingPath;
	
	void Start () {
		if(blockingPath != null){
			
			// Blocks the path only for unregistered users.
			if( Singletons.gameManager.isRegister ){
				blockingPath.enabled = false;
			} else{
				blockingPath.enabled = true;
			}
		}
	}
	
	void OnTriggerEnter (Collider other) {
		
		// Reacts only to colliders tagged "Player".
		if( other.tag == "Player" ){
			
			// SpawnPoint has to be set before LoadLevel so the new scene knows where to place the
			// player.
			Singletons.levelManager.SpawnPoint = entryPoint;
			Singletons.levelManager.LoadLevel(sceneLoad);
			
		}
		
	}
	
	
	
/********* Prompt YES/NO *********/
	
	public void OnYesCallBack () {
		
		Singletons.menu.ShowRegister();
		
		RegisterMobileDisplay.OnLoginHandler += OnLoginSuccess;
		BUFContainer.OnClosingHandler += OnClose;
		
	}
	
	public void OnNoCallBack () {
		
		Singletons.gameManager.Resume();
		
	}
	
	public void OnClose ( BUFContainer _asset ) {
		
		RegisterMobileDisplay.OnLoginHandler -= OnLoginSuccess;
		BUFContainer.OnClosingHandler -= OnClose;
		
		Singletons.gameManager.Resume();
		
	}
	
	public void OnLoginSuccess () {	
		
		RegisterMobileDisplay.OnLoginHandler -= OnLoginSuccess;
		BUFContainer.OnClosingHandler -= OnClose;
		
		Singletons.shrineManager.SendShrineUpdate( 1 );
		
		Singletons.gameManager.isRegister = true;
		
		Singletons.gameManager.Resume();
		
		// The same warp as OnTriggerEnter, done once login succeeds.
		Singletons.levelManager.SpawnPoint = entryPoint;
		Singletons.levelManager.LoadLevel(sceneLoad);
		
	}
	
}
