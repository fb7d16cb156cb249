/*
 * iTween rotates the object to a local rotation and back forever, each leg lasting rotationTime.
 */
using UnityEngine;

public class RotatePingPong : MonoBehaviour {
	public Vector3 rotation;
	public float rotationTime = 0.5f;
	
	void Start () 
	{
		iTween.RotateTo(gameObject,iTween.Hash("rotation", rotation, "time", rotationTime, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeInOutSine));
	}
}
