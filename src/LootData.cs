// Spawn chance of a loot for one container category
[System.Serializable]
public class LootData {

	public int percentSpawn;
}
