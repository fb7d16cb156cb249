/*
 * Heals the player by healingValue, plays the pickup sound and floats a localized message.
 */
using UnityEngine;

public class HealthPickup : GPICollectible 
{
	public int healingValue = 10;
	public Color floatingTextColor;
	public string floatingTextMessage;
	
	protected override void PickUp ()
	{
		base.PickUp ();
		Singletons.player.Heal(healingValue);
		// floatingTextMessage holds a localization key and is replaced by its localized text.
		floatingTextMessage = Localization.Localize("Pickup", floatingTextMessage, false);
		Singletons.lootManager.CreateFloatingText(floatingTextColor, floatingTextMessage, this.transform.position);
	}
}
