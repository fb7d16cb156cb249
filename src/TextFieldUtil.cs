using System;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

// Input text fields: the typed text arrives in the field, followed by CEvent.CHANGE on it
public static class TextFieldUtil {

	// Registered fields, with what to do when their text changes (null: nothing more)
	private static Dictionary<TextField, EventDispatcher.EventCallback> registered = new Dictionary<TextField, EventDispatcher.EventCallback>();

	public static void RegisterInputText(TextField tf) {
		Register(tf, null);
	}

	// The dots clip shows one more frame per typed character
	public static void RegisterPasswordInputText(TextField tf, MovieClip dots) {
		Register(tf, e => dots.gotoAndStop(Math.Min(tf.text.Length + 1, dots.totalFrames)));
	}

	public static void RegisterInputNumeric(TextField tf) {
		Register(tf, e => tf.text = new string(Array.FindAll(tf.text.ToCharArray(), c => c >= '0' && c <= '9')));
	}

	public static void UnregisterInputText(TextField tf) {
		EventDispatcher.EventCallback onChange;
		if (registered.TryGetValue(tf, out onChange)) {
			if (onChange != null) {
				tf.removeEventListener(CEvent.CHANGE, onChange);
			}
			registered.Remove(tf);
		}
	}

	private static void Register(TextField tf, EventDispatcher.EventCallback onChange) {
		UnregisterInputText(tf);
		registered[tf] = onChange;
		if (onChange != null) {
			tf.addEventListener(CEvent.CHANGE, onChange);
		}
	}
}
