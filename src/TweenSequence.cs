/*
 * Plays the TweenObject components under this object one after another by making each one's
 * completion call NextTween here, optionally looping back to the first.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class TweenSequence : MonoBehaviour
{
	TweenObject[] tweens;
	int index;
	public bool loopTweens;
	public bool disableAtStartUp;
	public float delayIfAtStartUp = 1f;
	
	void Start ()
	{
		tweens = GetComponentsInChildren<TweenObject>();
		for(int i = 0; i < tweens.Length; i++)
		{
			tweens[i].SetCompleteTarget(gameObject, "NextTween", null);
		}
		
		if(disableAtStartUp)
			gameObject.SetActiveRecursively(false);
		else
			Invoke("Enable", delayIfAtStartUp);
	}
	
	public void Enable()
	{
		gameObject.SetActiveRecursively(true);
		index++;
		tweens[index-1].StartTweens();
	}
	
	
	/// <summary>
	/// index counts started tweens; with three tweens it goes 1, 2, 3, then loops back to 1 and
	/// restarts tweens[0].
	/// </summary>
	void NextTween()
	{
		if(index < tweens.Length)
		{
			index++;
			tweens[index-1].StartTweens();
		}
		else if(loopTweens)
		{
			index = 1;
			tweens[0].StartTweens();
		}
	}
}
