/*
 * Opens a chest once when hit, plays its open animation, and half a second later throws each
 * rolled loot prefab onto one of the configured drop points, leaving out items the player cannot
 * use or already owns. An optional ScriptTrigger on the same object is started at opening.
 */
using UnityEngine;

public class Chest : LootContainer
{	
	public GameObject[]	dropPoint;
	private ScriptTrigger scriptTrigger;
	
	protected override void Start()
	{
		base.Start ();
		
		scriptTrigger = GetComponent<ScriptTrigger>();
		commonLoot = Random.Range(commonLootMin, commonLootMax + 1);
		rareLoot = Random.Range(rareLootMin, rareLootMax + 1);
		veryRareLoot = Random.Range(veryRareLootMin, veryRareLootMax + 1);
		
		if(Singletons.lootManager != null)
		{
			listLoot = Singletons.lootManager.GetLoot(this, commonLoot, rareLoot, veryRareLoot);
		}
		
	}
	
	protected override void Use(CharacterBase.AttackType _attackType, BaseWeapon _weapon)
	{
		if(isOpen == false)
		{
			isOpen = true;
			AudioController.Play(audioName);
			animation.Play("Open");
			// The delay lets the "Open" animation start before loot appears, and isOpen, set
			// above, blocks further hits in the meantime.
			Invoke("CreateDrop", 0.5f);
			if(scriptTrigger)
			{
				scriptTrigger.StartScript();
			}
		}
	}
	
	private void CreateDrop()
	{
		for(int i = 0; i < listLoot.Length; i++)
		{
			if(Singletons.inventory.spinnerMecanicUnlocked == false && listLoot[i].GetComponent<StormTokenPickup>() != null)
			{
				Debug.Log("Doesn't spawn it");
				continue;
			}
			// Alternate armor is skipped only when both the inventory flag and the current armor's
			// own flag are set.
			if(listLoot[i].GetComponent<AlternateArmorPickup>() != null && Singletons.inventory.eboniteArmorUnlocked && 
				(Singletons.inventory.GetCurrentArmor() as ItemInfoArmor).isEboniteUnlocked)
			{
				Debug.Log("Doesn't spawn it");
				continue;
			}
			if(listLoot[i].GetComponent<WeaponPickup>() != null)
			{
				// Check if player already get this weapon
				if(Singletons.userManager.CheckSpecificUnlocked("Weapon", Singletons.levelManager.GetCurrentLevelNumber()))
				{
					Debug.Log("Doesn't spawn it");
					continue;
				}
			}
			GameObject obj = Instantiate(listLoot[i]) as GameObject;
			LootDrop loot = obj.AddComponent<LootDrop>();
			// Drop points are reused round-robin by loot index, skipped items included: with 5
			// items and 2 points the targets are 0, 1, 0, 1, 0. An empty dropPoint array makes the
			// modulo throw.
			loot.StartMoving(transform.position, dropPoint[i % dropPoint.Length].transform.position);
		}
		// Removing the collider rather than the object keeps the opened chest in the scene while
		// stopping further hits.
		Destroy(collider);
	}
}
