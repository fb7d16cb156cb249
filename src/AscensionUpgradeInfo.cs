/*
 * Component that stores one ascension's upgrade data (id, armor and weapon costs, unlock flag) and
 * has no logic.
 */
using UnityEngine;

public class AscensionUpgradeInfo : MonoBehaviour {

	public Ascension.ASCENSION_TYPE ascension;
	[NotRenamedAttribute]
	public int componentId;
	[NotRenamedAttribute]
	public int armorCost;
	[NotRenamedAttribute]
	public int weaponCost;
	[NotRenamedAttribute]
	public bool isUnlocked;
}
