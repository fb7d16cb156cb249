/*
 * Item data for a weapon: its script and the rift key flag.
 */
using UnityEngine;

public class ItemInfoWeapon : ItemInfo {
	
	[NotRenamed]
	public BaseWeapon weaponScript;
	
	[NotRenamed]
	public bool isRiftKey;
}
