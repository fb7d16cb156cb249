using UnityEngine;
using System.Collections;

/// <summary>
/// This script allow your scene to keep the same FOV although the aspect can change
/// </summary>
[RequireComponent(typeof(Camera))]
public class StretchCamera : MonoBehaviour
{	
	private float windowaspect;
	private float scaleheight;
	private Camera cam;
	private Rect rect;
	private float scalewidth;
	public float screenWidth;
	public float screenHeight;
	
	/// <summary>
	/// Initializes a Coroutine, this one will get called every 3 seconds.
	/// This is just to add more flexibility if the aspect change...
	/// </summary>
	void Start () 
	{	
	    cam = gameObject.camera;
		StartCoroutine(UpdateCameraRect());
	}
	
	/// <summary>
	/// Every 3 seconds, forceUpdate
	/// </summary>
	/// <returns>
	/// This thing will start automatically after calling StartCoroutine
	/// </returns>
	IEnumerator UpdateCameraRect()
	{
		while(true){
		    UpdateRect();
			yield return new WaitForSeconds(3);
		}
	}
	
	/// <summary>
	/// Here is the calcul that keep your game correctly scaled and not outscaled
	/// </summary> 
	void UpdateRect() 
	{
		windowaspect = (float)Screen.width / (float)Screen.height;
        // Compares window aspect with the target, e.g. 1280x720 against 4:3 gives 1.778/1.333 =
        // 1.333.
        scaleheight = windowaspect / (screenWidth/screenHeight);
		
        rect = cam.rect;

        // Below 1 the window is narrower than the target, so bars go above and below.
        if (scaleheight < 1.0f)
        {
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;
        }
        else//add pillarbox
        {
           // In the example, width 0.75 centered at x 0.125.
           scalewidth = 1.0f / scaleheight;
           rect.width = scalewidth;
           rect.height = 1.0f;
           rect.x = (1.0f - scalewidth) / 2.0f;
           rect.y = 0;
        }
		
        // The rect is assigned only when it changed.
        if (rect != cam.rect) {
            cam.rect = rect;
		}
	}
}
