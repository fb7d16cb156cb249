/*
 * A storm token upgrade that removes itself at Start if componentID was already collected, checked
 * against saved unlocks for registered users or the level's temporary unlocks otherwise. Picking
 * it up applies the upgrade, shows a tutorial message without a picture and records it with the
 * shrine manager.
 */
using UnityEngine;

public class StormUpgradePickup : GPICollectible 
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
		Singletons.inventory.UpgradeStormToken ();
		Singletons.messageManager.ShowMessage (false,"Tutorial","StormTokenUpgrade",string.Empty, true);
		Singletons.shrineManager.CollectStormUpgrade(componentID);
	}
}
