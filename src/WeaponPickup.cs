/*
 * Unlocks the next locked weapon and records it with the shrine manager. When GetLockedWeapon
 * returns -1, the pickup just vanishes and plays no sound.
 */
using UnityEngine;

public class WeaponPickup : GPICollectible 
{
	protected override void PickUp ()
	{
		int weaponUnlockedIndex = Singletons.inventory.GetLockedWeapon ();
		
		if(weaponUnlockedIndex != -1) {
			Singletons.inventory.UnlockWeapon(weaponUnlockedIndex, false);			
			Singletons.shrineManager.CollectWeapon(Singletons.inventory.listWeaponInfo[weaponUnlockedIndex].componentId, true);
		}
	}	
}
