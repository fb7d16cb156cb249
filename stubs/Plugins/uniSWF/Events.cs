// Stand-in for uniSWF's pumpkin.events (CEvent, MouseEvent, KeyboardEvent, FocusEvent, EventDispatcher):
// listeners by event type, called in the order they were added; adding the same listener twice adds it once (as Flash).
using System.Collections.Generic;
using UnityEngine;

namespace pumpkin.events {
	public class CEvent {
		public const string ENTER_FRAME = "enterFrame";
		// Not in uniSWF: dispatched on a TextField after the host typed into it (UserInputHelper.Type), as Flash's Event.CHANGE.
		public const string CHANGE = "change";

		public string type;
		public bool bubbles;
		public object target;
		public object currentTarget;

		public CEvent(string type, bool bubbles = false) {
			this.type = type;
			this.bubbles = bubbles;
		}
	}

	public class MouseEvent : CEvent {
		public const string CLICK = "click";
		public const string MOUSE_DOWN = "mouseDown";
		public const string MOUSE_UP = "mouseUp";
		public const string MOUSE_LEAVE = "mouseLeave";

		public MouseEvent(string type, bool bubbles = true) : base(type, bubbles) {}
	}

	public class KeyboardEvent : CEvent {
		public const string KEY_DOWN = "keyDown";

		public KeyCode keyCode;

		public KeyboardEvent(string type, KeyCode keyCode) : base(type, true) {
			this.keyCode = keyCode;
		}
	}

	public class FocusEvent : CEvent {
		public const string FOCUS_IN = "focusIn";

		public FocusEvent(string type) : base(type, true) {}
	}

	public class EventDispatcher {
		public delegate void EventCallback(CEvent e);

		private Dictionary<string, List<EventCallback>> listeners;

		public bool addEventListener(string type, EventCallback callback) {
			if (listeners == null) {
				listeners = new Dictionary<string, List<EventCallback>>();
			}
			List<EventCallback> list;
			if (!listeners.TryGetValue(type, out list)) {
				listeners[type] = list = new List<EventCallback>();
			}
			if (list.Contains(callback)) {
				return false;
			}
			list.Add(callback);
			return true;
		}

		public bool removeEventListener(string type, EventCallback callback) {
			List<EventCallback> list;
			return listeners != null && listeners.TryGetValue(type, out list) && list.Remove(callback);
		}

		public bool hasEventListener(string type) {
			List<EventCallback> list;
			return listeners != null && listeners.TryGetValue(type, out list) && list.Count > 0;
		}

		internal void removeAllListeners() {
			listeners = null;
		}

		// Calls this object's listeners of e.type with e.currentTarget = this (a listener removed meanwhile is skipped).
		public bool dispatchEvent(CEvent e) {
			if (e.target == null) {
				e.target = this;
			}
			List<EventCallback> list;
			if (listeners == null || !listeners.TryGetValue(e.type, out list) || list.Count == 0) {
				return false;
			}
			foreach (EventCallback callback in list.ToArray()) {
				if (list.Contains(callback)) {
					e.currentTarget = this;
					callback(e);
				}
			}
			return true;
		}
	}
}
