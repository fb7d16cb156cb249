/*
 * Scales the overlay stage to fit the screen from a design size of UISourceWidth by
 * UISourceHeight. KEEP_RATIO uses one uniform scale, centres the content layers by shifting them
 * in stage units and sizes bars on SCALE_BARS to cover the leftover strips. FREE_RATIO stretches
 * each axis separately. AddchildBars adds the bars to the layer and needs them to exist first.
 */
using pumpkin.display;
using UnityEngine;

public class ScreenScaleManager : MonoBehaviour {
	
	public enum ScaleMode {FREE_RATIO = 1, KEEP_RATIO = 2};
	
	public Camera 	WorldCamera;
	
	public float 	UISourceWidth = 800f;
	public float 	UISourceHeight = 480f;
	public ScaleMode scaleMode = ScaleMode.KEEP_RATIO;
	
	public string 	TopBarLinkage 		= "60-Swf/GameUI.swf:asset_blackSquare";
	public string 	BottomBarLinkage 	= "60-Swf/GameUI.swf:asset_blackSquare";
	public string 	LeftBarLinkage 		= "60-Swf/GameUI.swf:asset_blackSquare";
	public string 	RightBarLinkage 	= "60-Swf/GameUI.swf:asset_blackSquare";
	
	private MovieClip topBar;
	private MovieClip bottomBar;
	private MovieClip leftBar;
	private MovieClip rightBar;
	private bool areBarsCreated;
	
	void Start () {}

	public void RefreshScale() {

		if ( scaleMode == ScaleMode.KEEP_RATIO ) {
			CreateBars();
			RefreshKeepRatioScale();
		} else if ( scaleMode == ScaleMode.FREE_RATIO ) {
			RefreshFreeScale();
		}
	}

	private void CreateBars() {
		// Bars are built once and reused on later refreshes.
		if (!areBarsCreated) {
			areBarsCreated = true;

			topBar 		= new MovieClip( TopBarLinkage );
			bottomBar 	= new MovieClip( BottomBarLinkage );
			leftBar 	= new MovieClip( LeftBarLinkage );
			rightBar 	= new MovieClip( RightBarLinkage );
		}
	}

	public void AddchildBars() {
		ELayer.SCALE_BARS.addChild( topBar    );
		ELayer.SCALE_BARS.addChild( bottomBar );
		ELayer.SCALE_BARS.addChild( leftBar   );
		ELayer.SCALE_BARS.addChild( rightBar  );
	}

	private void RefreshKeepRatioScale() {

		float 	currentScale = 1;

		float 	screenX = 0;
		float 	screenY = 0;

		// Screen-to-design ratio per axis; e.g. 1280x720 over 800x480 gives 1.6 and 1.5.
		float wDivisor 	= UnityEngine.Screen.width  / UISourceWidth;
		float hDivisor 	= UnityEngine.Screen.height / UISourceHeight;
		
		// For a landscape design where width is the tighter fit, scale by width and split the
		// spare height. Otherwise scale by height and split the spare width: 1.6 against 1.5 picks
		// 1.5, leaving (1280 - 1200) / 2 = 40 px a side.
		if ( UISourceWidth > UISourceHeight && wDivisor < hDivisor ) {
			currentScale 	= wDivisor;
			screenY 		= ( UnityEngine.Screen.height- UISourceHeight * currentScale ) * .5f;
		} else {
			currentScale 	= hDivisor;
			screenX 		= (UnityEngine.Screen.width  - UISourceWidth  * currentScale ) * .5f;
		}
		
		// The offsets are in screen pixels and are divided by the scale to get stage units: 40 /
		// 1.5 ≈ 26.7.
		ELayer.UpdatePositions( screenX * (1f / currentScale), screenY * (1f / currentScale) );
		
		MovieClipOverlayCameraBehaviour.instance.stageScale.x = currentScale;
		MovieClipOverlayCameraBehaviour.instance.stageScale.y = currentScale;
		
		placeBars( currentScale, ELayer.VIEW.x, ELayer.VIEW.y );
	}
	
	private void placeBars( float _scale, float _screenX, float _screenY ) {

		if ( _screenY > 0 ) {
			topBar.visible = true;

			topBar.x = 0;
			topBar.y = 0;
			
			// Width divided by scaleX is the unscaled size, so this makes the bar span the screen
			// width in stage units.
			topBar.scaleX = UnityEngine.Screen.width * ( 1f / _scale ) / ( topBar.width / topBar.scaleX );
			// The bar's height equals the vertical offset, filling the strip above the content.
			topBar.scaleY = _screenY / ( topBar.height / topBar.scaleY );
			
			// The camera viewport is changed only when horizontal bars are shown.
			RescaleWorldCamera();
		} else {
			topBar.visible = false;
		}
		
		if ( _screenY > 0 ) {
			bottomBar.visible = true;

			bottomBar.x = 0;
			// Starts at the screen height in stage units minus the offset, filling the strip below
			// the content.
			bottomBar.y = UnityEngine.Screen.height * ( 1f / _scale ) - _screenY;
			
			bottomBar.scaleX = UnityEngine.Screen.width * ( 1f / _scale ) / ( bottomBar.width / bottomBar.scaleX );
			bottomBar.scaleY = _screenY / ( bottomBar.height / bottomBar.scaleY );
			
			RescaleWorldCamera();
		} else {
			bottomBar.visible = false;
		}
		
		
		
		if ( _screenX > 0 ) {
			leftBar.visible = true;

			leftBar.x = -_screenY;
			leftBar.y = 0;
			
			leftBar.scaleX = _screenX / ( leftBar.width / leftBar.scaleX );
			leftBar.scaleY = UnityEngine.Screen.height * ( 1f / _scale ) / ( leftBar.height / leftBar.scaleY );
		} else {
			leftBar.visible = false;
		}
		
		if ( _screenX > 0 ) {
			rightBar.visible = true;

			// Ends at the right screen edge in stage units.
			rightBar.x = UnityEngine.Screen.width * ( 1f / _scale ) - _screenX;
			rightBar.y = 0;
			
			rightBar.scaleX = _screenX / ( rightBar.width / rightBar.scaleX );
			rightBar.scaleY = UnityEngine.Screen.height * ( 1f / _scale ) / ( rightBar.height / rightBar.scaleY );
		} else {
			rightBar.visible = false;
		}
	}
	
	private void RescaleWorldCamera() {
		Rect rect = WorldCamera.rect;
		// The viewport height takes the stage scale value; y is computed from the camera's rect
		// height as read before the new rect is written back.
		rect.height = MovieClipOverlayCameraBehaviour.instance.stageScale.y;
		rect.y = ( 1 - WorldCamera.rect.height ) * .5f;
		WorldCamera.rect = rect;
	}
	
	private void RefreshFreeScale() {
		
		MovieClipOverlayCameraBehaviour.instance.stage.x = 0;
		MovieClipOverlayCameraBehaviour.instance.stage.y = 0;
		
		// Separate factors per axis, so the design fills the screen and may distort; 1280x720
		// gives 1.6 by 1.5.
		MovieClipOverlayCameraBehaviour.instance.stageScale.x = UnityEngine.Screen.width / UISourceWidth;
		MovieClipOverlayCameraBehaviour.instance.stageScale.y = UnityEngine.Screen.height / UISourceHeight;
	}
}
