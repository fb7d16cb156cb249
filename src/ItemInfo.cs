using UnityEngine;

public class ItemInfo : MonoBehaviour {

	[NotRenamed]
	public int componentId;
	[NotRenamed]
	public int cost;
	[NotRenamed]
	public string description;
	[NotRenamed]
	public int indexInArray;
	[NotRenamed]
	public bool isBuyable;
	[NotRenamed]
	public bool isPickable;
	[NotRenamed]
	public bool isUnlocked;
	[NotRenamed]
	public int levelUnlocked;
}
