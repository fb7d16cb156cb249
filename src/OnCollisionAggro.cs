using UnityEngine;

public class OnCollisionAggro : MonoBehaviour
{
	public Enemy enemyScript;	//enemy script
	
	private void OnTriggerEnter(Collider other)
	{
		//if the player enter the sphere collider the enemy switch to attack
		EnemySlotManager.EnemySlot target;
		// Only objects the player's slot manager returns a slot for start an attack.
		if(Singletons.player.enemySlotManager.GetEnemySlotByGO(other.gameObject, out target))
			enemyScript.SwitchToAttack(target);
	}
	
	public void EnableCollision(bool _enabled)
	{
		collider.enabled=_enabled;	
	}
}
