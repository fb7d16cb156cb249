/*
 * Restores a storm token to the player on pickup, plays the pickup sound and floats a localized
 * message.
 */
using UnityEngine;

public class StormTokenPickup : GPICollectible 
{
	public Color floatingTextColor;
	private string floatingTextMessage;

	protected override void PickUp ()
	{
		base.PickUp();
		Singletons.player.RestoreStormToken();
		
		floatingTextMessage = Localization.Localize("Pickup", "stormToken", false);
		Singletons.lootManager.CreateFloatingText(floatingTextColor, floatingTextMessage, this.transform.position);
	}
}
