// Stand-in for 2D Toolkit's tk2dTextMesh: keeps its text and colour (there is no mesh to rebuild on Commit).
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text { get; set; }
	public Color color { get; set; } = new Color(1, 1, 1, 1);

	public void Commit() {
	}
}
