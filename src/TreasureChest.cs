/*
 * Chest variant that, half a second after opening, throws its single prize prefab to one drop
 * point and removes its collider; the loot rolled by the base Start is not spawned here.
 */
using UnityEngine;

public class TreasureChest : LootContainer
{	
	public GameObject	dropPoint;
	public GameObject	prize;
	private ScriptTrigger scriptTrigger;
	
	protected override void Start()
	{
		base.Start ();

		scriptTrigger = GetComponent<ScriptTrigger>();
	}
	
	protected override void Use(CharacterBase.AttackType _attackType, BaseWeapon _weapon)
	{
		if(isOpen == false)
		{
			isOpen = true;
			AudioController.Play(audioName);
			animation.Play("Open");
			Invoke("CreateDrop", 0.5f);
			if(scriptTrigger)
			{
				scriptTrigger.StartScript();
			}
		}
	}
	
	private void CreateDrop()
	{
		GameObject obj = Instantiate(prize) as GameObject;
		LootDrop loot = obj.AddComponent<LootDrop>();
		loot.StartMoving(transform.position, dropPoint.transform.position);
		Destroy(collider);
	}
}
