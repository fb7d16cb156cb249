/*
 * Plays a one-shot sprite sheet by stepping the shared material's texture offset through
 * spriteOffset, showing each entry for its frameDuration in Updates. Start hides the object, and
 * Activate resets the counters and shows it. Once every entry has played, Update hides the object
 * and resets again.
 */
using UnityEngine;

[RequireComponent(typeof(Material))]
public class SpriteSheetAnimator : MonoBehaviour {
	
	public Vector2[] spriteOffset;
	public int[] frameDuration;
	private Material mat;
	private int frameCount = 0;
	private int arrayCounter = 0;
	
	void Start () 
	{
		mat = renderer.sharedMaterial;
		gameObject.active = false;
		enabled = false;
	}
	
	void Update () 
	{
		if(arrayCounter < spriteOffset.Length){
			mat.mainTextureOffset = spriteOffset[arrayCounter];
			frameCount++;
			
			// frameDuration needs one entry per offset; a duration of zero or less never matches,
			// so that frame holds forever.
			if(frameCount == frameDuration[arrayCounter]){
				frameCount = 0;
				arrayCounter++;
			}
		}
		else{
			gameObject.active = false;
			enabled = false;
			arrayCounter = 0;
			frameCount = 0;
			mat.mainTextureOffset = spriteOffset[0];
		}
	}
	
	/// <summary>
	/// Activates the animation, the animation will run only once
	/// So reactivate it if you need.
	/// </summary>
	public void Activate()
	{	
		gameObject.active = false;
		enabled = false;
		arrayCounter = 0;
		frameCount = 0;
		mat.mainTextureOffset = spriteOffset[0];
		gameObject.active = true;
		enabled = true;
	}
}
