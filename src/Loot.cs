/*
 * Serializable description of one loot type for a level: its prefab, its rarity, its spawn chance
 * per container category, and the limits that LootManager.CheckLastChance uses.
 */
using UnityEngine;

[System.Serializable]
public class Loot {

	/// <summary>
	/// Values double as indexes into LootLevelData.lootTable.
	/// </summary>
	public enum Category
	{
		HEALTH_SMALL = 0,
		HEALTH_BIG = 1,
		STORM_TOKEN = 2,
		MONEY_SMALL = 3,
		MONEY_MEDIUM = 4,
		MONEY_BIG = 5,
		HEALTH_UPGRADE = 6,
		SPINNER = 7,
		STORM_UPGRADE = 8,
		WEAPON = 9,
		CHARACTER = 10,
		ALTERNATE_ARMOR = 11
	}
	

	public GameObject	prefabGO;
		
	public bool			lastChanceLoot = false;

	public GPICollectible.Rarity rarityGroup = GPICollectible.Rarity.COMMON;

	/// <summary>
	/// Indexed by the LootContainer.Category value of the container asking for loot.
	/// </summary>
	public LootData[]	lootDataArray = new LootData[0];
	
	public bool			isLimited = false;
	public int			quantity = 0;
	public int			percentLevelSpawn = 0;
	public bool			hasBeenSpawn = false;


}
