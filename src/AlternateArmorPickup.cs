/*
 * Unlocks the Ebonite flag on the currently equipped armor, reports the current warrior's
 * component to the shrine manager and floats a localized message. base.PickUp is not called, so
 * audioName is not played here.
 */
using UnityEngine;

public class AlternateArmorPickup : GPICollectible {

	public Color floatingTextColor;
	private string floatingTextMessage;
	
	protected override void PickUp ()
	{
		ItemInfoArmor	currentArmor = Singletons.inventory.GetCurrentArmor() as ItemInfoArmor;
		currentArmor.isEboniteUnlocked = true;
		Singletons.shrineManager.CollectArmor(Singletons.inventory.GetCurrentBeyWarrior().componentId);
		
		floatingTextMessage = Localization.Localize("Pickup", "eboniteArmor", false);
		Singletons.lootManager.CreateFloatingText(floatingTextColor, floatingTextMessage, this.transform.position);
	}
}
