/*
 * Base for items collected by touch. When the Player enters the trigger, PickUp runs and then the
 * object is destroyed; subclasses override PickUp, and the base version only plays audioName.
 */
using UnityEngine;

public class GPICollectible : MonoBehaviour {

	public Rarity rarity;
	public string audioName;

	public enum Rarity
	{
		COMMON,
		RARE,
		VERY_RARE
	}
	
	void 	OnTriggerEnter (Collider other)
	{		
		if(other.tag == "Player")
		{
			PickUp();
			// Destroy takes effect at frame end, so PickUp may still read transform.position.
			Destroy(gameObject);
		}
	}
	
	protected virtual void PickUp ()
	{	
			AudioController.Play (audioName);
	}
	
	public void callReactivateCollider (float _time)
	{
		Invoke("reactivateCollider",_time);
	}

	private void reactivateCollider ()
	{
		collider.enabled = true;
	}
}
