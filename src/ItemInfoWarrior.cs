/*
 * Item data for a warrior: references to weapon anchor points, accessory models, charge and trail
 * particle effects, the torso, and the skinned mesh.
 */
using UnityEngine;

public class ItemInfoWarrior : ItemInfo {
		
	[NotRenamed]
	public bool isASnake;
	
	public GameObject dummyLeftWeaponRef;
	public GameObject dummyRightWeaponRef;
	public GameObject dummyRight2WeaponRef;
	public GameObject impactChargedAttackFXRef;
	public GameObject rangeBoxAnchorRef;
	public GameObject modelAccessory1GameObjectRef;
	public GameObject modelAccessory2GameObjectRef;
	
	public ParticleSystem chargeIdleLeftFXRef;
	public ParticleSystem chargeIdleRightFXRef;
	public ParticleSystem spinnerTrailFXRef;
	
	public ParticleSystem chargeCompletedLeftFXRef;
	public ParticleSystem chargeCompletedRightFXRef;
	
	public GameObject sModelRef;
	public Transform torsoRef;
	
	public SkinnedMeshRenderer skinnedMeshWarrior;
	/// <summary>
	/// Two armor materials, one normal and one ebonite, for the skinned mesh.
	/// </summary>
	public Material normalArmor;
	public Material eboniteArmor;
}
