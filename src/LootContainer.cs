/*
 * Base for hittable objects that hold loot. On Start it rolls how many common, rare and very rare
 * items it holds and asks the LootManager for prefabs, which also registers it for later
 * last-chance additions. AddLoot and ReduceSpaceAvailable let the manager append items and count
 * down free slots per rarity. When used, it spawns every listed item, skipping storm tokens until
 * the spinner mechanic is unlocked, then destroys itself.
 */
using UnityEngine;

public class LootContainer : GPIBase
{
	
	public enum Category
	{
		DESTRUCTIBLE,
		CHEST_SMALL,
		CHEST_BIG,
		ENEMY_EASY,
		ENEMY_MEDIUM,
		ENEMY_HARD,
		BOSS
	}
	
	public Category category = Category.DESTRUCTIBLE;
	public int commonLootMin;
	public int commonLootMax;
	public int rareLootMin;
	public int rareLootMax;
	public int veryRareLootMin;
	public int veryRareLootMax;
	public GameObject fxOpen;
	public string	audioName;
	
	/// <summary>
	/// Free slots per rarity, counted down by GetLoot and AddLoot.
	/// </summary>
	protected int commonLoot;
	protected int rareLoot;
	protected int veryRareLoot;
	protected bool isOpen = false;
	
	[HideInInspector]
	public GameObject[]	listLoot;
	
	
	protected virtual void Start()
	{
		// The max is made inclusive because the int overload of Random.Range excludes its upper
		// bound: min 1 and max 3 give 1, 2 or 3.
		commonLoot = Random.Range(commonLootMin, commonLootMax + 1);
		rareLoot = Random.Range(rareLootMin, rareLootMax + 1);
		veryRareLoot = Random.Range(veryRareLootMin, veryRareLootMax + 1);
		
		if(Singletons.lootManager != null)
		{
			listLoot = Singletons.lootManager.GetLoot(this, commonLoot, rareLoot, veryRareLoot);
		}
	}
	
	public bool AddLoot(GameObject _loot, GPICollectible.Rarity _rarity)
	{
		System.Collections.Generic.List<GameObject> tempList = new System.Collections.Generic.List<GameObject>(listLoot);
		tempList.Add(_loot);
		
		listLoot = tempList.ToArray();
		
		return ReduceSpaceAvailable(_rarity);
	}
	
	/// <summary>
	/// Returns true only when the decrement lands exactly on zero, which the manager uses to drop
	/// this container from its list for that rarity.
	/// </summary>
	public bool ReduceSpaceAvailable(GPICollectible.Rarity _rarity)
	{
		bool reduceCount = false;
			
		if(_rarity == GPICollectible.Rarity.COMMON)
		{
			commonLoot--;
			if(commonLoot == 0)
			{
				reduceCount = true;
			}
		}
		else if(_rarity == GPICollectible.Rarity.RARE)
		{
			rareLoot--;
			if(rareLoot == 0)
			{
				reduceCount = true;
			}
		}
		else if(_rarity == GPICollectible.Rarity.VERY_RARE)
		{
			veryRareLoot--;
			if(veryRareLoot == 0)
			{
				reduceCount = true;
			}
		}
		
		return reduceCount;
	}
	
	protected override void Use (CharacterBase.AttackType _attackType, BaseWeapon _weapon)
	{
		if(isOpen == false)
		{
			AudioController.Play(audioName);
			isOpen = true;
			
			for(int i = 0; i < listLoot.Length; i++)
			{
				if(Singletons.inventory.spinnerMecanicUnlocked == false && listLoot[i].GetComponent<StormTokenPickup>() != null)
				{
					continue;
				}
				GameObject obj = Instantiate(listLoot[i]) as GameObject;
				LootDrop loot = obj.AddComponent<LootDrop>();
				loot.StartMoving(this.transform.position, this.transform.position + Vector3.up * 0.5f);
			}
			if(fxOpen != null)
			{
				Instantiate(fxOpen, new Vector3(this.transform.position.x, this.transform.position.y + 1.5f, this.transform.position.z), Quaternion.identity);
			}
			Destroy(this.gameObject);
		}
	}
}
