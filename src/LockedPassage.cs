/*
 * Asks a player holding at least one secret key to confirm entry, pausing the game while the popup
 * is up; accepting resumes play and loads the bonus level one second later, while a player without
 * a key gets a three-second message.
 */
using UnityEngine;

public class LockedPassage : MonoBehaviour
{
	public GameObject destination;
	public string entryPoint;
	/// <summary>
	/// Set once the player accepts, so later entries neither prompt again nor show the key message.
	/// </summary>
	private bool isActive = false;
	private const string LOCALIZATION_SECTION = "RiftLevel";
	// Use this for initialization
	void Start()
	{
		destination.renderer.enabled = false;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			
			if(isActive == false && Singletons.inventory.SecretKey.Count > 0)
			{
				// The popup receives the callback names "OnYes" and "OnNo" as strings along with
				// this object, so those methods must keep those names.
				Singletons.menu.ShowYesNoPopup(Localization.Localize(LOCALIZATION_SECTION, "RiftKeyAreYouSureTitle"), 
					Localization.Localize(LOCALIZATION_SECTION, "RiftKeyAreYouSure"), "OnYes", "OnNo", this);
				Singletons.gameManager.Pause();
			}
			else if(isActive == false)
			{
				Singletons.messageManager.ShowMessage(false, LOCALIZATION_SECTION, "RiftKeyNeeded", string.Empty, false, 3f, true);
			}
		}
	}
	
	
	private void Teleport()
	{
		Singletons.levelManager.SpawnPoint = entryPoint;
		Singletons.levelManager.LoadLevelString("Level_Bonus");
	}
	
	[NotRenamed]
	public void OnYes()
	{
		Debug.Log("Yes!");
		Singletons.gameManager.Resume();
		isActive = true;
		AudioController.Play("ShrineLightningup");
		Invoke("Teleport", 1);
	}
	
	[NotRenamed]
	public void OnNo()
	{
		Debug.Log("No!");
		Singletons.gameManager.Resume();
	}
}
