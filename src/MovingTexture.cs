/*
 * Scrolls the main texture offset along speedAxis each frame. The modulo keeps amount between -1
 * and 1 instead of letting it grow.
 */
using UnityEngine;

public class MovingTexture : MonoBehaviour 
{
	public float speed;
	public Vector2 speedAxis = new Vector2(1,0);
	private Material mat;
	private float amount;
	
	void Start()
	{
		mat = renderer.material;
	}
	
	// Update is called once per frame
	void Update () 
	{
		amount = (amount - (speed * Time.deltaTime)) % 1;
		mat.mainTextureOffset = speedAxis * amount;
	}
}
