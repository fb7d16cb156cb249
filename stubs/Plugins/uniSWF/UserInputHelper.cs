// Stand-in for uniSWF's pumpkin.ui.UserInputHelper: delivers the host's input (a player's finger and keys) to the
// uniSWF stage. The host queues input with the static methods below; handleUserInput() (CrossPlatformMenu.Update,
// every frame) delivers what is queued, in order (a tap's MOUSE_UP comes a frame after its MOUSE_DOWN).
//   UserInputHelper.Click(string name, float at = 0.5f)  MOUSE_DOWN, then next frame MOUSE_UP, CLICK on the object
//   UserInputHelper.Press(string name, float at = 0.5f)  MOUSE_DOWN (finger held down)
//   UserInputHelper.Release(string name)                 MOUSE_UP, then CLICK (finger lifted)
//   UserInputHelper.Type(string name, string text)       FocusEvent.FOCUS_IN on the TextField, its text set to `text`
//                                                        (only validChars, at most maxChars), then CEvent.CHANGE on it
//   UserInputHelper.Key(KeyCode key)                     KeyboardEvent.KEY_DOWN on the stage
//   UserInputHelper.Find(DisplayObjectContainer root, string name)  the object a name addresses, or null
// A name is an object name or a dotted path ("obj_item1.btn_equip"): each part is searched among the visible
// descendants of the previous match, topmost first (later children first, depth-first). Mouse events go to the object
// (or, if an ancestor has mouseChildrenEnabled = false, to that ancestor; if it has mouseEnabled = false, to its parent)
// and bubble up its parents to the stage, with currentTarget = the object whose listener runs. `at` (0..1) is where
// across the object the finger is: mouseX = at * width on the target and its parents.
using System;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

namespace pumpkin.ui {
	public class UserInputHelper {
		private static Queue<Action<Stage>> pending = new Queue<Action<Stage>>();

		private Stage stage;

		public UserInputHelper(Stage stage) {
			this.stage = stage;
		}

		public void handleUserInput() {
			while (pending.Count > 0) {
				Action<Stage> input = pending.Dequeue();
				if (input == null) {
					break;
				}
				input(stage);
			}
		}

		public static void Click(string name, float at = 0.5f) {
			pending.Enqueue(s => Mouse(s, name, at, MouseEvent.MOUSE_DOWN));
			pending.Enqueue(null);
			pending.Enqueue(s => Mouse(s, name, at, MouseEvent.MOUSE_UP, MouseEvent.CLICK));
		}

		public static void Press(string name, float at = 0.5f) {
			pending.Enqueue(s => Mouse(s, name, at, MouseEvent.MOUSE_DOWN));
		}

		public static void Release(string name) {
			pending.Enqueue(s => Mouse(s, name, float.NaN, MouseEvent.MOUSE_UP, MouseEvent.CLICK));
		}

		public static void Type(string name, string text) {
			pending.Enqueue(s => {
				TextField field = Find(s, name) as TextField;
				if (field == null) {
					Debug.LogWarning("UserInputHelper: no visible text field '" + name + "'");
					return;
				}
				field.dispatchEvent(new FocusEvent(FocusEvent.FOCUS_IN));
				field.text = field.filterTyped(text);
				field.dispatchEvent(new CEvent(CEvent.CHANGE));
			});
		}

		public static void Key(KeyCode key) {
			pending.Enqueue(s => s.dispatchEvent(new KeyboardEvent(KeyboardEvent.KEY_DOWN, key)));
		}

		public static DisplayObject Find(DisplayObjectContainer root, string name) {
			return Search(root, name.Split('.'), 0);
		}

		private static DisplayObject Search(DisplayObject node, string[] parts, int index) {
			DisplayObjectContainer container = node as DisplayObjectContainer;
			if (container == null) {
				return null;
			}
			for (int i = container.numChildren - 1; i >= 0; i--) {
				DisplayObject child = container.getChildAt<DisplayObject>(i);
				if (!child.visible) {
					continue;
				}
				DisplayObject found = child.name == parts[index] ? (index == parts.Length - 1 ? child : Search(child, parts, index + 1)) : null;
				if (found == null) {
					found = Search(child, parts, index);
				}
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		private static void Mouse(Stage stage, string name, float at, params string[] types) {
			DisplayObject target = Find(stage, name);
			if (target == null) {
				Debug.LogWarning("UserInputHelper: no visible object '" + name + "'");
				return;
			}
			for (DisplayObjectContainer p = target.parent; p != null; p = p.parent) {
				Sprite sprite = p as Sprite;
				if (sprite != null && !sprite.mouseChildrenEnabled) {
					target = sprite;
				}
			}
			while (target is Sprite && !((Sprite)target).mouseEnabled && target.parent != null) {
				target = target.parent;
			}
			if (!float.IsNaN(at)) {
				for (DisplayObject o = target; o != null; o = o.parent) {
					o.mouseX = at * o.width;
				}
			}
			foreach (string type in types) {
				MouseEvent e = new MouseEvent(type);
				e.target = target;
				for (DisplayObject o = target; o != null; o = o.parent) {
					o.dispatchEvent(e);
				}
			}
		}
	}
}
