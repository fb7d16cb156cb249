/*
 * Inspector data for one weapon upgrade: its component id, level and cost.
 */
using UnityEngine;

public class WeaponUpgradeInfo : MonoBehaviour {
	[NotRenamed]
	public int 			componentId;
	[NotRenamed]
	public int			level;
	[NotRenamed]
	public int 			cost;
}
