/*
 * The first Update schedules Flicker after a random delay and disables itself; Flicker then
 * toggles the target's active state and reschedules itself.
 */
using UnityEngine;

public class Flickering : MonoBehaviour 
{	
	public GameObject objectToFlicker;
	public float minRandomTime = 1;
	public float maxRandomTime = 3;
	
	void Update()
	{
		Invoke("Flicker", Random.Range(minRandomTime, maxRandomTime));
		enabled = false;
	}
	
	void Flicker()
	{
		objectToFlicker.active = !objectToFlicker.active;
		Invoke("Flicker", Random.Range(minRandomTime, maxRandomTime));
	}
	
}
