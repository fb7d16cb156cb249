// Stand-in for EasyTouch (EasyTouch, EasyJoystick, MovingJoystick): no touch screen; the host pushes the virtual
// joystick through the static EasyJoystick.hostAxis (x, y in -1..1). Each Update of an enabled EasyJoystick (whose
// EasyTouch, if any on its GameObject, is enabled too) with a non-zero axis raises On_JoystickMove.
using UnityEngine;

public class MovingJoystick {
	public Vector2 joystickAxis;
}

public class EasyTouch : MonoBehaviour {
	public bool enable = true;
	public bool enable2FingersGesture = true;
}

public class EasyJoystick : MonoBehaviour {
	public enum DynamicArea { Left }
	public enum InteractionType { EventNotification }

	public delegate void JoystickMoveHandler(MovingJoystick move);
	public static event JoystickMoveHandler On_JoystickMove;

	// Host input: where the player holds the joystick.
	public static Vector2 hostAxis;

	public bool enable = true;
	public InteractionType interaction;
	public Vector2 speed;
	public Texture areaTexture;
	public Texture touchTexture;
	public Texture deadTexture;

	public DynamicArea area { get; set; }
	public bool DynamicJoystick { get; set; }
	public bool RestrictArea { get; set; }
	public float TouchSize { get; set; }
	public float deadZone { get; set; }
	public float zoneRadius { get; set; }

	protected void Update() {
		EasyTouch touch = GetComponent<EasyTouch>();
		if (!enable || (touch != null && !touch.enable) || (hostAxis.x == 0 && hostAxis.y == 0) || On_JoystickMove == null) {
			return;
		}
		MovingJoystick move = new MovingJoystick();
		move.joystickAxis = hostAxis;
		On_JoystickMove(move);
	}
}
