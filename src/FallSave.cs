/*
 * Records a last safe position for the player, or for an enemy-tagged object that has an Enemy
 * component, when it enters this trigger.
 */
using UnityEngine;

public class FallSave : MonoBehaviour
{
	void OnTriggerEnter(Collider _other)
	{
		if(_other.tag == "Player")
		{
			Singletons.player.SaveLastSafePosition();
		}
		else if(_other.tag == "Enemy")
		{
			Enemy enemy = _other.GetComponent<Enemy>();
			
			if(enemy != null)
			{
				enemy.SaveLastSafePosition();
			}
		}
	}
}
