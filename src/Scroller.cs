using UnityEngine;

public class Scroller : MonoBehaviour 
{
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f); // the UV animation scrolling speed
	
	Vector2 uvOffset = Vector2.zero; // used to hold the offset value for shader
	 
	void LateUpdate() 
	{
		// The offset keeps growing while the renderer is off, so scrolling resumes where it would
		// have been.
		uvOffset += (uvAnimationRate * Time.deltaTime); // adjust the UV coordinates by the desired rate over time
		if (renderer.enabled) 
		{
			renderer.material.mainTextureOffset = uvOffset; // set the texture offset value within the shader
		}
	}
}
