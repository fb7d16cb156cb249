/*
 * Wraps a movie clip as a toggle whose timeline holds frame ranges labelled "on", "off" and
 * "locked". Pressing plays the current state's range forward one frame per ENTER_FRAME, and
 * releasing rewinds it. A click flips the state between on and off and jumps to the end of the new
 * range. The ranges are read once in the constructor, and the Set methods swap which range the
 * frame handlers use while adding or removing mouse listeners.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;
using UnityEngine;

public class AnimatedToggle : BUFAsset {
	public TextField txt_label;

	private const string ON = "on";
	private const string OFF = "off";
	private const string LOCKED = "locked";

	private int 	onStart;
	private int 	onEnd;
	private int 	offStart;
	private int 	offEnd;
	private int 	currentStart;
	private int 	currentEnd;
	public string 	currentState;

	public AnimatedToggle(MovieClip mc) : base(mc) {
		InitFrameLabels();
		// Starts in the on state, which also jumps to the "on" label and enables mouse handling
		// before the label field is looked up.
		SetON();
		txt_label = display.getChildByName<TextField>("txt_label");
	}

	private void InitFrameLabels() {
		int frameLabel = display.getFrameLabel(LOCKED);
		// The off range ends just before the "locked" label. A result of 0 is treated as no such
		// label, so the range then runs to the last frame; e.g. locked at 21 gives offEnd 20.
		offEnd = frameLabel == 0 ? display.totalFrames : frameLabel - 1;
		offStart = display.getFrameLabel(OFF);
		onStart = display.getFrameLabel(ON);
		// The on range is taken to end directly before the "off" label; e.g. off at 11 makes onEnd
		// 10.
		onEnd = offStart - 1;
	}

	public void SetON() {
		currentState = ON;
		currentStart = onStart;
		currentEnd = onEnd;
		ActivateMouse();
	}

	public void SetOFF() {
		currentState = OFF;
		currentStart = offStart;
		currentEnd = offEnd;
		ActivateMouse();
	}

	public void SetLocked() {
		currentState = LOCKED;
		// The zero bounds are not read while locked, because DeactivateMouse also removes both
		// frame handlers.
		currentStart = 0;
		currentEnd = 0;
		DeactivateMouse();
	}

	public void ActivateMouse() {
		display.gotoAndStop(currentState);
		display.buttonMode = true;
		display.addEventListener(MouseEvent.MOUSE_DOWN, OnMouseOver);
		display.addEventListener(MouseEvent.MOUSE_UP, OnMouseOut);
		display.addEventListener(MouseEvent.CLICK, OnMouseClick);
	}

	public void DeactivateMouse() {
		display.gotoAndStop(currentState);
		display.buttonMode = false;
		display.removeEventListener(MouseEvent.MOUSE_DOWN, OnMouseOver);
		display.removeEventListener(MouseEvent.MOUSE_UP, OnMouseOut);
		display.removeEventListener(MouseEvent.CLICK, OnMouseClick);
		// Stops any forward or rewind playback in progress so the clip stays on the locked label.
		display.removeEventListener(CEvent.ENTER_FRAME, OnRewind);
		display.removeEventListener(CEvent.ENTER_FRAME, OnForward);
	}

	public void registerToBridge( BridgeInputMobile.BUTTON button ) {
		Singletons.bridgeInputMobile.RegisterButton( display, button );
	}

	public void unregisterToBridge( BridgeInputMobile.BUTTON button ) {
		Singletons.bridgeInputMobile.UnregisterButton( display );
	}

	//		OVERS

	private void OnMouseOver(CEvent e) {
		// Adding one direction and removing the other keeps at most one of them running per frame.
		display.addEventListener(CEvent.ENTER_FRAME, OnForward);
		display.removeEventListener(CEvent.ENTER_FRAME, OnRewind);
	}

	private void OnMouseOut(CEvent e) {
		display.addEventListener(CEvent.ENTER_FRAME, OnRewind);
		display.removeEventListener(CEvent.ENTER_FRAME, OnForward);
	}

    //		UPDATES

	private void OnForward(CEvent e) {
		// Stops at currentEnd so playback never runs into the next state's frames.
		if (display.currentFrame < currentEnd) {
			display.gotoAndStop(display.currentFrame + 1);
		}
	}

	private void OnRewind(CEvent e) {
		if (display.currentFrame > currentStart) {
			display.gotoAndStop(display.currentFrame - 1);
		}
	}

	//		CLICKS

	private void OnMouseClick(CEvent e) {
		// Only on and off flip; any other state is left as it is.
		if (currentState == ON) {
			SetOFF();
		}
		else if (currentState == OFF) {
			SetON();
		}
		// After the Set call, currentEnd belongs to the new state, so clicking while on shows
		// offEnd.
		display.gotoAndStop(currentEnd);
	}
}
