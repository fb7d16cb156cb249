/*
 * Offsets the main texture along axis by elapsed game time times scrollSpeed.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour 
{
	public float scrollSpeed = 0.5F;
	public Vector2 axis;
	private float offset;
	
	void Update() 
	{
		offset = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset("_MainTex", axis * offset);
	}
}
