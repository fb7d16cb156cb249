/*
 * Holds static input and menu settings that Init derives from a single platform value.
 */
using UnityEngine;

public class GameConfig 
{
	/// <summary>
	/// The PLATFORM values are distinct bits, but this file only compares them with ==.
	/// </summary>
	public static PLATFORM currentPlatform;
	public static MOVE_CONTROL currentMoveControl;
	public static ATTACK_CONTROL currentAttackControl;
	public static TRANSFORM_CONTROL currentTransformControl;
	public static STORM_ATTACK_CONTROL currentStormAttackControl;
	public static OTHER_CONTROL currentOtherControl;
	public static MENU_PLATFORM currentMenuPlatform;

	public enum PLATFORM
	{
		FLASH 					= 1 << 0,
		ANDROID					= 1 << 1,
		IPOD_STANDARD			= 1 << 2,
		IPOD_RETINA				= 1 << 3,
		IPAD2 					= 1 << 4,
		IPAD3 					= 1 << 5,
		IPOD_5TH_GENERATION		= 1 << 6,
		UNITY_EDITOR			= 1 << 7,
		WINDOWS					= 1 << 8
	};
	
	public enum MOVE_CONTROL
	{
		VIRTUAL_JOYSTICK 	= 1,
		KEYBOARD 		  	= 2,
	};
	
	public enum ATTACK_CONTROL
	{
		SCREEN_TAP 	= 1,
		KEYBOARD 	= 2,
	};

	public enum TRANSFORM_CONTROL
	{
		KEYBOARD	= 1,
		SCREEN_TAP 	= 2,
	};

	public enum STORM_ATTACK_CONTROL
	{
		KEYBOARD	= 1,
		SCREEN_TAP 	= 2,
	};

	public enum OTHER_CONTROL
	{
		KEYBOARD	= 1,
		SCREEN_TAP = 2,
	};

	public enum MENU_PLATFORM
	{
		FLASH = 1,
		MOBILE = 2,
	};

	public static void Init()
	{
		// The second assignment replaces the first, so currentPlatform ends as ANDROID and Init
		// takes its final else branch.
		currentPlatform = PLATFORM.UNITY_EDITOR;
		currentPlatform = PLATFORM.ANDROID;
		
		// WINDOWS differs from FLASH and UNITY_EDITOR only in using screen tap for OTHER_CONTROL.
		if(currentPlatform == PLATFORM.WINDOWS) 
		{
			currentMoveControl = MOVE_CONTROL.KEYBOARD;
			currentAttackControl = ATTACK_CONTROL.KEYBOARD;
			currentTransformControl = TRANSFORM_CONTROL.KEYBOARD;
			currentOtherControl = OTHER_CONTROL.SCREEN_TAP;
			currentStormAttackControl = STORM_ATTACK_CONTROL.KEYBOARD;
			currentMenuPlatform = MENU_PLATFORM.FLASH;
		}
		else if(currentPlatform == PLATFORM.FLASH || currentPlatform == PLATFORM.UNITY_EDITOR)
		{
			currentMoveControl = MOVE_CONTROL.KEYBOARD;
			currentAttackControl = ATTACK_CONTROL.KEYBOARD;
			currentTransformControl = TRANSFORM_CONTROL.KEYBOARD;
			currentOtherControl = OTHER_CONTROL.KEYBOARD;
			currentStormAttackControl = STORM_ATTACK_CONTROL.KEYBOARD;
			currentMenuPlatform = MENU_PLATFORM.FLASH;
		}
		else
		{
			currentMoveControl = MOVE_CONTROL.VIRTUAL_JOYSTICK;
			currentAttackControl = ATTACK_CONTROL.SCREEN_TAP;
			currentTransformControl = TRANSFORM_CONTROL.SCREEN_TAP;
			currentOtherControl = OTHER_CONTROL.SCREEN_TAP;
			currentStormAttackControl = STORM_ATTACK_CONTROL.SCREEN_TAP;
			currentMenuPlatform = MENU_PLATFORM.MOBILE;
		}
	}
}
