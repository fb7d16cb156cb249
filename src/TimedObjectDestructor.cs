/*
 * Destroys its game object timeOut seconds after Start, detaching the children first when
 * detachChildren is set.
 */
using UnityEngine;

public class TimedObjectDestructor : MonoBehaviour {
	
	public float timeOut = 1.0f;
	public bool detachChildren = false;
	
	void Start() 
	{
		Invoke("DestroyNow", timeOut);
	}
			
	private void DestroyNow()
	{
		if(detachChildren) {
			transform.DetachChildren();
		}
		DestroyObject(gameObject);
	}
}
