/*
 * Item data for armor: its armor script and two ebonite flags.
 */
using UnityEngine;

public class ItemInfoArmor : ItemInfo {

	[NotRenamed]
	public BaseArmor armorScript;
	
	[NotRenamed]
	public bool isEboniteUnlocked;
	
	[NotRenamed]
	public bool isEboniteEquiped;
}
