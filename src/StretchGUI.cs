using UnityEngine;

/// <summary>
/// This will scale your gui to the same aspect ratio as the rest of your project, this will be done every frame.
/// </summary>
[RequireComponent(typeof(GUITexture))]
[ExecuteInEditMode]
public class StretchGUI : MonoBehaviour 
{	
	/// <summary>
	/// Please put your 16/9 go fullscreen and use that rect as a default
	/// </summary>
	public Rect defaultRect;
	public bool isFullscreen;
	
	private GUITexture tex;
	private Rect rect = new Rect(0, 0, 0, 0);
	private float ratioX;
	private float ratioY;
	public float screenWidth;
	public float screenHeight;
	
	/// <summary>
	/// this one will get called at the same time as the scene pop up (better than start, because you have
	/// the available option to resize without even need to start the scene)
	/// </summary>
	void OnEnable () 
	{
		// With ExecuteInEditMode this also runs in the editor, so Update has tex there.
		tex = GetComponent<GUITexture>();
	}
	
	/// <summary>
	/// This is to find the size of the screen, atm, use a ratio 
	/// </summary>  
	void Update () 
	{
		// Scales defaultRect by actual over reference size, e.g. 1920 on 1280 gives 1.5, so x 100
		// becomes 150.
		ratioX = Screen.width / screenWidth;
		ratioY = Screen.height / screenHeight;
		
		rect.x = defaultRect.x * ratioX;
		rect.y = defaultRect.y * ratioY;
		rect.width = defaultRect.width * ratioX;
		rect.height = defaultRect.height * ratioY;
		
		// pixelInset is assigned only when it changed, though the rect is rebuilt every frame.
		if(tex.pixelInset != rect){
			tex.pixelInset = rect;			
		}
	}
	
	/// <summary>
	/// This is if you need to call update manually
	/// </summary>
	public void ForceUpdate()
	{
		Update ();
	}
}
