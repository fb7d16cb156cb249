/*
 * Spawns the dart prefab from the object pool at this transform every frequency seconds, for as
 * long as the component lives.
 */
using UnityEngine;

public class DartThrower : MonoBehaviour {
	public GameObject dartsPrefab;
	public float frequency = 1;
	public int damage = 40;
	public float speed = 30;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("ThrowDarts", frequency);
	}
	
	void ThrowDarts()
	{
		ObjectPoolController.Instantiate(dartsPrefab, transform.position, transform.rotation);
		// Each call schedules the next one, which keeps the repeat going without a coroutine.
		Invoke("ThrowDarts", frequency);
	}
	
	
}
