/*
 * Turns pointer events on registered MovieClip buttons into per-button input state that game code
 * polls like keys. RegisterButton maps a clip to a BUTTON and listens for mouse down, up and
 * leave, and the handlers set three flags: a press edge, a release edge and a held state. Update
 * clears the two edge flags, so each edge stays readable only until the next Update call, while
 * the held flag changes only through events. Entries are keyed by clip, so several clips can map
 * to the same BUTTON.
 */
using System.Collections.Generic;

using pumpkin.display;
using pumpkin.events;


public class BridgeInputMobile
{
	public enum BUTTON
	{
		ATTACK,
		STORM_ATTACK,
		TRANSFORM,
		INVENTORY,
		PAUSE
	}

	/// <summary>
	/// Press edge, set by OnButtonDown and cleared by Update.
	/// </summary>
	private Dictionary<BUTTON, bool> downButtons;
	/// <summary>
	/// Release edge, set by OnButtonUp and cleared by Update.
	/// </summary>
	private Dictionary<BUTTON, bool> upButtons;
	/// <summary>
	/// Held state: set on press and cleared on release or when the pointer leaves the clip, never
	/// by Update.
	/// </summary>
	private Dictionary<BUTTON, bool> buttons;
	/// <summary>
	/// Gate for Update: false right after registering or unregistering, so the first Update
	/// afterwards skips clearing that button's edges, and Update then sets it true.
	/// </summary>
	private Dictionary<BUTTON, bool> canUpdateButtons;
	/// <summary>
	/// Lets the handlers find the button from e.currentTarget.
	/// </summary>
	private Dictionary<MovieClip, BUTTON> buttonByAsset;

	public BridgeInputMobile()
	{
		downButtons = new Dictionary<BUTTON, bool>();
		upButtons = new Dictionary<BUTTON, bool>();
		buttons = new Dictionary<BUTTON, bool>();
		canUpdateButtons = new Dictionary<BUTTON, bool>();
		buttonByAsset = new Dictionary<MovieClip, BUTTON>();
	}

	/// <summary>
	/// The clip must be registered, or the indexer throws KeyNotFoundException. All flags of its
	/// BUTTON are reset, even if another clip still maps to that button.
	/// </summary>
	public void UnregisterButton(MovieClip asset)
	{
		var button = buttonByAsset[asset];
		downButtons[button] = false;
		upButtons[button] = false;
		buttons[button] = false;
		canUpdateButtons[button] = false;
		buttonByAsset.Remove(asset);
		asset.removeEventListener(MouseEvent.MOUSE_DOWN, OnButtonDown);
		asset.removeEventListener(MouseEvent.MOUSE_UP, OnButtonUp);
		asset.removeEventListener(MouseEvent.MOUSE_LEAVE, OnButtonLeave);
	}

	/// <summary>
	/// Existing entries are kept, so registering again does not reset the flags, and a clip that is
	/// already mapped keeps its first BUTTON.
	/// </summary>
	public void RegisterButton(MovieClip asset, BUTTON button)
	{
		if(!downButtons.ContainsKey(button))
		{
			downButtons.Add(button, false);
		}
		
		if(!upButtons.ContainsKey(button))
		{
			upButtons.Add(button, false);
		}
		
		if(!buttons.ContainsKey(button))
		{
			buttons.Add(button, false);
		}
		
		if(!canUpdateButtons.ContainsKey(button))
		{
			canUpdateButtons.Add(button, false);
		}
		
		if(!buttonByAsset.ContainsKey(asset))
		{
			buttonByAsset.Add(asset, button);
		}
		
		asset.addEventListener(MouseEvent.MOUSE_DOWN, OnButtonDown);
		asset.addEventListener(MouseEvent.MOUSE_UP, OnButtonUp);
		asset.addEventListener(MouseEvent.MOUSE_LEAVE, OnButtonLeave);
	}

	/// <summary>
	/// Unregistered buttons read as false instead of throwing; the same holds for the two getters
	/// below.
	/// </summary>
	public bool GetButtonDown(BUTTON button)
	{
		return downButtons.ContainsKey(button) && downButtons[button];
	}

	public bool GetButtonUp(BUTTON button)
	{
		return upButtons.ContainsKey(button) && upButtons[button];
	}

	public bool GetButton(BUTTON button)
	{
		return buttons.ContainsKey(button) && buttons[button];
	}

	/// <summary>
	/// Also creates gate entries for every BUTTON value, registered or not, and from the second
	/// call on it writes false into their edge entries too. Run it after the frame's readers have
	/// polled, or an edge raised earlier in the frame is cleared before anyone sees it.
	/// </summary>
	public void Update()
	{
		foreach(BUTTON button in System.Enum.GetValues(typeof(BUTTON)))
		{
			if(canUpdateButtons.ContainsKey(button) && canUpdateButtons[button])
			{
				upButtons[button] = false;
				downButtons[button] = false;
			}
			
			canUpdateButtons[button] = true;
		}
	}


	/// <summary>
	/// Leaving the clip cancels the press without an up edge, so dragging off the button never
	/// reports a release.
	/// </summary>
	private void OnButtonLeave(CEvent e)
	{
		var button = buttonByAsset[(MovieClip)e.currentTarget];
		downButtons[button] = false;
		upButtons[button] = false;
		buttons[button] = false;
		canUpdateButtons[button] = true;
	}

	private void OnButtonUp(CEvent e)
	{
		var button = buttonByAsset[(MovieClip)e.currentTarget];
		downButtons[button] = false;
		upButtons[button] = true;
		buttons[button] = false;
		canUpdateButtons[button] = true;
	}

	private void OnButtonDown(CEvent e)
	{
		var button = buttonByAsset[(MovieClip)e.currentTarget];
		downButtons[button] = true;
		upButtons[button] = false;
		buttons[button] = true;
		canUpdateButtons[button] = true;
	}
}
