/// <summary>
/// Save data: gold, last checkpoint name, current health, storm tokens, unlocked ebonite armor ids
/// and inventory entries.
/// </summary>
public class ShrineSaveData
{
	[UnityEngine.NotRenamed]
	public int gold;

	[UnityEngine.NotRenamed]
	public string lastCheckPoint;

	[UnityEngine.NotRenamed]
	public int currentHealth;

	[UnityEngine.NotRenamed]
	public int stormToken;

	[UnityEngine.NotRenamed]
	public int[] eboniteArmorsUnlocked;

	[UnityEngine.NotRenamed]
	public ShrineInventoryData[] inventory;

	/// <summary>
	/// Only inventory starts as an empty array; eboniteArmorsUnlocked stays null until something
	/// assigns it.
	/// </summary>
	public ShrineSaveData()
	{
		inventory = new ShrineInventoryData[0];
	}

	[UnityEngine.NotRenamed]
	public static ShrineSaveData New()
	{
		// Reassigns the empty inventory the constructor already set.
		var info = new ShrineSaveData();
		info.inventory = new ShrineInventoryData[0];
		return info;
	}
}
