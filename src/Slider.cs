/*
 * Maps a movie clip's frames 1 to 100 to a value. After a press on the clip, each ENTER_FRAME
 * turns the horizontal mouse position into a percentage, snaps values near either end, shows that
 * frame and reports it through the callback. Release is listened for on the stage, so dragging
 * also ends when the mouse is released off the clip.
 */
using pumpkin.display;
using pumpkin.events;

public class Slider : BUFAsset {
	public delegate void 	ProcessSliderValue(int currentValue);
	
	private ProcessSliderValue currentFunction;
	private bool 			isDragging;
	public int 				currentValue;

	private int 			roundingValue;

	private MovieClip 		currentTarget;
	
	public Slider(MovieClip mc, ProcessSliderValue _currentFunction, int _roundingValue = 3 ) : base(mc) {
		display.addEventListener(MouseEvent.MOUSE_DOWN, StartDragging);

		display.addEventListener(CEvent.ENTER_FRAME, OnDragging);

		currentFunction = _currentFunction;

		roundingValue = _roundingValue;

		// Starts on frame 100, while currentValue stays 0 until a drag or ChangeValue.
		display.gotoAndStop( 100 );
	}
	
	private void StartDragging(CEvent _event) {
		isDragging = true;
		MovieClipOverlayCameraBehaviour.instance.stage.addEventListener(MouseEvent.MOUSE_UP, StopDragging);
	}
	
	private void StopDragging(CEvent _event) {
		isDragging = false;
		MovieClipOverlayCameraBehaviour.instance.stage.removeEventListener(MouseEvent.MOUSE_UP, StopDragging);
	}

	private void OnDragging(CEvent _event) {
		if (isDragging) {
			currentTarget = (MovieClip)_event.currentTarget;
			// mouseX over width is a fraction, e.g. 0.5 gives 50. Positions left or right of the
			// clip fall below 0 or above 100 and are caught by the snapping below.
			currentValue = (int) ( ( currentTarget.mouseX / currentTarget.width ) * 100 );
			// With roundingValue 3, values up to 3 become 1 and values from 97 become 100.
			if ( currentValue <= roundingValue ) {
				currentValue = 1;
			} else if ( currentValue >= 100 - roundingValue ) {
				currentValue = 100;
			}
			display.gotoAndStop( currentValue );
			currentFunction( currentValue );
		}
	}

	public void ChangeValue( int _value ) {
		// 0 is raised to 1 to match the lowest value a drag produces; other values are used as
		// given.
		if ( _value == 0 ) {
			_value = 1;
		}
		currentValue = _value;
		display.gotoAndStop( currentValue );
	}
}
