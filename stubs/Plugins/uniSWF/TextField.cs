// Stand-in for uniSWF's pumpkin.text.TextField: a text holder in the display tree (no drawing).
using pumpkin.display;

namespace pumpkin.text {
	public class TextField : Sprite {
		private string content = "";

		public string text {
			get { return content; }
			set { content = value ?? ""; }
		}

		// 0 = no limit.
		public int maxChars { get; set; }
		// Characters a user may type; null or empty = any.
		public string validChars { get; set; }

		// 1 + the number of line breaks.
		public float numLines {
			get { return content.Split('\n').Length; }
		}

		// What typing `typed` leaves in the field: only valid characters, at most maxChars of them.
		internal string filterTyped(string typed) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in typed ?? "") {
				if ((string.IsNullOrEmpty(validChars) || validChars.IndexOf(c) >= 0) && (maxChars <= 0 || sb.Length < maxChars)) {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
