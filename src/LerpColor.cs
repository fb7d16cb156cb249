/*
 * Tweens a material's color back and forth between colorToLerp and its starting color using
 * iTween. Update starts a tween only while none is running, and iTween calls ChangeColor when the
 * tween completes, which flips the direction and clears the running flag so the next Update starts
 * the reverse tween.
 */
using UnityEngine;

public class LerpColor : MonoBehaviour {
	
	public GameObject goWithMaterial;
	public Color colorToLerp;
	public float AnimationTime = 1;

	private bool lerpFrist=true;
	private bool isLerping;
	private Color startingColor;
	
	void Start () 
	{
		// The color is read once here, and that value is the one the tween returns to.
		startingColor = goWithMaterial.renderer.material.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(lerpFrist && !isLerping)
		{
			isLerping=true;
			iTween.ColorTo(goWithMaterial, iTween.Hash("color", colorToLerp,
			                                                       "time", AnimationTime,
			                                                       "oncompletetarget", gameObject,
			                                                       "oncomplete", "ChangeColor",
			                                                       "easetype", iTween.EaseType.easeInQuad));
		}
		else if(!lerpFrist && !isLerping)
		{
			isLerping=true;
			iTween.ColorTo(goWithMaterial, iTween.Hash("color", startingColor,
			                                                       "time", AnimationTime,
			                                                       "oncompletetarget", gameObject,
			                                                       "oncomplete", "ChangeColor",
			                                                       "easetype", iTween.EaseType.easeInQuad));
		}
	}
	
	/// <summary>
	/// iTween calls this by name through oncomplete, so renaming it stops the loop after the first
	/// tween.
	/// </summary>
	void ChangeColor()
	{
		lerpFrist=!lerpFrist;
		isLerping=false;
	}
}
