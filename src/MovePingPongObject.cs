/*
 * Moves an object up and down its local Y axis, between its start height and distance above it.
 * Start schedules ActivateMove after a random cooldown, and ActivateMove sets the flag Update
 * waits for. goingUp starts false, so the first active frame clamps at the start height and turns
 * the object upward.
 */
using UnityEngine;

public class MovePingPongObject : MonoBehaviour 
{
	public float speed = 10;
	public float distance = 3;
	public float minMoveCooldown = 1;
	public float maxMoveCooldown = 3;

	
	private float minPosition;
	private float maxPosition;
	private bool goingUp;
	
	private Transform selfTransform;
	
	private Vector3 pos;
	private bool activated;
	

	// Use this for initialization
	void Start () 
	{
		selfTransform = transform;
		minPosition = selfTransform.localPosition.y;
		maxPosition = minPosition + distance;
		Invoke("ActivateMove", Random.Range(minMoveCooldown, maxMoveCooldown));
	}
	
	void Update () 
	{
		if(activated){
			pos = selfTransform.localPosition;
			
			if(goingUp == true)
			{
				pos.y += (Time.deltaTime*speed);
				pos.y = Mathf.Clamp(pos.y, minPosition, maxPosition);
				
				// Clamp returns the bound itself, so the exact equality triggers the turn.
				if(pos.y == maxPosition){
					goingUp = false;
				}
			}else{
				pos.y -= (Time.deltaTime*speed);
				pos.y = Mathf.Clamp(pos.y, minPosition, maxPosition);
				
				if(pos.y == minPosition){
					goingUp = true;
				}
			}
			
			selfTransform.localPosition = pos;
		}
	}
	
	void ActivateMove()
	{
		activated = true;
	}
	
}
