/*
 * A collectible that grants one ascension upgrade. Start first removes it if its componentID is
 * already unlocked, then shows only the visual matching ascensionType and picks the picture for
 * the tutorial message. PickUp records the collection with the shrine manager, unlocks the upgrade
 * and shows that message.
 */
using UnityEngine;

public class AscensionPickup : GPICollectible
{
	public Ascension.ASCENSION_TYPE ascensionType;
	public GameObject crystal;
	public GameObject darkness;
	public GameObject lightning;
	private string pictureMessage;
	public int componentID;
	
	private void Start ()
	{
		// Destroy takes effect at frame end, so the switch below still runs even when OnCheck
		// removes the pickup.
		OnCheck ();
		switch (ascensionType) {
		case Ascension.ASCENSION_TYPE.CRYSTAL:
			darkness.SetActive (false);
			lightning.SetActive (false);
			pictureMessage = MessageManager.PictureName.crystal.ToString();
			break;
		case Ascension.ASCENSION_TYPE.DARKNESS:
			crystal.SetActive (false);
			lightning.SetActive (false);
			pictureMessage = MessageManager.PictureName.darkness.ToString();
			break;
		case Ascension.ASCENSION_TYPE.LIGHT:
			darkness.SetActive (false);
			crystal.SetActive (false);
			pictureMessage = MessageManager.PictureName.lightning.ToString();
			break;
		// Unknown types hide all three visuals and leave pictureMessage null.
		default:
			crystal.SetActive (false);
			darkness.SetActive (false);
			lightning.SetActive (false);
			break;
		}
	}

	public void OnCheck ()
	{
		// Registered users are checked against their saved unlocks, and everyone else against the
		// level's temporary unlocks.
		if (Singletons.gameManager.isRegister) {			
			if (Singletons.userManager.CheckUnlocked (componentID))
				Destroy (gameObject);
		} else {
			
			if (Singletons.levelManager.CheckTempUnlockComponent (componentID))
				Destroy (gameObject);			
		}
	}
	
	protected override void PickUp ()
	{
		base.PickUp ();
		Singletons.shrineManager.CollectAscension (componentID);
		Singletons.inventory.UnlockAscensionUpgrade (ascensionType);		
		Singletons.messageManager.ShowMessage (false,"Tutorial","AscensionUpgrade",pictureMessage,true,3);		
	}
}
