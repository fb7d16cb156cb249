/*
 * Central game component. It shows the start menu after a short delay, starts the web service from
 * configuration values, and pauses or resumes the game through Time.timeScale and static events.
 * It also resets save preferences for a new game and forwards sound requests to AudioController.
 * Other components reach it through Singletons.gameManager; CheckPoint and LevelManager write
 * CurrentCheckPoint.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{
	/// <summary>
	/// Both events are raised before timeScale changes, so subscribers still run at the old time
	/// scale.
	/// </summary>
	public static event PauseGameHandler onPauseGame;
	public static event ResumeGameHandler onResumeGame;

	private Vector3 currentCheckPoint;
	public Vector3 CurrentCheckPoint
	{
		get { return currentCheckPoint; }
		set { currentCheckPoint = value; } 
	}
	
	[HideInInspector]
	public bool isPaused = false;

	public bool cheatActivated = false;
	public KeyCode keyCodeAttack = KeyCode.X;
	public KeyCode keyCodeTransformation = KeyCode.Z;
	public KeyCode keyCodeStormAttack = KeyCode.C;
	public KeyCode keyCodeInventory = KeyCode.LeftShift;
	public KeyCode keyCodePause = KeyCode.Return;
	public string currentLocal = "en-us";

	public bool isRegister = false;
	public bool isWebPlayer = false;
	public string beylockerURL;
	public GameObject quitGamePrefab;

	public delegate void PauseGameHandler();
	public delegate void ResumeGameHandler();

	void Start()
	{
		// Starting the coroutine by name lets it be stopped later by the same name.
		StartCoroutine("ShowStartMenu");

		string URL = Configuration.GetConfig("Server", "Adresses");
		beylockerURL = Configuration.GetConfig("Beylocker", "Adresse");
		Singletons.webService.Init(URL);
	}
	
	public IEnumerator ShowStartMenu()
	{
		// This delay uses scaled time, so it would not finish while timeScale is 0.
		yield return new WaitForSeconds(0.5f);

		Singletons.InitUI();

		Singletons.menu.ShowStartMenu(false);
	}

	public static string GAME_KEY = "BEYBLADE";


	public void Pause()
	{
		if(onPauseGame != null)
			onPauseGame();
		
		// A timeScale of 0 freezes physics and scaled time; Resume sets it back to 1.
		Time.timeScale = 0;
		isPaused = true;

		// Movement input is switched off as well, since input polling keeps running while the game
		// is paused.
		Singletons.input.moveInput.ActivateControle(false);
	}

	public void Resume()
	{
		if(onResumeGame != null)
			onResumeGame();

		Time.timeScale = 1;
		isPaused = false;

		Singletons.input.moveInput.ActivateControle(true);
	}

	public static void SaveGame()
	{
	}

	public static void LoadGame()
	{

	}

	public void QuitGame()
	{
		Instantiate(quitGamePrefab);
	}
	
	public void UpdateMusicVolume(float _volume)
	{
		// Music and sound effects have separate volume categories, "Music" and "SFX".
		AudioController.SetCategoryVolume("Music", _volume);
	}
	
	public void UpdateSoundVolume(float _volume)
	{
		AudioController.SetCategoryVolume("SFX", _volume);
	}

	public void PlaySound( string _soundName )
	{
		AudioController.Play(_soundName);
	}

	public void StartNewGame()
	{
		// Clears the level-visit and tutorial flags, then goes through StartNewGamePlus, so a
		// fresh game also increases the replay counter.
		Singletons.userManager.UpdatePreference ("visitLevel1", "false");
		Singletons.userManager.UpdatePreference ("visitLevel2", "false");
		Singletons.userManager.UpdatePreference ("visitLevel3", "false");
		Singletons.userManager.UpdatePreference ("visitLevel4", "false");
		Singletons.userManager.UpdatePreference ("visitLevel5", "false");
		
		Singletons.userManager.UpdatePreference ("tutorialMove", "false");
		Singletons.userManager.UpdatePreference ("tutorialAttack", "false");
		Singletons.userManager.UpdatePreference ("tutorialChest", "false");
		Singletons.userManager.UpdatePreference ("tutorialChargedAttack", "false");
		Singletons.userManager.UpdatePreference ("tutorialInventory", "false");
		Singletons.userManager.UpdatePreference ("tutorialSpinner", "false");
		Singletons.userManager.UpdatePreference ("tutorialSpinnerAttack", "false");
		Singletons.userManager.UpdatePreference ("tutorialStormAttack", "false");
		Singletons.userManager.UpdatePreference ("tutorialAscension", "false");
		Singletons.userManager.UpdatePreference ("tutorialSpinnerSwitch", "false");
		Singletons.userManager.UpdatePreference ("tutorialSpinnerRail", "false");

		Singletons.userManager.UpdatePreference ("eboniteArmorUnlocked", "false");

		StartNewGamePlus();
	}

	public void StartNewGamePlus()
	{
		// Resets only the spinner and armor unlocks; visit and tutorial flags are kept for a
		// replay.
		Singletons.userManager.UpdatePreference ("spinnerMechanic", "false");
		Singletons.userManager.UpdatePreference ("eboniteArmorUnlocked", "false");

		string currentReplayString = Singletons.userManager.GetPreferenceValue ("replay");
		int replay;

		// A missing or non-numeric value counts as 0, so the first replay stores "1"; a stored "2"
		// becomes "3".
		if(!int.TryParse(currentReplayString, out replay))
			replay = 0;

		replay++;

		Singletons.userManager.UpdatePreference ("replay", replay.ToString());
	}

	public void ChangeKeyboard()
	{
		// Enum.Parse throws ArgumentException if the localized text is not an exact KeyCode name,
		// for example "X" for KeyCode.X.
		keyCodeAttack = (KeyCode)System.Enum.Parse(typeof(KeyCode), Localization.Localize("Tutorial", "AttackButton", false));
		keyCodeTransformation = (KeyCode)System.Enum.Parse(typeof(KeyCode), Localization.Localize("Tutorial", "SpinnerButton", false));
		keyCodeStormAttack = (KeyCode)System.Enum.Parse(typeof(KeyCode), Localization.Localize("Tutorial", "StormAttackButton", false));
	}
}
