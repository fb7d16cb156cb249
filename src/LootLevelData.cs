/*
 * Holds one level's loot table, one Loot per Loot.Category in enum order.
 */
using UnityEngine;

public class LootLevelData : MonoBehaviour {
	
	public int		configLoot = 0;
	public int		configContainer = 0;
	
	public Loot[]	lootTable = new Loot[0];
}
