// Stand-in for the swf files that uniSWF loads: reads the placeholder art `Resources/<swf path>.txt` (one display
// object per line, nesting by tabs: `[text ]<name> [<frameCount>] [<label>:<frame> ...] [@<label>,...] ["<initial text>"]`)
// and builds a symbol's tree. `@<label>,...`: the child is only on those frames of its parent's timeline (a label's frames
// run to the next label); elsewhere it is not visible. Each file is parsed once.
using System;
using System.Collections.Generic;
using pumpkin.text;
using UnityEngine;

namespace pumpkin.display {
	internal static class SwfArt {
		private class Node {
			public bool isText;
			public string name;
			public int frames = 1;
			public List<string> labels = new List<string>();
			public List<int> labelFrames = new List<int>();
			public string text;
			public string[] onLabels;
			public List<Node> children = new List<Node>();
		}

		private static Dictionary<string, Dictionary<string, Node>> files = new Dictionary<string, Dictionary<string, Node>>();

		// linkage = "<swf path>:<symbol>"
		internal static void Build(string linkage, MovieClip mc) {
			int colon = linkage.LastIndexOf(':');
			string path = colon < 0 ? linkage : linkage.Substring(0, colon);
			string symbol = linkage.Substring(colon + 1);
			Dictionary<string, Node> symbols;
			if (!files.TryGetValue(path, out symbols)) {
				TextAsset asset = Resources.Load(path) as TextAsset;
				if (asset == null) {
					Debug.LogError("uniSWF: no placeholder art for '" + path + "'");
				}
				files[path] = symbols = asset == null ? null : Parse(asset.text);
			}
			Node node;
			if (symbols == null) {
				return;
			}
			if (!symbols.TryGetValue(symbol, out node)) {
				Debug.LogError("uniSWF: symbol '" + linkage + "' not found");
				return;
			}
			Fill(mc, node);
		}

		private static void Fill(MovieClip mc, Node node) {
			mc.name = node.name;
			mc.setTimeline(node.frames, node.labels.ToArray(), node.labelFrames.ToArray());
			foreach (Node child in node.children) {
				DisplayObject o;
				if (child.isText) {
					TextField txt = new TextField();
					txt.name = child.name;
					txt.text = child.text;
					o = txt;
				} else {
					MovieClip childClip = new MovieClip();
					Fill(childClip, child);
					o = childClip;
				}
				if (child.onLabels != null) {
					o.onFrames = new HashSet<int>();
					foreach (string label in child.onLabels) {
						int start = node.labelFrames[node.labels.IndexOf(label)], end = node.frames;
						foreach (int f in node.labelFrames) {
							if (f > start && f <= end) {
								end = f - 1;
							}
						}
						for (int f = start; f <= end; f++) {
							o.onFrames.Add(f);
						}
					}
				}
				mc.addChild(o);
			}
		}

		private static Dictionary<string, Node> Parse(string content) {
			Dictionary<string, Node> symbols = new Dictionary<string, Node>();
			List<Node> stack = new List<Node>();
			foreach (string rawLine in content.Split('\n')) {
				string line = rawLine.TrimEnd('\r', ' ');
				string trimmed = line.TrimStart('\t', ' ');
				if (trimmed.Length == 0 || trimmed.StartsWith("#")) {
					continue;
				}
				int depth = 0;
				while (line[depth] == '\t') {
					depth++;
				}
				if (depth > stack.Count) {
					Debug.LogError("uniSWF art: line indented too deep: " + trimmed);
					continue;
				}
				Node node = ParseLine(trimmed);
				if (depth == 0) {
					symbols[node.name] = node;
				} else {
					stack[depth - 1].children.Add(node);
				}
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(node);
			}
			return symbols;
		}

		private static Node ParseLine(string line) {
			Node node = new Node();
			int quote = line.IndexOf('"');
			if (quote >= 0) {
				int end = line.LastIndexOf('"');
				node.text = end > quote ? line.Substring(quote + 1, end - quote - 1) : line.Substring(quote + 1);
				line = line.Substring(0, quote);
			}
			string[] tokens = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			int i = 0;
			if (tokens[0] == "text" && tokens.Length > 1) {
				node.isText = true;
				i = 1;
			}
			node.name = tokens[i];
			int frameCount = 1;
			for (i++; i < tokens.Length; i++) {
				int colon = tokens[i].LastIndexOf(':');
				int n;
				if (tokens[i].StartsWith("@")) {
					node.onLabels = tokens[i].Substring(1).Split(',');
				} else if (colon > 0 && int.TryParse(tokens[i].Substring(colon + 1), out n)) {
					node.labels.Add(tokens[i].Substring(0, colon));
					node.labelFrames.Add(n);
					frameCount = Math.Max(frameCount, n);
				} else if (int.TryParse(tokens[i], out n)) {
					node.frames = n;
				} else {
					Debug.LogError("uniSWF art: cannot read '" + tokens[i] + "' in line: " + line);
				}
			}
			node.frames = Math.Max(node.frames, frameCount);
			return node;
		}
	}
}
