// Stand-in for uniSWF's MovieClipOverlayCameraBehaviour (and its base PumpkinBehaviour): the component that owns the
// uniSWF stage. The host adds it to a GameObject; each Update advances the playing clips on the stage and sends
// ENTER_FRAME (uniSWF's own frame, not scaled by Time.timeScale).
using pumpkin.display;
using UnityEngine;

public class PumpkinBehaviour : MonoBehaviour {
}

public class MovieClipOverlayCameraBehaviour : PumpkinBehaviour {
	public static MovieClipOverlayCameraBehaviour instance { get; private set; }

	public bool enableMouse = true;
	public bool enableMouseOver = true;
	public Vector2 stageScale = new Vector2(1, 1);

	private Stage stageRoot = new Stage();

	public Stage stage { get { return stageRoot; } }

	protected void Awake() {
		instance = this;
	}

	protected void Update() {
		stageRoot.enterFrame();
	}

	protected void OnDestroy() {
		if (instance == this) {
			instance = null;
		}
	}
}
