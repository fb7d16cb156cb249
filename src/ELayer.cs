/*
 * Static display layers under the overlay stage: one container holds VIEW, PROMPT, WAITER and
 * SCALE_BARS, added in that order so later layers draw on top. Init needs
 * MovieClipOverlayCameraBehaviour.instance to exist and sets IsInit when done.
 */
using pumpkin.display;
using pumpkin.events;
using UnityEngine;

public class ELayer {
	public static DisplayObjectContainer VIEW;
	public static DisplayObjectContainer PROMPT;
	public static DisplayObjectContainer WAITER;
	public static DisplayObjectContainer SCALE_BARS;

	private static DisplayObjectContainer container;

	public static Stage stage;

	public static bool IsInit;
	
	public ELayer() {}

	public static void Init() {

		container 	= new DisplayObjectContainer();
		VIEW 		= new DisplayObjectContainer();
		PROMPT 		= new DisplayObjectContainer();
		WAITER 		= new DisplayObjectContainer();
		SCALE_BARS 	= new DisplayObjectContainer();

		//		CREATION

		stage = MovieClipOverlayCameraBehaviour.instance.stage;

		stage.addChild(container);

		container.addChild(VIEW);
		container.addChild(PROMPT);
		container.addChild(WAITER);

		container.addChild(SCALE_BARS);

		IsInit = true;
	}

	/// <summary>
	/// SCALE_BARS stays at the origin so the letterbox bars keep covering the screen edges while
	/// the content layers shift.
	/// </summary>
	public static void UpdatePositions(float x, float y) {
		VIEW.x 		= x;
		VIEW.y 		= y;
		PROMPT.x 	= x;
		PROMPT.y 	= y;
		WAITER.x 	= x;
		WAITER.y 	= y;
	}
}
