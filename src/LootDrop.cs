/*
 * Moves a spawned loot item from a start point to a target in about a third of a second, adding a
 * vertical hop that peaks three units up at midway, then restores pickup and removes itself.
 */
using UnityEngine;

public class LootDrop : MonoBehaviour
{
	private Vector3 startArc;
	private Vector3 endArc;
	private Vector3 currentPosition;
	private float heigth = 3;
	private float timeMoving = 0;

	private bool started = false;

	
	
	public void StartMoving(Vector3 _start, Vector3 _target)
	{
		startArc = _start;
		endArc = _target;
		started = true;
		// Pickup stays off during the flight; GPICollectible.callReactivateCollider is asked to
		// restore it after landing.
		collider.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(started)
		{
			timeMoving += Time.deltaTime * 3;
			currentPosition = Vector3.Lerp(startArc, endArc, timeMoving);
			if(timeMoving <= 0.5f)
			{
				currentPosition += transform.up * Mathf.Lerp(0, heigth, timeMoving * 2);
			}
			else
			{
				currentPosition += transform.up * Mathf.Lerp(heigth, 0, (timeMoving - 0.5f) * 2);
			}
			
			transform.position = currentPosition;
			
			if(timeMoving >= 1)
			{
				GetComponent<GPICollectible>().callReactivateCollider(0.5f);
				Destroy(this);
			}
		}
	}
}
