/*
 * Drives a btn_* MovieClip as a button that animates on touch. A press starts an ENTER_FRAME
 * listener that steps one frame forward each frame, and a release or leave swaps it for one that
 * steps back toward frame 1. Locking stops both listeners, shows the locked frame and turns mouse
 * input off. The label is recolored only after SetTextColor has supplied colors.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

// A btn_* clip: plays forward while pressed and back when released; "locked" frame when locked
public class AnimatedButton : BUFAsset {
	public TextField txt_label;

	private const string LOCKED = "locked";

	private int 	lockedFrame;
	private int 	normalEnd;
	private bool 	isLocked;
	private string 	soundId;

	private bool 	hasTextColor;
	private Color 	normalColor;
	private Color 	overColor;
	private Color 	lockedColor;

	public AnimatedButton(MovieClip mc) : base(mc) {
		lockedFrame = display.getFrameLabel(LOCKED);
		// Without a "locked" label (a frame number of 0 is taken as none), every frame is
		// playable; with one, the animation stops just before it, e.g. 10 frames with "locked" at
		// 8 give normalEnd 7.
		normalEnd = lockedFrame == 0 ? display.totalFrames : lockedFrame - 1;
		txt_label = display.getChildByName<TextField>("txt_label");
		display.addEventListener(MouseEvent.MOUSE_DOWN, OnMouseDown);
		display.addEventListener(MouseEvent.MOUSE_UP, OnMouseUp);
		// Leaving counts as a release, so dragging off a pressed button rewinds it.
		display.addEventListener(MouseEvent.MOUSE_LEAVE, OnMouseUp);
		display.addEventListener(MouseEvent.CLICK, OnMouseClick);
		setNormal();
	}

	public void setSound(string audioId) {
		soundId = audioId;
	}

	public void setLocked() {
		isLocked = true;
		StopAnimation();
		// With no locked label the button rests on frame 1 instead, but still takes no input.
		display.gotoAndStop(lockedFrame == 0 ? 1 : lockedFrame);
		display.buttonMode = false;
		display.mouseEnabled = false;
		ApplyTextColor(lockedColor);
	}

	public void setNormal() {
		isLocked = false;
		StopAnimation();
		display.gotoAndStop(1);
		display.buttonMode = true;
		display.mouseEnabled = true;
		ApplyTextColor(normalColor);
	}

	public void SetTextColor(Color normal, Color over, Color locked) {
		hasTextColor = true;
		normalColor = normal;
		overColor = over;
		lockedColor = locked;
		// Before this call, hasTextColor is false, so the constructor's setNormal and every later
		// state change leave the label's color untouched.
		ApplyTextColor(isLocked ? lockedColor : normalColor);
	}

	public void registerToBridge( BridgeInputMobile.BUTTON button ) {
		Singletons.bridgeInputMobile.RegisterButton( display, button );
	}

	public void unregisterToBridge( BridgeInputMobile.BUTTON button ) {
		Singletons.bridgeInputMobile.UnregisterButton( display );
	}

	private void ApplyTextColor(Color color) {
		if (hasTextColor && txt_label != null) {
			txt_label.colorTransform = color;
		}
	}

	private void StopAnimation() {
		display.removeEventListener(CEvent.ENTER_FRAME, OnForward);
		display.removeEventListener(CEvent.ENTER_FRAME, OnRewind);
	}

	//		PRESS / RELEASE

	private void OnMouseDown(CEvent e) {
		if (isLocked) {
			return;
		}
		display.removeEventListener(CEvent.ENTER_FRAME, OnRewind);
		display.addEventListener(CEvent.ENTER_FRAME, OnForward);
		ApplyTextColor(overColor);
	}

	private void OnMouseUp(CEvent e) {
		if (isLocked) {
			return;
		}
		display.removeEventListener(CEvent.ENTER_FRAME, OnForward);
		display.addEventListener(CEvent.ENTER_FRAME, OnRewind);
		ApplyTextColor(normalColor);
	}

	private void OnForward(CEvent e) {
		// The animation only moves one frame per ENTER_FRAME, and it holds at normalEnd rather
		// than looping or playing into the locked frame.
		if (display.currentFrame < normalEnd) {
			display.gotoAndStop(display.currentFrame + 1);
		}
	}

	private void OnRewind(CEvent e) {
		if (display.currentFrame > 1) {
			display.gotoAndStop(display.currentFrame - 1);
		}
	}

	private void OnMouseClick(CEvent e) {
		if (!isLocked && soundId != null) {
			AudioController.Play(soundId);
		}
	}
}
