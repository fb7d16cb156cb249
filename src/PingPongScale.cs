/*
 * Starts a looping half-second iTween punch scale on all three axes by multiplier.
 */
using UnityEngine;

public class PingPongScale : MonoBehaviour {
	
	public float multiplier;
	
	void Start () 
	{
		iTween.PunchScale(gameObject, iTween.Hash("x", multiplier, "y", multiplier, "z", multiplier, "time", 0.5f, "loopType", "pingPong"));
	}
}
