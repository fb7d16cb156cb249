/*
 * Registers a move tween and a rotate tween with TweenManager from inspector-set settings and
 * keeps the returned IDs. Those IDs are used later to activate the tweens and to rebind their
 * start, update and complete callbacks. Registration happens in Start. Activation happens in
 * StartTweens, either right after registration when enableAtStartUp is set or when another
 * component calls it. The Set...Target methods edit the tweens looked up by those IDs, so they
 * only have an effect after Start has run.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class TweenObject : MonoBehaviour
{
	/// <summary>
	/// Inspector settings for the move tween; Start passes each field to TweenManager.MoveTo or to
	/// its option hash.
	/// </summary>
	[Serializable]
	public class TweenMoveTo
	{
		public GameObject objectToTween;
		public Vector3 position;
		public float time;
		public float delay;
		public GameObject lookTarget;
		public float lookTime;
		public GameObject onCompleteTarget;
		public string onCompleteFunction;
		public string onCompleteArg;
		public bool islocal;
		public bool ignoreTimeScale;
		public GenericTween.LoopType loopType;
		public GenericTween.TweenType easeType;
	}
	
	/// <summary>
	/// Inspector settings for the rotate tween; unlike the move settings, it has no look target or
	/// look time options.
	/// </summary>
	[Serializable]
	public class TweenRotateTo
	{
		public GameObject objectToTween;
		public Vector3 rotation;
		public float time;
		public float delay;
		public GameObject onCompleteTarget;
		public string onCompleteFunction;
		[SerializeField]
		public string onCompleteArg;
		public bool islocal;
		public bool ignoreTimeScale;
		public GenericTween.LoopType loopType;
		public GenericTween.TweenType easeType;		
	}
	
	public bool enableAtStartUp;
	public bool doMoveTo = true;
	public bool doRotateTo;
	public TweenMoveTo moveTo;	
	public TweenRotateTo rotateTo;
	
	/// <summary>
	/// IDs returned by TweenManager when the tweens are registered; they identify the tweens for
	/// ActivateTween and GetTween.
	/// </summary>
	private int moveID;
	private int rotateID;
	
	void Start ()
	{
		if(doMoveTo)
		{
		// Hash takes alternating key and value arguments, so each string key here must stay
		// directly before its value.
		moveID = TweenManager.MoveTo(moveTo.objectToTween.transform, moveTo.position, moveTo.time, moveTo.islocal,
	         TweenManager.Hash("delay",  moveTo.delay,
	                                    "looktarget", moveTo.lookTarget,
	                                    "looktime", moveTo.lookTime,
	                                    "oncomplete", moveTo.onCompleteFunction,
	                                    "oncompletetarget", moveTo.onCompleteTarget,
	                                    "oncompleteparams", moveTo.onCompleteArg,
	                                    "ignoretimescale", moveTo.ignoreTimeScale,
	                                    "looptype", moveTo.loopType,
		                                "easetype", moveTo.easeType));
		}
		
		if(doRotateTo)
		{
		rotateID = TweenManager.RotateTo(rotateTo.objectToTween.transform, rotateTo.rotation, rotateTo.time, rotateTo.islocal,
	               TweenManager.Hash("delay",   rotateTo.delay,
	                                    "oncomplete", rotateTo.onCompleteFunction,
	                                    "oncompletetarget", rotateTo.onCompleteTarget,
	                                    "oncompleteparams", rotateTo.onCompleteArg,
	                                    "ignoretimescale", rotateTo.ignoreTimeScale,
	                                    "looptype", rotateTo.loopType,
		                                "easetype", rotateTo.easeType));
		}
		
		// The tweens are only registered above; without this call or a later StartTweens call,
		// this component does not activate them.
		if(enableAtStartUp)
		{
			StartTweens();
		}
	}
	
	/// <summary>
	/// Activates only the tweens whose do flags are set, matching the registrations made in Start.
	/// </summary>
	public void StartTweens()
	{
		if(doMoveTo)
		TweenManager.Instance.ActivateTween(moveID);
		if(doRotateTo)
		TweenManager.Instance.ActivateTween(rotateID);
	}
	
	/// <summary>
	/// Replaces the completion target, method name and parameters on each enabled tween,
	/// overwriting the oncomplete settings passed to the hash in Start.
	/// </summary>
	public void SetCompleteTarget(GameObject target, string message, System.Object param)
	{
		GenericTween  tween = TweenManager.Instance.GetTween(moveID);
		if(doMoveTo)
		{
		tween.completeTarget = target;
		tween.completeFunction = message;
		tween.completeParameters = param;
		}
		tween = TweenManager.Instance.GetTween(rotateID);
		if(doRotateTo)
		{
		tween.completeTarget = target;
		tween.completeFunction = message;
		tween.completeParameters = param;
		}
			
	}
	
	/// <summary>
	/// Follows the same pattern as SetCompleteTarget, but for the update callback fields.
	/// </summary>
	public void SetUpdateTarget(GameObject target, string message,  System.Object param)
	{
		GenericTween  tween = TweenManager.Instance.GetTween(moveID);
		if(doMoveTo)
		{
		tween.updateTarget = target;
		tween.updateFunction = message;
		tween.updateParameters = param;
		}
		
		tween = TweenManager.Instance.GetTween(rotateID);
		if(doRotateTo)
		{
		tween.updateTarget = target;
		tween.updateFunction = message;
		tween.updateParameters = param;			
		}
	}
	
	public void SetstartTarget(GameObject target, string message, System.Object param)
	{
		GenericTween  tween = TweenManager.Instance.GetTween(moveID);
		if(doMoveTo)
		{
		tween.startTarget = target;
		tween.startFunction = message;
		tween.startParameters = param;
		}
		
		tween = TweenManager.Instance.GetTween(rotateID);
		if(doRotateTo)
		{
		tween.startTarget = target;
		tween.startFunction = message;
		tween.startParameters = param;			
		}
	}
}
