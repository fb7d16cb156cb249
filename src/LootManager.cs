/*
 * Builds loot lists for containers and enemies from the current level's LootLevelData. GetLoot and
 * GetLootEnemy gather the unlimited entries that have a positive spawn chance for the asking
 * category, split them by rarity, and pick one entry per requested slot by walking cumulative
 * percentages against a 0–99 roll. GetLoot also registers each container by rarity and counts down
 * its free slots, and CheckLastChance later places limited entries into those registered
 * containers, once per level. ChangeLevel selects the table and resets that state. The selection
 * scratch fields are shared across calls and are reset at the start of each call.
 */
using UnityEngine;

public class LootManager : MonoBehaviour {
	
	/// <summary>
	/// Instantiated by CreateFloatingText, which expects a PickUpTextLoot component on it.
	/// </summary>
	public GameObject	prefabTextLoot;
	
	// define each level loot group
	public LootLevelData[]	lootLevelData;

	/// <summary>
	/// Index into lootLevelData for the active level, set by ChangeLevel.
	/// </summary>
	private int currentIndexLootTable = 0;
	
	/// <summary>
	/// Scratch roll shared by both selection methods and CheckLastChance; during a walk it holds
	/// what is left of the roll after subtracting entry percentages.
	/// </summary>
	private int currentPercent = 0;
	/// <summary>
	/// Cursor into the current rarity list during selection, reset to 0 after every slot.
	/// </summary>
	private int indexArray = 0;
	
	/// <summary>
	/// One candidate loot entry: its spawn chance for the asking category and its position in the
	/// level's lootTable.
	/// </summary>
	private struct ArrayLootGeneration
	{
		public int	percent;
		public bool	isLevelLimited;
		public int	enumIndex;
	}

	// Define the percent and index (enum) for each rarity
	private System.Collections.Generic.List<ArrayLootGeneration> commonLootArray = new System.Collections.Generic.List<ArrayLootGeneration>();
	private System.Collections.Generic.List<ArrayLootGeneration> rareLootArray = new System.Collections.Generic.List<ArrayLootGeneration>();
	private System.Collections.Generic.List<ArrayLootGeneration> veryRareLootArray = new System.Collections.Generic.List<ArrayLootGeneration>();
	/// <summary>
	/// Reused for every candidate; as a struct it is copied into the list on Add, so later writes
	/// do not change entries already added.
	/// </summary>
	private ArrayLootGeneration tempArrayLoot = new ArrayLootGeneration();

	// Define where to put loot in case of last chance
	private System.Collections.Generic.List<LootContainer> commonContainerArray = new System.Collections.Generic.List<LootContainer>();
	/// <summary>
	/// Containers that requested at least one slot of each rarity since the last ChangeLevel;
	/// CheckLastChance adds limited loot to them and removes a container once its slots of that
	/// rarity reach zero.
	/// </summary>
	private System.Collections.Generic.List<LootContainer> rareContainerArray = new System.Collections.Generic.List<LootContainer>();
	private System.Collections.Generic.List<LootContainer> veryRareContainerArray = new System.Collections.Generic.List<LootContainer>();
	
	/// <summary>
	/// Cleared at the start of each selection call; ToArray gives each caller its own array.
	/// </summary>
	private System.Collections.Generic.List<GameObject> outputLoot = new System.Collections.Generic.List<GameObject>();
	
	/// <summary>
	/// Limits CheckLastChance to one run per level; ChangeLevel clears it.
	/// </summary>
	private bool		isCheckRare = false; 
	
	
	// Use this for initialization
	void Start()
	{
		// With no level data configured, ChangeLevel is not called and the index stays 0.
		if(lootLevelData.Length > 0)
		{
			ChangeLevel(0);
			
		}
	}
	
	/// <summary>
	/// Out-of-range levels are logged and ignored, leaving the previous table and registered
	/// containers untouched.
	/// </summary>
	public void ChangeLevel(int _level)
	{
		if(_level < 0 || _level >= lootLevelData.Length)
		{
			Debug.LogError("Level is out of range for the LootManager");
			return;
		}
		
		// Containers registered for the previous level must not receive last-chance loot from the
		// new one.
		commonContainerArray.Clear();
		rareContainerArray.Clear();
		veryRareContainerArray.Clear();
		
		currentIndexLootTable = _level;
		isCheckRare = false;
	}
	
	/// <summary>
	/// Gets the loot.
	/// </summary>
	/// <returns>An array of Prefab loot</returns>
	/// <param name="_container">Container that call the function.</param>
	/// <param name="_quantityCommon">Quantity of common item.</param>
	/// <param name="_quantityRare">Quantity of rare item.</param>
	public GameObject[] GetLoot(LootContainer _container, int _quantityCommon, int _quantityRare, int _quantityVeryRare)
	{
		// The container's category picks which column of each entry's lootDataArray is read. The
		// container's slot counts are reduced once per picked item, so afterwards they hold only
		// the slots for which no entry was picked.
		currentPercent = 0;
		commonLootArray.Clear();
		rareLootArray.Clear();
		veryRareLootArray.Clear();
		
		outputLoot.Clear();
		
		// Allows only one health or storm-token item per container; later picks of those become
		// small money.
		bool  healthOrTokenAdded = false;
		
		// Add the container to the right array to allow adding loot afterward
		if(_quantityCommon > 0)
			commonContainerArray.Add(_container);
		if(_quantityRare > 0)
			rareContainerArray.Add(_container);
		if(_quantityVeryRare > 0)
			veryRareContainerArray.Add(_container);
		
		// check for all possibility loot in this container
		for(int i = 0; i < System.Enum.GetValues(typeof(Loot.Category)).Length; i++)
		{
			// Only unlimited entries with a positive chance for this category are candidates,
			// because limited ones go through CheckLastChance. The loop reads lootTable[i] for
			// every Loot.Category value, so each level's table needs at least that many entries,
			// in enum order.
			if(lootLevelData[currentIndexLootTable].lootTable[i].isLimited == false && 
				lootLevelData[currentIndexLootTable].lootTable[i].lootDataArray[(int)_container.category].percentSpawn > 0)
			{
				if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.COMMON)
				{
					if(_quantityCommon > 0)
					{
						// Candidates are collected only for rarities that have slots requested.
						tempArrayLoot.percent = lootLevelData[currentIndexLootTable].lootTable[i].lootDataArray[(int)_container.category].percentSpawn;
						tempArrayLoot.isLevelLimited = lootLevelData[currentIndexLootTable].lootTable[i].isLimited;
						tempArrayLoot.enumIndex = i;
						
						commonLootArray.Add(tempArrayLoot);
					}
				}
				else if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.RARE)
				{
					if(_quantityRare > 0)
					{
						tempArrayLoot.percent = lootLevelData[currentIndexLootTable].lootTable[i].lootDataArray[(int)_container.category].percentSpawn;
						tempArrayLoot.isLevelLimited = lootLevelData[currentIndexLootTable].lootTable[i].isLimited;
						tempArrayLoot.enumIndex = i;
						
						rareLootArray.Add(tempArrayLoot);
					}
				}
				else if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.VERY_RARE)
				{
					if(_quantityVeryRare > 0)
					{
						tempArrayLoot.percent = lootLevelData[currentIndexLootTable].lootTable[i].lootDataArray[(int)_container.category].percentSpawn;
						tempArrayLoot.isLevelLimited = lootLevelData[currentIndexLootTable].lootTable[i].isLimited;
						tempArrayLoot.enumIndex = i;
						
						veryRareLootArray.Add(tempArrayLoot);
					}
				}
			}
		}
		
		bool found = false;
		indexArray = 0;
		// Randomly select item and verify is there is a stock left
		
		for(int i = 0; i < _quantityCommon; i++)
		{
			// With ints this returns 0 to 99. Each candidate's percent is subtracted in table
			// order, and the first one that brings the remainder to zero or below wins: with
			// percents 30 and 50, a roll of 45 leaves 15 after the first and −35 after the second,
			// so the second is chosen, while a roll of 30 picks the first. If the percents sum to
			// less than the roll, the walk runs off the list and the slot stays empty.
			currentPercent = Random.Range(0, 100);
			
			while(found == false && indexArray < commonLootArray.Count)
			{
				currentPercent -= commonLootArray[indexArray].percent;
				
				if(currentPercent <= 0)
				{
					found = true;
					// Done before the health/token substitution, so a substituted pick still uses
					// up a slot.
					_container.ReduceSpaceAvailable(GPICollectible.Rarity.COMMON);
					
					// enumIndex is the entry's position in lootTable, so it is compared directly
					// against Loot.Category values.
					if(commonLootArray[indexArray].enumIndex == (int)Loot.Category.HEALTH_BIG || 
						commonLootArray[indexArray].enumIndex == (int)Loot.Category.HEALTH_SMALL ||
						commonLootArray[indexArray].enumIndex == (int)Loot.Category.STORM_TOKEN)
					{
						if(healthOrTokenAdded == false)
						{
							healthOrTokenAdded = true;
							outputLoot.Add(lootLevelData[currentIndexLootTable].lootTable[commonLootArray[indexArray].enumIndex].prefabGO);
						}
						else if(healthOrTokenAdded == true)
						{
							// The substitute is the MONEY_SMALL entry's prefab, taken regardless
							// of that entry's own chance or limits.
							outputLoot.Add(lootLevelData[currentIndexLootTable].lootTable[(int)Loot.Category.MONEY_SMALL].prefabGO);
						}
					}
					else
					{
						outputLoot.Add(lootLevelData[currentIndexLootTable].lootTable[commonLootArray[indexArray].enumIndex].prefabGO);
					}
				}
				else
				{
					indexArray++;
				}
			}
			// found and indexArray are reset per slot so that each roll walks the list from its
			// start.
			indexArray = 0;
			found = false;
		}
		
		// Rare and very rare slots use the same walk, without the health/token substitution.
		for(int i = 0; i < _quantityRare; i++)
		{
			currentPercent = Random.Range(0, 100);
			
			while(found == false && indexArray < rareLootArray.Count)
			{
				currentPercent -= rareLootArray[indexArray].percent;
				
				if(currentPercent <= 0)
				{
					found = true;
					_container.ReduceSpaceAvailable(GPICollectible.Rarity.RARE);
					
					outputLoot.Add(lootLevelData[currentIndexLootTable].lootTable[rareLootArray[indexArray].enumIndex].prefabGO);
				}
				else
				{
					indexArray++;
				}
			}
			indexArray = 0;
			found = false;
		}
		
		for(int i = 0; i < _quantityVeryRare; i++)
		{
			currentPercent = Random.Range(0, 100);
			
			while(found == false && indexArray < veryRareLootArray.Count)
			{
				currentPercent -= veryRareLootArray[indexArray].percent;
				
				if(currentPercent <= 0)
				{
					found = true;
					_container.ReduceSpaceAvailable(GPICollectible.Rarity.VERY_RARE);
					
					outputLoot.Add(lootLevelData[currentIndexLootTable].lootTable[veryRareLootArray[indexArray].enumIndex].prefabGO);
				}
				else
				{
					indexArray++;
				}
			}
			indexArray = 0;
			found = false;
		}
		
		
		
		return outputLoot.ToArray();
	}
	
	/// <summary>
	/// Gets the loot.
	/// </summary>
	/// <returns>An array of Prefab loot</returns>
	/// <param name="_categoryContainer">Category of the container asking for loot.</param>
	/// <param name="_quantityCommon">Quantity of common item.</param>
	/// <param name="_quantityRare">Quantity of rare item.</param>
	public GameObject[] GetLootEnemy(LootContainer.Category _categoryContainer, int _quantityCommon, int _quantityRare, int _quantityVeryRare)
	{
		// Same candidate gathering and percentage walk as GetLoot, but driven by a category
		// instead of a container: nothing is registered for last-chance loot, no slot counts
		// change, and health and storm tokens are not limited.
		currentPercent = 0;
		commonLootArray.Clear();
		rareLootArray.Clear();
		veryRareLootArray.Clear();
		
		outputLoot.Clear();
		
		
		// check for all possibility loot in this container
		for(int i = 0; i < System.Enum.GetValues(typeof(Loot.Category)).Length; i++)
		{
			// The given category's integer value selects the column in each entry's lootDataArray,
			// so it must be a valid index there.
			if(lootLevelData[currentIndexLootTable].lootTable[i].isLimited == false && 
				lootLevelData[currentIndexLootTable].lootTable[i].lootDataArray[(int)_categoryContainer].percentSpawn > 0)
			{
				if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.COMMON)
				{
					if(_quantityCommon > 0)
					{
						tempArrayLoot.percent = lootLevelData[currentIndexLootTable].lootTable[i].lootDataArray[(int)_categoryContainer].percentSpawn;
						tempArrayLoot.isLevelLimited = lootLevelData[currentIndexLootTable].lootTable[i].isLimited;
						tempArrayLoot.enumIndex = i;
						
						commonLootArray.Add(tempArrayLoot);
					}
				}
				else if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.RARE)
				{
					if(_quantityRare > 0)
					{
						tempArrayLoot.percent = lootLevelData[currentIndexLootTable].lootTable[i].lootDataArray[(int)_categoryContainer].percentSpawn;
						tempArrayLoot.isLevelLimited = lootLevelData[currentIndexLootTable].lootTable[i].isLimited;
						tempArrayLoot.enumIndex = i;
						
						rareLootArray.Add(tempArrayLoot);
					}
				}
				else if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.VERY_RARE)
				{
					if(_quantityVeryRare > 0)
					{
						tempArrayLoot.percent = lootLevelData[currentIndexLootTable].lootTable[i].lootDataArray[(int)_categoryContainer].percentSpawn;
						tempArrayLoot.isLevelLimited = lootLevelData[currentIndexLootTable].lootTable[i].isLimited;
						tempArrayLoot.enumIndex = i;
						
						veryRareLootArray.Add(tempArrayLoot);
					}
				}
			}
		}
		
		bool found = false;
		indexArray = 0;
		// Randomly select item and verify is there is a stock left
		
		for(int i = 0; i < _quantityCommon; i++)
		{
			// Example: a single candidate at 60 gives an item for rolls 0 to 60 and nothing for
			// rolls 61 to 99.
			currentPercent = Random.Range(0, 100);
			
			while(found == false && indexArray < commonLootArray.Count)
			{
				currentPercent -= commonLootArray[indexArray].percent;
				
				if(currentPercent <= 0)
				{
					found = true;
					outputLoot.Add(lootLevelData[currentIndexLootTable].lootTable[commonLootArray[indexArray].enumIndex].prefabGO);
				}
				else
				{
					indexArray++;
				}
			}
			indexArray = 0;
			found = false;
		}
		
		for(int i = 0; i < _quantityRare; i++)
		{
			currentPercent = Random.Range(0, 100);
			
			while(found == false && indexArray < rareLootArray.Count)
			{
				currentPercent -= rareLootArray[indexArray].percent;
				
				if(currentPercent <= 0)
				{
					found = true;
					
					outputLoot.Add(lootLevelData[currentIndexLootTable].lootTable[rareLootArray[indexArray].enumIndex].prefabGO);
				}
				else
				{
					indexArray++;
				}
			}
			indexArray = 0;
			found = false;
		}
		
		for(int i = 0; i < _quantityVeryRare; i++)
		{
			currentPercent = Random.Range(0, 100);
			
			while(found == false && indexArray < veryRareLootArray.Count)
			{
				currentPercent -= veryRareLootArray[indexArray].percent;
				
				if(currentPercent <= 0)
				{
					found = true;
					
					outputLoot.Add(lootLevelData[currentIndexLootTable].lootTable[veryRareLootArray[indexArray].enumIndex].prefabGO);
				}
				else
				{
					indexArray++;
				}
			}
			indexArray = 0;
			found = false;
		}
		
		
		
		return outputLoot.ToArray();
	}
	
	
	/// <summary>
	/// Schedules CheckLastChance half a second later through Invoke, which looks the method up by
	/// its name string.
	/// </summary>
	public void InvokeLastCheck()
	{
		Invoke("CheckLastChance", 0.5f);
	}
	
	public void CheckLastChance()
	{
		// Runs once per level; later calls are ignored until ChangeLevel.
		if(isCheckRare == true)
			return;
		isCheckRare = true;

	
		// Only limited entries are handled here, each one up to its quantity.
		for(int i = 0; i < System.Enum.GetValues(typeof(Loot.Category)).Length; i++)
		{
			// Treat differently loot that are limited
			if(lootLevelData[currentIndexLootTable].lootTable[i].isLimited == true)
			{
				int check = 0;
				// maxSpawn falls on every placement and check rises on every failed roll, so the
				// loop ends after quantity iterations: with quantity 3 and rolls that succeed,
				// fail, then succeed, the counters go to (2,0), (2,1), (1,1) and the loop stops.
				int maxSpawn = lootLevelData[currentIndexLootTable].lootTable[i].quantity;
				
				while(maxSpawn > check)
				{
					// If there is loot left to spawn
					// if is a lastChanceLoot, then place it in a container
					
					if(lootLevelData[currentIndexLootTable].lootTable[i].lastChanceLoot == false)
					{
						// A fresh 0–99 roll for each attempt; the entry is placed when
						// percentLevelSpawn exceeds the roll, so a value of 25 succeeds on rolls 0
						// to 24.
						currentPercent = Random.Range(0, 100);
						// do the check again
						
						if(lootLevelData[currentIndexLootTable].lootTable[i].percentLevelSpawn > currentPercent)
						{
							maxSpawn--;
							// This local shadows the indexArray field and holds the position of
							// the randomly chosen container.
							int indexArray = 0;
							if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.COMMON)
							{
								if(commonContainerArray.Count > 0)
								{
									indexArray = Random.Range(0, commonContainerArray.Count);
									
									// AddLoot appends the prefab and counts down the container's
									// slots; when it returns true the slots hit zero and the
									// container leaves the list. If no container of this rarity is
									// registered, the attempt still uses up one spawn.
									if(commonContainerArray[indexArray].AddLoot(lootLevelData[currentIndexLootTable].lootTable[i].prefabGO, GPICollectible.Rarity.COMMON) == true)
									{
										commonContainerArray.RemoveAt(indexArray);
									}
								}
							}
							else if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.RARE)
							{
								if(rareContainerArray.Count > 0)
								{
									indexArray = Random.Range(0, rareContainerArray.Count);
									if(rareContainerArray[indexArray].AddLoot(lootLevelData[currentIndexLootTable].lootTable[i].prefabGO,GPICollectible.Rarity.RARE) == true)
									{
										rareContainerArray.RemoveAt(indexArray);
									}
								}
							}
							else if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.VERY_RARE)
							{
								if(veryRareContainerArray.Count > 0)
								{
									indexArray = Random.Range(0, veryRareContainerArray.Count);
									if(veryRareContainerArray[indexArray].AddLoot(lootLevelData[currentIndexLootTable].lootTable[i].prefabGO, GPICollectible.Rarity.VERY_RARE) == true)
									{
										veryRareContainerArray.RemoveAt(indexArray);
									}
								}
							}
							// Set even when no container of the rarity was available.
							lootLevelData[currentIndexLootTable].lootTable[i].hasBeenSpawn = true;
						}
						else
						{
							// check next one
							check ++;
						}
					}
					else // if is a last chance loot
					{
						// Last-chance entries skip the roll: every iteration places one and check
						// stays 0, so exactly quantity placements are attempted.
						maxSpawn--;
						int indexArray = 0;
						if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.COMMON)
						{
							if(commonContainerArray.Count > 0)
							{
								indexArray = Random.Range(0, commonContainerArray.Count);
								
								if(commonContainerArray[indexArray].AddLoot(lootLevelData[currentIndexLootTable].lootTable[i].prefabGO, GPICollectible.Rarity.COMMON) == true)
								{
									commonContainerArray.RemoveAt(indexArray);
								}
							}
						}
						else if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.RARE)
						{
							if(rareContainerArray.Count > 0)
							{
								indexArray = Random.Range(0, rareContainerArray.Count);
								if(rareContainerArray[indexArray].AddLoot(lootLevelData[currentIndexLootTable].lootTable[i].prefabGO,GPICollectible.Rarity.RARE) == true)
								{
									rareContainerArray.RemoveAt(indexArray);
								}
							}
						}
						else if(lootLevelData[currentIndexLootTable].lootTable[i].rarityGroup == GPICollectible.Rarity.VERY_RARE)
						{
							if(veryRareContainerArray.Count > 0)
							{
								indexArray = Random.Range(0, veryRareContainerArray.Count);
								if(veryRareContainerArray[indexArray].AddLoot(lootLevelData[currentIndexLootTable].lootTable[i].prefabGO, GPICollectible.Rarity.VERY_RARE) == true)
								{
									veryRareContainerArray.RemoveAt(indexArray);
								}
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns a prefabTextLoot instance at the position and passes it the text and color through
	/// its PickUpTextLoot component.
	/// </summary>
	public void CreateFloatingText(Color _color, string _text, Vector3 _position)
	{
		GameObject CounterText = Instantiate( prefabTextLoot ) as GameObject;
		CounterText.transform.position = _position;
		CounterText.GetComponent<PickUpTextLoot>().textToShow = _text;
		CounterText.GetComponent<PickUpTextLoot>().colorToShow = _color;
	}
}
