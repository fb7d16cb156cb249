/// <summary>
/// Inventory entry pairing a component id with a levelUnlocked number.
/// </summary>
public class ShrineInventoryData
{
	[UnityEngine.NotRenamed]
	public int componentId;

	[UnityEngine.NotRenamed]
	public int levelUnlocked;
}
