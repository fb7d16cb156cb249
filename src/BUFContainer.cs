/*
 * Loads a movie clip by linkage and builds a lookup of named descendants keyed by dotted path,
 * wrapping "btn_" children as AnimatedButton and "tgl_" children as AnimatedToggle, so subclasses
 * can fetch them through the Get methods. PlayIn and PlayOut play the "IN" and "OUT" timeline
 * labels while fading an optional blocker on the PROMPT layer. Close raises the static closing
 * event, which the view and prompt managers handle by disposing and detaching the container.
 */
using System;
using System.Collections;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

public class BUFContainer : MovieClip, IDisposable {
	public delegate void OnClose( BUFContainer currentContainer );
	/// <summary>
	/// Static, so every subscriber hears about every container that closes and must compare the
	/// argument with its own containers.
	/// </summary>
	public static event OnClose OnClosingHandler;
	
	private const string IN = "IN";
	private const string IDLE = "IDLE";
	private const string OUT = "OUT";
	private const float BLOCKER_MAX_ALPHA = 1;

	/// <summary>
	/// Keys are dotted paths such as "mc_panel.btn_ok"; values are a MovieClip, TextField,
	/// AnimatedButton or AnimatedToggle.
	/// </summary>
	protected Hashtable childMovieClip = new Hashtable();
	protected object[] data;
	
	private MovieClip blocker;

	private bool usingBlocker;
	private float frameIn;
	private float frameIdle;
	private float frameOut;
	private float blockerAlphaFrameRatio;

	public BUFContainer( string linkage, bool useBlocker = false ):base( linkage ) {

		// Without the overlay camera instance the blocker, child table and frame labels are all
		// left unset.
		if (MovieClipOverlayCameraBehaviour.instance == null) {
			return;
		}

		usingBlocker = useBlocker;

		if (useBlocker) {
			blocker = new MovieClip( "BUF/swf/blocker.swf:blocker" );
			blocker.visible = false;
			
			ELayer.PROMPT.addChild( blocker );
		}
		
		// The root itself is not stored, so its children get paths with no prefix.
		ParseChilds( string.Empty, this, false );
		
		frameIn = getFrameLabel( IN );
		frameIdle = getFrameLabel( IDLE );
		frameOut = getFrameLabel( OUT );
	}

	public virtual void Dispose() {
		if (blocker != null && blocker.parent == ELayer.PROMPT) {
			ELayer.PROMPT.removeChild( blocker );
		}
	}

	public virtual void SetData(params object[] aData) {
		this.data = aData;
	}

	private void ParseChilds(string _parentPath, MovieClip _mcParent, bool _addCurrentToTable = true) {
		// add current child
		if (_addCurrentToTable) {
			// Hashtable.Add throws on an existing key, so two children resolving to the same path
			// make construction fail.
			childMovieClip.Add(_parentPath, _mcParent);
		}

		// get all children
		for (int i = 0; i < _mcParent.numChildren; i++) {
			MovieClip currentChild = _mcParent.getChildAt<MovieClip>(i);

			if (currentChild != null && currentChild.name != null) {
				if (currentChild.name.StartsWith("mc_")) {
					// Path join: an empty parent gives just the child name, otherwise
					// "parent.child".
					ParseChilds(_parentPath + (_parentPath == string.Empty ? string.Empty : ".") + currentChild.name, currentChild);
				}
				else if (currentChild.name.StartsWith("btn_")) {
					AnimatedButton animatedButton = new AnimatedButton(currentChild);
					childMovieClip.Add(_parentPath + (_parentPath == string.Empty ? string.Empty : ".") + currentChild.name, animatedButton);
					if (animatedButton.txt_label != null) {
						// Recurses to pick up text fields and nested items under the button's path
						// without storing the button clip a second time.
						ParseChilds(_parentPath + (_parentPath == string.Empty ? string.Empty : ".") + currentChild.name, currentChild, false);
					}
				}
				else if (currentChild.name.StartsWith("tgl_")) {
					AnimatedToggle animatedToggle = new AnimatedToggle(currentChild);
					childMovieClip.Add(_parentPath + (_parentPath == string.Empty ? string.Empty : ".") + currentChild.name, animatedToggle);
				}
				else if (currentChild.name == "container") {
					// A child named "container" adds no path segment: its children are stored
					// under the parent's path.
					ParseChilds(_parentPath, currentChild, false);
				}
				else if (currentChild.name.StartsWith("obj_")) {
					childMovieClip.Add(_parentPath + (_parentPath == string.Empty ? string.Empty : ".") + currentChild.name, currentChild);
				}
			}

			// The same index is also tried as a TextField, since each getChildAt<T> call asks for
			// one type.
			TextField txt = _mcParent.getChildAt<TextField>(i);
			// Contains rather than StartsWith, so "txt_" anywhere in the name matches.
			if (txt != null && txt.name != null && txt.name.Contains("txt_")) {
				childMovieClip.Add(_parentPath + (_parentPath == string.Empty ? string.Empty : ".") + txt.name, txt);
			}

		}
	}

	public MovieClip GetMC(string _movieClipName) {
		if (childMovieClip.ContainsKey(_movieClipName)) {
			// "as" yields null with no error logged when the entry under that name is of another
			// kind.
			return childMovieClip[_movieClipName] as MovieClip;
		}
		Debug.LogError("The movie clip '" + _movieClipName + "' doesn't exist");
		return null;
	}

	public TextField GetTXT(string _textFieldName) {
		if (childMovieClip.ContainsKey(_textFieldName)) {
			return childMovieClip[_textFieldName] as TextField;
		}
		Debug.LogError("The text field '" + _textFieldName + "' doesn't exist");
		return null;
	}

	public AnimatedButton GetButton(string _animatedButtonName) {
		if (childMovieClip.ContainsKey(_animatedButtonName)) {
			return childMovieClip[_animatedButtonName] as AnimatedButton;
		}
		Debug.LogError("The animated button '" + _animatedButtonName + "' doesn't exist");
		return null;
	}

	public AnimatedToggle GetToggle(string _toggleName) {
		if (childMovieClip.ContainsKey(_toggleName)) {
			return childMovieClip[_toggleName] as AnimatedToggle;
		}
		Debug.LogError("The animated toggle '" + _toggleName + "' doesn't exist");
		return null;
	}

	//		IN / OUT

	public void PlayIn() {

		if (usingBlocker) {
			// Alpha step per frame so the blocker reaches full opacity on the frame before IDLE;
			// e.g. IN at 1 and IDLE at 11 gives 1/9.
			blockerAlphaFrameRatio = BLOCKER_MAX_ALPHA / (frameIdle - 1 - frameIn);
			blocker.visible = true;
		}

		addEventListener(CEvent.ENTER_FRAME, OnPlayIn);
		gotoAndPlay(IN);
	}

	private void OnPlayIn(CEvent e) {

		if (usingBlocker) {
			// Uses currentFrame - 1 so frame 1 gives alpha 0.
			blocker.alpha = blockerAlphaFrameRatio * (currentFrame - 1);
		}

		// Stops on the first IDLE frame and drops this handler.
		if (currentLabel == IDLE) {
			removeEventListener(CEvent.ENTER_FRAME, OnPlayIn);
			stop();
		}
	}

	//-------------------
	public void PlayOut(EventDispatcher.EventCallback callbackMethod) {
		
		if (usingBlocker) {
			// E.g. OUT at 31 with 40 total frames gives a step of 1/9.
			blockerAlphaFrameRatio = BLOCKER_MAX_ALPHA / (totalFrames - frameOut);
			blocker.visible = true;
		}


		// The caller's callback stays on ENTER_FRAME; OnPlayOut removes only itself.
		addEventListener(CEvent.ENTER_FRAME, callbackMethod);
		addEventListener(CEvent.ENTER_FRAME, OnPlayOut);
		gotoAndPlay(OUT);
	}

	private void OnPlayOut(CEvent e) {

		if (usingBlocker) {
			// Alpha reaches 0 on the last frame, where the blocker is also hidden.
			blocker.alpha = blockerAlphaFrameRatio * (totalFrames - currentFrame);
			if (currentFrame == totalFrames) {
				blocker.visible = false;
			}
		}

		if (currentFrame == totalFrames) {
			removeEventListener(CEvent.ENTER_FRAME, OnPlayOut);
			stop();
		}
	}

	// Closing
	
	protected void Close() {
		OnClosingHandler( this );
	}
}
