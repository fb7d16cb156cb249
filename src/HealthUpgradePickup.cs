/*
 * A health upgrade that removes itself at Start if its componentID was already collected.
 * Registered users are checked against their saved unlocks and others against the level's
 * temporary unlocks. Picking it up applies the inventory upgrade, shows a tutorial message and
 * records the collection with the shrine manager.
 */
using UnityEngine;

public class HealthUpgradePickup : GPICollectible 
{
	public int componentID;
	
	void Start () 
	{
		OnCheck ();
	}

	public void OnCheck () 
	{
		if(Singletons.gameManager.isRegister)
		{
			if(Singletons.userManager.CheckUnlocked(componentID))
				Destroy(gameObject);
		}
		else
		{
			if(Singletons.levelManager.CheckTempUnlockComponent(componentID))
				Destroy(gameObject);
		}
	}
	
	protected override void PickUp ()
	{		
		base.PickUp ();
		Singletons.inventory.UpgradeHealth ();
		Singletons.messageManager.ShowMessage (false,"Tutorial","HealthUpgrade",MessageManager.PictureName.health.ToString(), true);
		Singletons.shrineManager.CollectHealthUpgrade(componentID);
	}
}
