// Stand-in for uniSWF's pumpkin.display (DisplayObject, DisplayObjectContainer, Sprite, MovieClip, Stage): a display
// tree without drawing. A MovieClip made from a linkage gets its children, frame count and labels from the placeholder
// art (see SwfArt.cs); a playing clip moves one frame per engine frame (Stage.enterFrame, run by the overlay camera).
using System;
using System.Collections.Generic;
using pumpkin.events;
using UnityEngine;

namespace pumpkin.display {
	public class DisplayObject : EventDispatcher {
		// Placeholder art has no size: every object is 100 x 100 at scale 1.
		private const float SIZE = 100;

		public string name;
		public DisplayObjectContainer parent { get; internal set; }
		public float x { get; set; }
		public float y { get; set; }
		public float scaleX { get; set; } = 1;
		public float scaleY { get; set; } = 1;
		public float width { get { return SIZE * scaleX; } set { scaleX = value / SIZE; } }
		public float height { get { return SIZE * scaleY; } set { scaleY = value / SIZE; } }
		public float alpha { get; set; } = 1;
		// Not visible either while its parent clip is on a frame it is not on (onFrames, from the art; null: every frame).
		public bool visible {
			get { return shown && (onFrames == null || !(parent is MovieClip) || onFrames.Contains(((MovieClip)parent).currentFrame)); }
			set { shown = value; }
		}
		private bool shown = true;
		internal HashSet<int> onFrames;
		public Color colorTransform { get; set; } = new Color(1, 1, 1, 1);
		// Set by UserInputHelper from the point of a press (fraction `at` of the width).
		public float mouseX { get; internal set; }

		public DisplayObject getChildByName(string name) {
			return getChildByName<DisplayObject>(name);
		}

		public T getChildByName<T>(string name) where T : DisplayObject {
			DisplayObjectContainer container = this as DisplayObjectContainer;
			if (container != null) {
				foreach (DisplayObject child in container.children) {
					if (child.name == name) {
						return child as T;
					}
				}
			}
			return null;
		}

		public T getChildAt<T>(int index) where T : DisplayObject {
			DisplayObjectContainer container = this as DisplayObjectContainer;
			return container != null && index >= 0 && index < container.children.Count ? container.children[index] as T : null;
		}

		// A detached copy of this object (and, for containers, of its children), without listeners.
		internal virtual DisplayObject deepCopy() {
			DisplayObject copy = (DisplayObject)MemberwiseClone();
			copy.parent = null;
			copy.removeAllListeners();
			return copy;
		}
	}

	public class DisplayObjectContainer : DisplayObject {
		internal List<DisplayObject> children = new List<DisplayObject>();

		public int numChildren { get { return children.Count; } }

		// Adds on top of the other children (moving the child from its former parent).
		public void addChild(DisplayObject child) {
			if (child.parent != null) {
				child.parent.removeChild(child);
			}
			children.Add(child);
			child.parent = this;
		}

		public void removeChild(DisplayObject child) {
			if (child != null && child.parent == this) {
				children.Remove(child);
				child.parent = null;
			}
		}

		internal override DisplayObject deepCopy() {
			DisplayObjectContainer copy = (DisplayObjectContainer)base.deepCopy();
			copy.children = new List<DisplayObject>();
			foreach (DisplayObject child in children) {
				copy.addChild(child.deepCopy());
			}
			return copy;
		}
	}

	public class Sprite : DisplayObjectContainer {
		public bool mouseEnabled = true;
		public bool mouseChildrenEnabled = true;
		public bool buttonMode { get; set; }
	}

	public class MovieClip : Sprite {
		private string linkage;
		private int frames = 1;
		private string[] labels = new string[0];
		private int[] labelFrames = new int[0];
		private int frame = 1;
		private bool playing;

		public MovieClip() {}

		public MovieClip(string linkage) {
			this.linkage = linkage;
			SwfArt.Build(linkage, this);
		}

		public int currentFrame { get { return frame; } }
		public int totalFrames { get { return frames; } }
		public bool isPlaying { get { return playing; } }

		// The latest label at or before the current frame (null if none), as in Flash.
		public string currentLabel {
			get {
				string label = null;
				int best = 0;
				for (int i = 0; i < labels.Length; i++) {
					if (labelFrames[i] <= frame && labelFrames[i] >= best) {
						best = labelFrames[i];
						label = labels[i];
					}
				}
				return label;
			}
		}

		// The frame number of the label, 0 if absent.
		public int getFrameLabel(string label) {
			int i = Array.IndexOf(labels, label);
			return i < 0 ? 0 : labelFrames[i];
		}

		public void play() {
			playing = true;
		}

		public void stop() {
			playing = false;
		}

		public void gotoAndPlay(object to) {
			goTo(to);
			playing = true;
		}

		public void gotoAndStop(object to) {
			goTo(to);
			playing = false;
		}

		// A new clip of the same symbol, or a deep copy for a clip not made from a linkage.
		public MovieClip newInstance() {
			return linkage != null ? new MovieClip(linkage) : (MovieClip)deepCopy();
		}

		internal void setTimeline(int frameCount, string[] frameLabels, int[] frameNumbers) {
			frames = Math.Max(1, frameCount);
			labels = frameLabels;
			labelFrames = frameNumbers;
			frame = 1;
		}

		// One engine frame: a playing clip moves to its next frame, back to 1 after the last.
		internal void advance() {
			if (playing) {
				frame = frame < frames ? frame + 1 : 1;
			}
		}

		private void goTo(object to) {
			string label = to as string;
			int target = label != null ? getFrameLabel(label) : Convert.ToInt32(to);
			if (label != null && target == 0) {
				Debug.LogWarning("MovieClip '" + name + "': frame label '" + label + "' not found");
				return;
			}
			frame = Math.Min(Math.Max(target, 1), frames);
		}
	}

	public class Stage : DisplayObjectContainer {
		internal Stage() {
			name = "stage";
		}

		// Advances every playing MovieClip on the stage, then sends ENTER_FRAME to every object on it.
		internal void enterFrame() {
			List<DisplayObject> all = new List<DisplayObject>();
			collect(this, all);
			foreach (DisplayObject o in all) {
				MovieClip mc = o as MovieClip;
				if (mc != null) {
					mc.advance();
				}
			}
			foreach (DisplayObject o in all) {
				if (o.hasEventListener(CEvent.ENTER_FRAME)) {
					o.dispatchEvent(new CEvent(CEvent.ENTER_FRAME));
				}
			}
		}

		private static void collect(DisplayObject o, List<DisplayObject> all) {
			all.Add(o);
			DisplayObjectContainer container = o as DisplayObjectContainer;
			if (container != null) {
				foreach (DisplayObject child in container.children) {
					collect(child, all);
				}
			}
		}
	}
}
