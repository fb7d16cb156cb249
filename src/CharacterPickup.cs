/*
 * On pickup, spends a secret key, if one is held, to unlock a locked warrior or, when none is
 * left, to award prize gold. It then shows floating text and reloads the level of the last
 * checkpoint.
 */
using UnityEngine;

public class CharacterPickup : GPICollectible {
	public int prize = 8000;
	public Color floatingTextColor;
	private string floatingTextMessage = string.Empty;
	
	protected override void PickUp ()
	{
		if (Singletons.inventory.SecretKey.Count > 0) {			
			int tempBeyWarriorIndex = Singletons.inventory.GetLockedWarrior ();
			AnalyticManager.Interaction (AnalyticManager.linkidRiftKeyUsed, AnalyticManager.sectionGame, string.Empty);
			// -1 means no warrior is left locked, so the key turns into gold instead; for example,
			// prize 8000 adds 8000 and shows "8000G".
			if (tempBeyWarriorIndex == -1) {
				string rewardDescription = prize.ToString ();
				Singletons.userManager.SaveBonusGold (Singletons.inventory.RemoveSecretKey (), rewardDescription);
				Singletons.inventory.AddMoney (prize);
				floatingTextMessage = prize + "G";
				
			} else {
				
				Singletons.userManager.SaveBonusWarrior (Singletons.inventory.RemoveSecretKey (), (Singletons.inventory.listBeywarriorInfo [tempBeyWarriorIndex].componentId).ToString ());
				Singletons.inventory.UnlockBeywarrior (tempBeyWarriorIndex, false);
				
				floatingTextMessage = Localization.Localize("Pickup", "beywarrior", false);;
			}
		}
		// This runs even with no key, when floatingTextMessage is still empty.
		Singletons.lootManager.CreateFloatingText(floatingTextColor, floatingTextMessage, this.transform.position);
		// The level number is the part before the first '-'; for example, "3-2" loads level 3, and
		// an empty checkpoint falls back to level 1.
		string lastLevel = Singletons.userManager.saveGame.lastCheckPoint.Split ('-') [0];
		if(lastLevel == string.Empty)
		{
			lastLevel = "1";
		}
		Singletons.levelManager.LoadLevelTimerWithNumber (int.Parse(lastLevel),1);
	}
}
