/*
 * Loads scenes and finishes each load. While a scene loads it shows a waiter and disables movement
 * input. When the load ends, OnLevelWasLoaded raises LevelLoadedHandler, records the visit, places
 * the player at a shrine or named spawn point, counts the scene's checkpoints, starts the level
 * music and lifts the waiter. It also tracks components unlocked during the session for each level
 * and turns them into a completion percentage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour 
{
	/// <summary>
	/// These are the denominators GetLevelProgression uses for levels 1 to 5.
	/// </summary>
	public const int UNLOCKED_LEVEL1 = 5;
	public const int UNLOCKED_LEVEL2 = 4;
	public const int UNLOCKED_LEVEL3 = 5;
	public const int UNLOCKED_LEVEL4 = 5;
	public const int UNLOCKED_LEVEL5 = 2;
	
	public delegate void OnLevelLoad();
	public static event OnLevelLoad LevelLoadedHandler;

	/// <summary>
	/// Each member's ToString() is used as the scene name passed to Application.LoadLevel.
	/// </summary>
	public enum Scene
	{
		SceneLoader = 0,
		Level_01,
		Level_01_copy,
		Level_02,
		Level_03,
		Level_04,
		Level_05,

		DDP_Proto1,
		DDP_Proto2,
		SCA_Proto2,
		BOU_LDproto,
		DDP_RailProto, 
		OG_Integration_FX,
		T0_TestGym,
		Level_Bonus,
	}
	
	private int numberCheckPoint;
	/// <summary>
	/// Used by the checkpoint keys in Update, counting from 1.
	/// </summary>
	private int currentCheckPoint = 1;
	private int levelToLoad;
	public string SpawnPoint = string.Empty;
	private string levelToStream;
	
	private bool loadingLevel = false;
	/// <summary>
	/// Set by the numbered loaders and consumed once in OnLevelWasLoaded to spawn the player at the
	/// shrine from the last save.
	/// </summary>
	private bool loadShrineSpawn = false;

	private int tempUnlockedComponentLevel1 = 0;
	private int tempUnlockedComponentLevel2 = 0;
	private int tempUnlockedComponentLevel3 = 0;
	private int tempUnlockedComponentLevel4 = 0;
	private int tempUnlockedComponentLevel5 = 0;

	[NotRenamed]
	public bool[] levelExplored= {true, false, false, false, false};
	
	public GameObject[] plopsPrefab = null;

	/// <summary>
	/// Holds the ids passed to AddTempUnlockComponent; duplicates are kept.
	/// </summary>
	public List<int> listID = null;

	public void LoadLevel(Scene scene)
	{
		Singletons.waitingManager.ShowWaiter("LevelLoading", "LEVEL_LOADING", false);
		
		// Movement stays disabled until EndWaiter re-enables it after the new scene is set up.
		if(Singletons.input != null)
			Singletons.input.moveInput.ActivateControle(false);
		
		Application.LoadLevel(scene.ToString());
	}
	
	public void LoadLevelString(string scene)
	{
		Singletons.waitingManager.ShowWaiter("LevelLoading", "LEVEL_LOADING", false);
		
		if(Singletons.input != null)
			Singletons.input.moveInput.ActivateControle(false);
		
		Application.LoadLevel(scene);
	}
	
	public void ReloadLevel()
	{
		Singletons.waitingManager.ShowWaiter("LevelLoading", "LEVEL_LOADING", false);
		
		if(Singletons.input != null)
			Singletons.input.moveInput.ActivateControle(false);
		
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void LoadeLevelWithNumber(int _level)
	{
		if(_level >= 1 && _level <= 5)
		{
			Singletons.waitingManager.ShowWaiter("LevelLoading", "LEVEL_LOADING", false);
			
			if(Singletons.input != null)
				Singletons.input.moveInput.ActivateControle(false);
			
			// A level number of 3 builds "Level_03"; the range check keeps the name to a single
			// digit.
			Application.LoadLevel("Level_0" + _level);
			loadShrineSpawn = true;
		}
		else
			Debug.Log("Couldn't load level " + _level);
	}
	
	public void LoadLevelTimerWithNumber(int _level, float _time)
	{
		levelToLoad = _level;
		// levelToLoad is a single field, so a second call before the timer fires changes the level
		// the first timer loads.
		Invoke("LoadLevelTimer", _time);
	}
	
	private void LoadLevelTimer()
	{
		if(levelToLoad >= 1 && levelToLoad <= 5)
		{
			Singletons.waitingManager.ShowWaiter("LevelLoading", "LEVEL_LOADING", false);
			
			if(Singletons.input != null)
				Singletons.input.moveInput.ActivateControle(false);
			
			Application.LoadLevel("Level_0" + levelToLoad);
			loadShrineSpawn = true;
		}
		else
			Debug.Log("Couldn't load level " + levelToLoad);
	}
	
	public int GetCurrentLevelNumber()
	{
		string currentLevelName = Application.loadedLevelName;
		// Strips the first six characters: "Level_03" gives "03", which parses to 3. A name such
		// as "Level_Bonus" fails to parse and gives 0. A name shorter than six characters makes
		// Substring throw.
		currentLevelName = currentLevelName.Substring("Level_".Length);
		
		int currentLevelInt = 0;
		int.TryParse(currentLevelName, out currentLevelInt);
		
		return currentLevelInt;
	}
	
	void OnLevelWasLoaded()
	{
		//Ne pas l'executer à chaque foi qu'on part d'une scene à une autre...
		if (Application.loadedLevelName != "SceneLoader")
		{
			LevelLoadedHandler();
			
			SavePreference();
			Singletons.menu.ShowHudMenu();
			Singletons.menu.InitMenuManager();

			if(loadShrineSpawn)
			{
				loadShrineSpawn = false;
				// Only the part after the first '-' is used: "A-2" gives "Shrine2", and a value
				// with no '-' leaves SpawnPoint unchanged.
				string[] tempLastCheckpoint = Singletons.userManager.saveGame.lastCheckPoint.Split(new char[]{'-'});
				if(tempLastCheckpoint.Length > 1)
					SpawnPoint = "Shrine" + tempLastCheckpoint[1];
			}
			
			//Faire spawn le player aux bonnes places si certaines conditions sont remplies...
			if(SpawnPoint != string.Empty)
			{
				GameObject tempCheckPointGO = GameObject.Find(SpawnPoint);
				
				if(tempCheckPointGO != null)
				{
					Singletons.player.transform.position = tempCheckPointGO.transform.position;
					Singletons.player.startingRotation = tempCheckPointGO.transform.eulerAngles;
				}
			}
			
			// Whatever position the player ends up at becomes the first respawn point.
			Singletons.gameManager.CurrentCheckPoint = Singletons.player.transform.position;
			
			numberCheckPoint = 0;
			// Counts only consecutive names from "CheckPoint1"; with CheckPoint1, CheckPoint2 and
			// CheckPoint4 present, the count is 2.
			while(GameObject.Find("CheckPoint" + (numberCheckPoint + 1)) != null)
				numberCheckPoint++;
			
			if(Singletons.input != null)
				Singletons.input.moveInput.ActivateControle(false);
			

			
			LoadMusic();
			
			// EndWaiter re-enables the input disabled just above and hides the loading waiter.
			EndWaiter();
		}
	}
	
	private void LoadPlops()
	{
		switch(Application.loadedLevelName)
		{
			case "Level_01":
			// The prefabs are indexed 0 to 4 for Level_01 to Level_05; other scenes instantiate
			// nothing.
			Instantiate(plopsPrefab[0]);
			break;
			
			case "Level_02":
			Instantiate(plopsPrefab[1]);
			break;
			
			case "Level_03":
			Instantiate(plopsPrefab[2]);
			break;
			
			case "Level_04":
			Instantiate(plopsPrefab[3]);
			break;
			
			case "Level_05":
			Instantiate(plopsPrefab[4]);
			break;
		}
		
		Invoke("EndWaiter", 1.5f);
	}
	
	private void EndWaiter()
	{
		if(Singletons.input != null)
			Singletons.input.moveInput.ActivateControle(true);
		
		Singletons.waitingManager.HideWaiter("LevelLoading", "LEVEL_LOADING");
	}
	
	private void SavePreference()
	{
		// Scenes other than the five levels return early, leaving the loot level, the flags and
		// the preferences untouched.
		string LevelPreference = null;
		
		switch(Application.loadedLevelName) 
		{
			case "Level_01":
				Singletons.lootManager.ChangeLevel(0);
				Singletons.levelManager.levelExplored[0] = true;
				LevelPreference = "visitLevel1";
			break;

			case "Level_02":
				Singletons.lootManager.ChangeLevel(1);
				Singletons.levelManager.levelExplored[1] = true;
				LevelPreference = "visitLevel2";
			break;

			case "Level_03":
				Singletons.lootManager.ChangeLevel(2);
				Singletons.levelManager.levelExplored[2] = true;
				LevelPreference = "visitLevel3";
			break;

			case "Level_04":
				Singletons.lootManager.ChangeLevel(3);
				Singletons.levelManager.levelExplored[3] = true;
				LevelPreference = "visitLevel4";
			break;

			case "Level_05":
				Singletons.lootManager.ChangeLevel(4);
				Singletons.levelManager.levelExplored[4] = true;
				LevelPreference = "visitLevel5";
			break;

			default:
			return;
		}
		
		// After the visit is stored, LoadPreference rebuilds all five explored flags from the
		// saved preferences.
		Singletons.userManager.UpdatePreference(LevelPreference, "true");
		
		LoadPreference();
	}
	
	public void LoadPreference() 
	{
		// With no save loaded, the explored flags keep their current values.
		if(Singletons.userManager.saveGame != null)
		{
			Singletons.levelManager.levelExplored[0] = (Singletons.userManager.GetPreferenceValue("visitLevel1") == "true");
			Singletons.levelManager.levelExplored[1] = (Singletons.userManager.GetPreferenceValue("visitLevel2") == "true");
			Singletons.levelManager.levelExplored[2] = (Singletons.userManager.GetPreferenceValue("visitLevel3") == "true");
			Singletons.levelManager.levelExplored[3] = (Singletons.userManager.GetPreferenceValue("visitLevel4") == "true");
			Singletons.levelManager.levelExplored[4] = (Singletons.userManager.GetPreferenceValue("visitLevel5") == "true");
		}
	}
	
	void Update () 
	{
		if(Singletons.gameManager.cheatActivated && numberCheckPoint > 0)
		{
			if(Input.GetKeyUp(KeyCode.Alpha1))
			{
				currentCheckPoint--;
				// Wraps backwards: with 3 checkpoints, going down from 1 gives 0, which is reset
				// to 3. The upper check also handles a stale index left from a scene with more
				// checkpoints.
				if(currentCheckPoint < 1 || currentCheckPoint > numberCheckPoint)
					currentCheckPoint = numberCheckPoint;
				
				Singletons.player.transform.position = GameObject.Find("CheckPoint"+currentCheckPoint).transform.position;
			}
			else if (Input.GetKeyUp(KeyCode.Alpha2))
			{
				currentCheckPoint++;
				// Wraps forwards: with 3 checkpoints, going up from 3 gives 4, which is reset to
				// 1.
				if(currentCheckPoint > numberCheckPoint)
					currentCheckPoint = 1;
				
				Singletons.player.transform.position = GameObject.Find("CheckPoint"+currentCheckPoint).transform.position;
			}
		}
	}

	public void AddTempUnlockComponent(int _id, int _level)
	{
		listID.Add(_id);

		// The id is recorded even when the level is outside 1 to 5, but then no counter changes.
		switch(_level)
		{
		case 1:
			tempUnlockedComponentLevel1++;
			break;
		case 2:
			tempUnlockedComponentLevel2++;
			break;
		case 3:
			tempUnlockedComponentLevel3++;
			break;
		case 4:
			tempUnlockedComponentLevel4++;
			break;
		case 5:
			tempUnlockedComponentLevel5++;
			break;
		}
	}

	public bool CheckTempUnlockComponent(int _id)
	{
		return listID.Contains(_id);
	}
	
	public void LoadMusic()
	{
		switch (Application.loadedLevelName) 
		{
			case "Level_01":
				// Checking IsPlaying first keeps a track running when the next scene uses the same
				// one. Level_04 and Level_05 both play "Level4".
				if(!AudioController.IsPlaying("Level1"))
					AudioController.PlayMusic("Level1");
				break;
			case "Level_02":
				if(!AudioController.IsPlaying("Level2"))
					AudioController.PlayMusic("Level2");
				break;
			case "Level_03":
				if(!AudioController.IsPlaying("Level3"))
					AudioController.PlayMusic("Level3");
				break;
			case "Level_04":
				if(!AudioController.IsPlaying("Level4"))
				AudioController.PlayMusic("Level4");
				break;
			case "Level_05":
				if(!AudioController.IsPlaying("Level4"))
					AudioController.PlayMusic("Level4");
				break;
			case "Level_Bonus":
				if(!AudioController.IsPlaying("SecretArea"))
					AudioController.PlayMusic("SecretArea");
				break;
			default:
				break;
		}
	}

	public int GetLevelProgression(string _level)
	{
		int levelNumber;
		int levelProgression = 0;
		int maxComponent;

		if(_level == "Level_01")
		{
			levelNumber = 1;
			maxComponent = UNLOCKED_LEVEL1;
			
			levelProgression = tempUnlockedComponentLevel1;
			// The spinner mechanic counts as one extra component for level 1, and the ebonite
			// armor counts as one for level 5.
			if(Singletons.inventory.spinnerMecanicUnlocked)
				levelProgression += 1;
		}
		else if(_level == "Level_02")
		{
			levelNumber = 2;
			maxComponent = UNLOCKED_LEVEL2;
			
			levelProgression = tempUnlockedComponentLevel2;
		}
		else if(_level == "Level_03")
		{
			levelNumber = 3;
			maxComponent = UNLOCKED_LEVEL3;
			
			levelProgression = tempUnlockedComponentLevel3;
		}
		else if(_level == "Level_04")
		{
			levelNumber = 4;
			maxComponent = UNLOCKED_LEVEL4;
			
			levelProgression = tempUnlockedComponentLevel4;
		}
		else
		{
			levelNumber = 5;
			maxComponent = UNLOCKED_LEVEL5;
			
			levelProgression = tempUnlockedComponentLevel5;
			if(Singletons.inventory.eboniteArmorUnlocked)
				levelProgression += 1;
		}
		
		if(Singletons.userManager.saveGame != null)
		{
			UnlockedComponent[] tempUnlockedComponents = Singletons.userManager.saveGame.unlockedComponents;
			// Each saved component whose levelUnlocked matches this level adds one.
			foreach(UnlockedComponent tempUnlockedComponent in tempUnlockedComponents)
			{
				if(tempUnlockedComponent.levelUnlocked == levelNumber)
					levelProgression += 1;
			}
		}

		// Integer division truncates the result: 3 of 4 gives 300 / 4 = 75, and 1 of 2 gives 50.
		return (levelProgression * 100 / maxComponent);
	}
}
