/*
 * Keeps loading overlays keyed by type and lets separate callers share one overlay through ids.
 * Each Waiter attaches its visual to a container on Show and records the caller's id, and Hide
 * detaches it only once no recorded id remains. WaitingManager maps each type string to one
 * Waiter, and init must run before any other call because it creates that map.
 */
using System.Collections.Generic;
using UnityEngine;
using pumpkin.display;
using pumpkin.text;

public class Waiter : MonoBehaviour
{
	public DisplayObject visual;
	DisplayObjectContainer container;
	/// <summary>
	/// Ids of the callers that currently want this waiter shown; each id appears at most once.
	/// </summary>
	List<string> idList;
	
	public void Init(DisplayObject _visual, DisplayObjectContainer _container)
	{
		visual = _visual;
		container = _container;
		idList = new List<string>();
	}
	
	public void Dispose()
	{
		if(visual != null && visual.parent == container)
		{
			container.removeChild(visual);
			visual = null;
		}
		
		idList = null;
		container = null;
	}
	
	public void ShowWithoutLog()
	{
		// Records no id, so the next Hide with any id detaches the visual if no ids are recorded.
		container.addChild(visual);
	}
	
	public void Show(string _id)
	{
		container.addChild(visual);
		
		// Duplicates are recorded once: Show(A), Show(A), Hide(A) removes the visual, while
		// Show(A), Show(B), Hide(A) keeps it.
		if(idList.IndexOf(_id) == -1)
			idList.Add(_id);
	}
	
	public void Hide(string _id)
	{
		int index = idList.IndexOf(_id);
		
		if(index >= 0)
			idList.RemoveAt(index);
		
		if(idList.Count == 0 && container == visual.parent)
			container.removeChild(visual);
	}
}

public class WaitingManager : MonoBehaviour
{
	#region Constant
	public const string LOADING_TYPE = "LEVEL_LOADING";
	private const int numberTip = 10;
	#endregion
	
	#region Attributes
	Dictionary<string, Waiter> _waiterByType;
	#endregion
	
	#region Init
	public void init()
	{
		_waiterByType = new Dictionary<string, Waiter>();
	}
	
	public void Dispose()
	{
		foreach(KeyValuePair<string, Waiter> kp in _waiterByType)
			kp.Value.Dispose();
		
		_waiterByType = null;
	}
	#endregion
	
	#region Public
	public void AddWaiter(Waiter _waiter, string _type)
	{
		// Only one waiter per type is kept; a second one is logged and ignored.
		if(_waiterByType.ContainsKey(_type))
		{
			Debug.Log("There's already a waiter of type " + _type);
			return;
		}
		_waiter.visual.getChildByName<MovieClip>("mc_loading").getChildByName<TextField>("txt_label").text = Localization.Localize("Loading", "mc_loading");
		_waiterByType.Add(_type, _waiter);
	}
	
	public void RemoveWaiter(string _type)
	{
		if(!_waiterByType.ContainsKey(_type))
		{
			Debug.Log("There's no waiter of type " + _type);
			return;
		}
		
		Waiter w = _waiterByType[_type];
		
		if(w != null)
		{
			w.Dispose();
			_waiterByType.Remove(_type);
		}
	}
	
	public void ShowWaiter(string _id, string _waiterType, bool _override = false)
	{
		if(_waiterByType.ContainsKey(_waiterType))
		{
			_waiterByType[_waiterType].Show(_id);
			// Random tip index from 0 to numberTip - 1, used only by the non-override branch.
			int tip = UnityEngine.Random.Range(0, numberTip);
			
			// Override shows frame 2 and leaves the texts as they were; otherwise frame 1 is shown
			// with the loading label and a fresh tip.
			if(_override)
			{
				(_waiterByType[_waiterType].visual as MovieClip).gotoAndStop(2);
			}
			else
			{
				(_waiterByType[_waiterType].visual as MovieClip).gotoAndStop(1);
				_waiterByType[_waiterType].visual.getChildByName<MovieClip>("mc_loading").getChildByName<TextField>("txt_label").text = Localization.Localize("Loading", "mc_loading");
				_waiterByType[_waiterType].visual.getChildByName<MovieClip>("mc_tips").getChildByName<TextField>("txt_label").text = Localization.Localize("Loading", "mc_tip" + tip.ToString());
			}
		}
	}
	
	public void HideWaiter(string _id, string _waiterType)
	{
		// Unknown types are ignored without a log, unlike in AddWaiter and RemoveWaiter.
		if(_waiterByType.ContainsKey(_waiterType))
		{
			_waiterByType[_waiterType].Hide(_id);
		}
	}
	
	public void ShowWithoutLogWaiter(string _waiterType)
	{
		if(_waiterByType.ContainsKey(_waiterType))
		{
			_waiterByType[_waiterType].ShowWithoutLog();
		}
	}
	#endregion
}
