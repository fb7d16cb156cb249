using UnityEngine;

// One tween of TweenManager: what moves or turns, how, and the methods called on start, each update and completion
public class GenericTween
{
	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	public enum TweenType
	{
		linear,
		easeIn,
		easeOut,
		easeInOut
	}

	public GameObject startTarget;
	public string startFunction;
	public object startParameters;
	public GameObject updateTarget;
	public string updateFunction;
	public object updateParameters;
	public GameObject completeTarget;
	public string completeFunction;
	public object completeParameters;

	// set by TweenManager
	public Transform target;
	public bool isRotation;
	public bool isLocal;
	public Vector3 from;
	public Vector3 to;
	public float time;
	public float delay;
	public bool ignoreTimeScale;
	public LoopType loopType;
	public TweenType easeType;
	public GameObject lookTarget;
	public float lookTime;
	public bool isActive;
	public bool hasStarted;
	public float elapsed;
	public bool isReversed;
}
