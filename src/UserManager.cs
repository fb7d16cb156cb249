/*
 * Signs the player in, loads their saved progression from the web service and applies it to the
 * inventory, level, tutorial and audio singletons. It then keeps the server updated with
 * preferences, options, bonuses and new-game starts. Sign-in comes from a website string, a
 * username and password, or a saved session, and each path ends in a getUserProgression request
 * whose handler runs InitPlayer. Every request carries sessionId, so sign-in must complete first.
 * The onLogin field is the single pending completion callback, shared by the login and new-game
 * flows.
 */
using System;
using System.Collections;
using BUF.JSON;
using UnityEngine;

using ProgressionData;

public class UserManager : MonoBehaviour
{
	/// <summary>
	/// These must equal the type strings in the saved unlocked components, since
	/// InitUnlockedComponents and CheckSpecificUnlocked compare against them.
	/// </summary>
	public const string NAME_HEALTH_UPGRADE = "HealthUpgrade";
	public const string NAME_STORM_TOKEN_UPGRADE = "StormTokenUpgrade";
	public const string NAME_WEAPON = "Weapon";
	public const string NAME_ASCENSION = "Ascension";
	public const string NAME_WARRIOR = "BeyWarrior";

    public delegate void OnUnlockComponentReceive();
    /// <summary>
    /// Static events, raised after the unlocked components or preferences of a loaded save have
    /// been applied.
    /// </summary>
    public static event OnUnlockComponentReceive OnUnlockComponentReceiveHandler;

    public delegate void OnPreferenceReceive();
    public static event OnPreferenceReceive OnPreferenceReceiveHandler;

    public delegate void OnWebSiteLogin(bool isLogin);
    /// <summary>
    /// Raised with false when the website string has no user or is unusable, or when a web login
    /// fails. Raised with true once a web login's progression is loaded.
    /// </summary>
    public static event OnWebSiteLogin OnWebSiteLoginHandler;

	[HideInInspector]
	public string username;
	[HideInInspector]
	public string sessionId;
	[HideInInspector]
	public SaveGame saveGame;
	[HideInInspector]
	public UserProgression progression;
	
	private object onLoginFlashPackage = null;
	/// <summary>
	/// Pending completion for Login, LoginSession, StartNewGame and StartNewGamePlus. Each later
	/// call replaces it.
	/// </summary>
	private WebServiceCallback onLogin = null;
	private string password = null;
	/// <summary>
	/// Set to true only by a website sign-in that includes a user. It lets the progression and
	/// error handlers report through OnWebSiteLoginHandler when no onLogin callback is set.
	/// </summary>
	private bool isWebLogin = false;

	// Use this for initialization
	void Start ()
	{
	}


	/// <summary>
	/// Expects '|'-separated parts: locale, server base, then optionally username and session id.
	/// For example, "EN|host|u|s" loads the "en" localization, points the web service at
	/// "host/app/" and requests progression for session "s". "EN|host" sets the locale only and
	/// raises the event with false. At least two parts are required, because index 1 is read
	/// unconditionally.
	/// </summary>
	public void OnLoginWebSite(string _infoLogin)
	{
		if(_infoLogin != "|" && _infoLogin != string.Empty && _infoLogin != "null")
		{
			string[] arraySplit = _infoLogin.Split(new char[]{'|'});
			Singletons.webService.Init(arraySplit[1] + "/app/");
			// With four or more parts, the outcome is reported later by OnUserProgression or the
			// error handlers, not here.
			if(arraySplit.Length >= 4)
			{
				username = arraySplit[2];
				sessionId = arraySplit[3];

				Singletons.gameManager.isRegister = true;

				
				
				Singletons.webService.SendPostRequest("getUserProgression", new WebServiceCallback(OnUserProgression),
				                                      new Hashtable { 
					{ "sessionId", sessionId }
				});
				isWebLogin = true;
			}	
			string local = arraySplit[0].ToLower();
			
			Localization.LoadFile("xml/localization/" + local + "/common" , "common" , true);
			Singletons.gameManager.currentLocal = local;
			
			if(!isWebLogin && OnWebSiteLoginHandler != null)
			{
				OnWebSiteLoginHandler(false);
			}
		}
		else
		{

			// si le site web est éteint, utiliser un serveur "backup" pour lancer le jeu
			
			string serverPath = Configuration.GetConfig("Server", "Adresses", null);
			Singletons.webService.Init(serverPath);
			
			if(OnWebSiteLoginHandler != null)
			{
				OnWebSiteLoginHandler(false);
			}
		}
	}

	/// <summary>
	/// The username parameter shadows the field. The field is filled only from the server reply in
	/// OnLoginCallback.
	/// </summary>
	public void Login(string username, string aPassword, WebServiceCallback aOnLogin = null)
	{
		this.onLogin = aOnLogin;
		this.password = aPassword;
		Singletons.webService.SendPostRequest("login", new WebServiceCallback(OnLoginCallback),
											  new Hashtable { 
												{ "username", username }, 
												{ "password", password }
											  });
	}

	// Login with the session of an earlier login (remember-me)
	public void LoginSession(string aUsername, string aSessionId, WebServiceCallback aOnLogin = null)
	{
		// Skips the login request and goes straight to progression with a stored session. A
		// rejected session surfaces through OnProgressionError.
		this.onLogin = aOnLogin;
		username = aUsername;
		sessionId = aSessionId;
		Singletons.webService.SendPostRequest("getUserProgression", new WebServiceCallback(OnUserProgression),
											  new Hashtable { 
												{ "sessionId", sessionId }
											  });
	}

	private void OnLoginCallback(WebServiceInfo info)
	{
		// Two kinds of failure reach OnLoginError: a transport failure, and a reply that decodes
		// with a non-null error.
		if(info.isSuccess)
		{
			LoginData loginData = BUFjson.Decode<LoginData>(info.text);
			if(loginData.error == null)
			{
				username = loginData.username;
				sessionId = loginData.sessionId;

				Singletons.gameManager.isRegister = true;
				
				Debug.Log("Logged in as '"+ username +"'");
				
				Singletons.webService.SendPostRequest("getUserProgression", new WebServiceCallback(OnUserProgression), 
				                                      new Hashtable { 
														{ "sessionId", sessionId }
													  });
			}
			else
			{
				OnLoginError(loginData.error.ToString(), info);
			}
		}
		else
		{
			OnLoginError(info.error, info);
		}
	}

	private void OnLoginError(string message, WebServiceInfo info)
	{
		Debug.LogWarning("Failed to login. Error: "+ message);
		info.isSuccess = false;
		info.error = message;
		// The caller's callback takes precedence. The popup and the event are used only for a
		// website login with no callback.
		if(this.onLogin != null)
		{
			this.onLogin(info);
		}
		else if(isWebLogin && OnWebSiteLoginHandler != null)
		{
			string textError = info.error;
			// Keeps the text between the first two single quotes when present, so "Invalid 'bad
			// session' given" becomes "bad session". Text without quotes is shown whole.
			if(textError.Split(new char[]{'\''}).Length > 1)
			{
				textError = textError.Split(new char[]{'\''})[1];
			}
			Singletons.menu.ShowCancelPopup(Localization.Localize("Login" , "loginFailedTitle", false, null) , 
			                Localization.Localize("Login" , "loginFailedContent", false, null).Replace("{error}" , textError),
			                null, null);
			OnWebSiteLoginHandler(false);
		}
	}

	private void OnUserProgression(WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			this.progression = BUFjson.Decode<UserProgression>(info.text);
			if(this.progression.error == null)
			{
				// saveGame must be set before InitPlayer, which reads it throughout.
				this.saveGame = this.progression.saveGame;
				Singletons.gameManager.isRegister = true;
				// Runs before the callback, so listeners see the applied inventory and
				// preferences.
				InitPlayer();
				if(this.onLogin != null)
				{
					this.onLogin(info);
				}
				else if(isWebLogin && OnWebSiteLoginHandler != null)
				{
					OnWebSiteLoginHandler(true);
				}
			}
			else
			{
				OnProgressionError(this.progression.error.ToString(), info);
			}
		}
		else
		{
			OnProgressionError(info.error, info);
		}
	}

	/// <summary>
	/// Same routing as OnLoginError, used for failures of the progression request.
	/// </summary>
	private void OnProgressionError(string message, WebServiceInfo info)
	{
		Debug.LogWarning("Failed to get user progression. Error: "+ message);
		info.isSuccess = false;
		info.error = message;
		if(this.onLogin != null)
		{
			this.onLogin(info);
		}
		else if(isWebLogin && OnWebSiteLoginHandler != null)
		{
			string textError = info.error;
			if(textError.Split(new char[]{'\''}).Length > 1)
			{
				textError = textError.Split(new char[]{'\''})[1];
			}
			Singletons.menu.ShowCancelPopup(Localization.Localize("Login" , "loginFailedTitle", false, null) , 
			                                Localization.Localize("Login" , "loginFailedContent", false, null).Replace("{error}" , textError),
			                                null, null);
			OnWebSiteLoginHandler(false);
		}
	}
	
	/// <summary>
	/// Applies components, preferences, volume and the equipped warrior in that order, then
	/// currency and rift keys. The HUD token display updates only when the HUD exists.
	/// </summary>
	private void InitPlayer()
	{
		InitUnlockedComponents();
	    InitPreferences();
		InitVolume();
		InitBeyWarrior();
		
		Singletons.inventory.SetMoney(progression.gold);
		Singletons.inventory.stormTokenCurrent = saveGame.stormToken;
		// A new list is built from the array, so later inventory changes don't alter
		// progression.riftKeys.
		Singletons.inventory.SecretKey = new System.Collections.Generic.List<string>(progression.riftKeys);
		if(Singletons.menu.hud != null)
			Singletons.menu.hud.SetToken(Singletons.inventory.stormTokenCurrent);
	}

	private void InitUnlockedComponents()
	{
		// Unknown type strings fall through the switch and are ignored. Each health or storm token
		// entry applies one upgrade, so three health entries give three upgrades.
		for(int i = 0; i < saveGame.unlockedComponents.Length; i++)
		{
			UnlockedComponent component = saveGame.unlockedComponents[i];
			switch(component.type)
			{
			case UserManager.NAME_HEALTH_UPGRADE:
				Singletons.inventory.UpgradeHealth( );
				break;
			case UserManager.NAME_STORM_TOKEN_UPGRADE:
				Singletons.inventory.UpgradeStormToken( );
				break;
			case UserManager.NAME_WEAPON:
				ItemInfoWeapon infoWeapon = Singletons.inventory.FindWeaponInfo(component.componentId);
				infoWeapon.isUnlocked = true;
				infoWeapon.levelUnlocked = component.levelUnlocked;
				// The weapon's saved config supplies its upgrade level and, when ascensionId is
				// not 0, its ascension type. A weapon with no config keeps its defaults.
				WeaponConfig weaponConfig = GetWeaponConfigByWeaponComponentId(infoWeapon.componentId);
				if(weaponConfig != null)
				{
					if(weaponConfig.ascensionId != 0)
					{
						AscensionUpgradeInfo data = Singletons.inventory.FindAscensionUpgradeInfo(weaponConfig.ascensionId);
						infoWeapon.weaponScript.ascension.ascensionType = data.ascension;
					}
					infoWeapon.weaponScript.level = weaponConfig.weaponUpgradeLevel;
				}

				break;
			case UserManager.NAME_ASCENSION:
				AscensionUpgradeInfo ascensionInfo = Singletons.inventory.FindAscensionUpgradeInfo(component.componentId);
				Singletons.inventory.UnlockAscensionUpgrade(ascensionInfo.ascension);
				break;
			case UserManager.NAME_WARRIOR:
				ItemInfoWarrior infoWarrior = Singletons.inventory.FindWarriorInfo(component.componentId);
				Singletons.inventory.UnlockBeywarrior(infoWarrior.indexInArray, true);
				break;
			}
		}

		if(OnUnlockComponentReceiveHandler != null)
		{
			OnUnlockComponentReceiveHandler();
		}
	}
	
	public void InitBeyWarrior()
	{

		// The equipped config id picks one entry of beyWarriorConfigs, which sets the current
		// warrior, weapon and spinner.
		int configIndex = Singletons.inventory.FindBeywarriorConfigIndex( Singletons.userManager.saveGame.equippedBeyWarriorConfigId);
		int warriorIndex = Singletons.inventory.FindWarriorIndex(Singletons.userManager.saveGame.beyWarriorConfigs[configIndex].beyWarriorId);
		Singletons.inventory.SetCurrentBeywarrior(warriorIndex);
		
		
		int weaponIndex = Singletons.inventory.FindWeaponIndex(Singletons.userManager.saveGame.beyWarriorConfigs[configIndex].weaponConfigId);
		Singletons.inventory.SetCurrentWeapon(weaponIndex);
		
		int spinnerIndex = Singletons.inventory.FindSpinnerIndex(Singletons.userManager.saveGame.beyWarriorConfigs[configIndex].spinnerId);
		Singletons.inventory.SetCurrentSpinner(spinnerIndex);

		// Every saved config's warrior is unlocked and gets its ebonite armor unlocked and
		// equipped state, not only the equipped warrior.
		for(int i = 0 ; i < this.saveGame.beyWarriorConfigs.Length ; i++)
		{
			int _warriorIndex = Singletons.inventory.FindWarriorIndex(this.saveGame.beyWarriorConfigs[i].beyWarriorId);
			Singletons.inventory.UnlockBeywarrior(_warriorIndex, true);
			Singletons.inventory.UnlockArmor(_warriorIndex , this.saveGame.beyWarriorConfigs[i].eboniteArmorUnlocked , this.saveGame.beyWarriorConfigs[i].eboniteArmorEquipped , true );
		}
	}
	
	/// <summary>
	/// Matches componentId across all types. Returns false when no save is loaded.
	/// </summary>
	public bool CheckUnlocked(int componentID)
	{
		if(this.saveGame != null)
		{
			for(int i = 0; i < this.saveGame.unlockedComponents.Length; i++)
			{
				if(this.saveGame.unlockedComponents[i].componentId == componentID)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Both type and levelUnlocked must match, so ("Weapon", 2) is false for a weapon unlocked at
	/// level 1.
	/// </summary>
	public bool CheckSpecificUnlocked( string _type , int _level)
	{
		if(this.saveGame != null)
		{
			for(int i = 0; i < this.saveGame.unlockedComponents.Length; i++)
			{
				if(this.saveGame.unlockedComponents[i].type == _type && this.saveGame.unlockedComponents[i].levelUnlocked == _level)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	private void InitPreferences()
	{
		// Boolean preferences are true only for the exact lowercase string "true". visitLevelN
		// marks levelExplored[N-1] whatever its data. riftKey is ignored here, since rift keys
		// come from progression.riftKeys in InitPlayer.
		foreach(Preference preference in this.saveGame.preferences)
		{
			switch(preference.key)
			{
			case "spinnerMechanic":
				Singletons.inventory.spinnerMecanicUnlocked = preference.data == "true";
				if(Singletons.inventory.spinnerMecanicUnlocked && Singletons.menu.hud != null)
					Singletons.menu.hud.ShowSpinnerInfo();
				break;
			case "visitLevel1":
				Singletons.levelManager.levelExplored[0] = true;
				break;
			case "visitLevel2":
				Singletons.levelManager.levelExplored[1] = true;
				break;
			case "visitLevel3":
				Singletons.levelManager.levelExplored[2] = true;
				break;
			case "visitLevel4":
				Singletons.levelManager.levelExplored[3] = true;
				break;
			case "visitLevel5":
				Singletons.levelManager.levelExplored[4] = true;
				break;
			case "riftKey":
				break;
			case "tutorialMove":
				Singletons.tutorialManager.tutorialMovePlayed = preference.data == "true";
				break;
			case "tutorialAttack":
				Singletons.tutorialManager.tutorialAttackPlayed = preference.data == "true";
				break;
			case "tutorialChest":
				Singletons.tutorialManager.tutorialChestPlayed = preference.data == "true";
				break;
			case "tutorialChargedAttack":
				Singletons.tutorialManager.tutorialChargedAttackPlayed = preference.data == "true";
				break;
			case "tutorialInventory":
				Singletons.tutorialManager.tutorialInventoryPlayed = preference.data == "true";
				break;
			case "tutorialSpinner":
				Singletons.tutorialManager.tutorialSpinnerPlayed = preference.data == "true";
				break;
			case "tutorialSpinnerAttack":
				Singletons.tutorialManager.tutorialSpinnerAttackPlayed = preference.data  == "true";
				break;
			case "tutorialStormAttack":
				Singletons.tutorialManager.tutorialStormAttackPlayed = preference.data  == "true";
				break;
			case "tutorialAscension":
				Singletons.tutorialManager.tutorialAscencionPlayed = preference.data  == "true";
				break;
			case "tutorialSpinnerSwitch":
				Singletons.tutorialManager.tutorialSpinnerSwitchPlayed = preference.data  == "true";
				break;
			case "tutorialSpinnerRail":
				Singletons.tutorialManager.tutorialSpinnerRailPlayed = preference.data  == "true";
				break;
			case "eboniteArmorUnlocked":
				Singletons.inventory.eboniteArmorUnlocked = preference.data  == "true";
				break;
			}
		}
		if(OnPreferenceReceiveHandler != null)
		{
			OnPreferenceReceiveHandler();
		}
	}
	
	private void InitVolume()
	{
		// Saved volumes are percentages, so 75 becomes 0.75. UpdateOptions multiplies by 100 to
		// send them back.
		float musicVolume = this.saveGame.options.musicVolume * 0.01f;
		float fxVolume = this.saveGame.options.fxVolume * 0.01f;
		AudioController.SetCategoryVolume("Music", musicVolume);
		AudioController.SetCategoryVolume("SFX", fxVolume);
	}
	
	/// <summary>
	/// Linear search by weaponId. Returns null when the save has no config for the weapon.
	/// </summary>
	private WeaponConfig GetWeaponConfigByWeaponComponentId(int weaponComponentId)
	{
		for(int i = 0; i < this.saveGame.weaponConfigs.Length; i++)
		{
			if(this.saveGame.weaponConfigs[i].weaponId == weaponComponentId)
			{
				return this.saveGame.weaponConfigs[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Sends the server request without waiting, and changes the local save whatever the reply.
	/// With no save loaded, only the server is updated.
	/// </summary>
	public void UpdatePreference(string key, string data)
	{
		bool hasUpdate = false;
		
		// server
		Singletons.webService.SendPostRequest("updateUserPreferences", new WebServiceCallback(OnUpdatePreference), 
		                                      new Hashtable { 
			{ "sessionId", sessionId },
			{ "key", key },
			{ "data", data }
		});
		
		// client
		if(this.saveGame != null)
		{
			foreach(Preference preference in this.saveGame.preferences)
			{
				// Every entry with the key is overwritten, so duplicate keys stay in step.
				if(preference.key == key)
				{
					preference.data = data;
					hasUpdate = true;
				}
			}
			
			// An unknown key is appended by copying into an array one element longer. An empty
			// array becomes a one-element array.
			if(!hasUpdate && this.saveGame.preferences.Length > 0)
			{
				Preference[] newPreferences = new Preference[this.saveGame.preferences.Length + 1];
				this.saveGame.preferences.CopyTo(newPreferences, 0);
				newPreferences[newPreferences.Length - 1] = new Preference();
				newPreferences[newPreferences.Length - 1].key = key;
				newPreferences[newPreferences.Length - 1].data = data;
				this.saveGame.preferences = newPreferences;		
			}
			else if(!hasUpdate && this.saveGame.preferences.Length == 0)
			{
				Preference[] newPreferences = new Preference[1];
				newPreferences[newPreferences.Length - 1] = new Preference();
				newPreferences[newPreferences.Length - 1].key = key;
				newPreferences[newPreferences.Length - 1].data = data;
				this.saveGame.preferences = newPreferences;	
			}
		}
	}
	
	/// <summary>
	/// Returns the first match, or an empty string when the key is absent or no save is loaded.
	/// </summary>
	public string GetPreferenceValue(string key)
	{
		if(this.saveGame != null)
		{
			foreach(Preference preference in this.saveGame.preferences)
			{
				if(preference.key == key)
				{
					return preference.data;
				}
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Failures are only logged. The local value set by UpdatePreference is kept.
	/// </summary>
	private void OnUpdatePreference(WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			PreferenceUpdateResponse status = BUFjson.Decode<PreferenceUpdateResponse>(info.text);
			if(status.error != null)
			{
				Debug.LogWarning("Failed to update user preference. Error: " + status.error.ToString());
			}
		}
		else
		{
			Debug.LogWarning("Failed to update user preference. Error: " + info.error);
		}
	}

	public void UpdateOptions()
	{
		// Reads the current mixer volumes, not the save, and rounds them to whole percentages, so
		// 0.756 sends 76.
		Singletons.webService.SendPostRequest("updateConfig", new WebServiceCallback(OnUpdateptions), 
		                                      new Hashtable { 
			{ "sessionId", sessionId},
			{ "musicVolume", Mathf.RoundToInt(AudioController.GetCategoryVolume("Music") * 100) },
			{ "fxVolume", Mathf.RoundToInt(AudioController.GetCategoryVolume("SFX") * 100) }
		});
	}
	
	/// <summary>
	/// Decodes the reply with the preference response type and only logs failures.
	/// </summary>
	private void OnUpdateptions(WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			PreferenceUpdateResponse status = BUFjson.Decode<PreferenceUpdateResponse>(info.text);
			if(status.error != null)
			{
				Debug.LogWarning("Failed to update user preference. Error: " + status.error.ToString());
			}
		}
		else
		{
			Debug.LogWarning("Failed to update user preference. Error: " + info.error);
		}
	}

	/// <summary>
	/// Shares the saveBonusGame endpoint with SaveBonusWarrior. The gold field distinguishes this
	/// request, and both values are sent as strings.
	/// </summary>
	public void SaveBonusGold(string _idKey , string _gold)
	{
		Singletons.webService.SendPostRequest("saveBonusGame", new WebServiceCallback(OnSaveResponse), 
		                                      new Hashtable { 
			{ "sessionId", sessionId},
			{ "riftKey", _idKey },
			{ "gold", _gold },
		});
	}

	public void StartNewGame( WebServiceCallback onNewGameCallback)
	{
		// The local game state is reset before the server confirms.
		Singletons.gameManager.StartNewGame();
		// This becomes the onLogin callback. The failure paths in OnStartNewGame call it without a
		// null check, so it must not be null.
		this.onLogin = onNewGameCallback;
		Singletons.webService.SendPostRequest("startNewGame", new WebServiceCallback(OnStartNewGame),
		                                      new Hashtable { 
			{ "sessionId", sessionId }
		});
	}

	public void SaveBonusWarrior(string _idKey , string _beywarrior)
	{
		Singletons.webService.SendPostRequest("saveBonusGame", new WebServiceCallback(OnSaveResponse), 
		                                      new Hashtable { 
			{ "sessionId", sessionId},
			{ "riftKey", _idKey },
			{ "componentId", _beywarrior },
		});
	}

	private void OnSaveResponse(WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			PreferenceUpdateResponse status = BUFjson.Decode<PreferenceUpdateResponse>(info.text);
			if(status.error != null)
			{
				Debug.LogWarning("Failed to save bonus. Error: " + status.error.ToString());
			}
		}
		else
		{
			Debug.LogWarning("Failed to save bonus. Error: " + info.error);
		}
	}
	
	private void OnStartNewGame(WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			NewGameResponse status = BUFjson.Decode<NewGameResponse>(info.text);
			if(status.error == null)
			{
				// On success, progression is reloaded, so OnUserProgression reapplies the save and
				// then calls the callback.
				Singletons.webService.SendPostRequest("getUserProgression", new WebServiceCallback(OnUserProgression), 
				                                      new Hashtable { 
					{ "sessionId", sessionId }
				});
			}
			else
			{
				Debug.LogWarning("Failed to start a new game. Error: " + status.error.ToString());
				info.isSuccess = false;
				info.error = status.error.ToString();
				this.onLogin(info);
			}
		}
		else
		{
			Debug.LogWarning("Failed to start a new game. Error: " + info.error);
			this.onLogin(info);
		}
	}

	/// <summary>
	/// Same flow as StartNewGame, against the startNewGamePlus endpoint.
	/// </summary>
	public void StartNewGamePlus( WebServiceCallback onNewGamePlusCallback)
	{
		Singletons.gameManager.StartNewGamePlus();
		this.onLogin = onNewGamePlusCallback;
		Singletons.webService.SendPostRequest("startNewGamePlus", new WebServiceCallback(OnStartNewGamePlus),
		                                      new Hashtable { 
			{ "sessionId", sessionId }
		});
	}
	
	private void OnStartNewGamePlus(WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			NewGameResponse status = BUFjson.Decode<NewGameResponse>(info.text);
			if(status.error == null)
			{
				Singletons.webService.SendPostRequest("getUserProgression", new WebServiceCallback(OnUserProgression), 
				                                      new Hashtable { 
					{ "sessionId", sessionId }
				});
			}
			else
			{
				Debug.LogWarning("Failed to start a new game plus. Error: " + status.error.ToString());
				info.isSuccess = false;
				info.error = status.error.ToString();
				this.onLogin(info);
			}
		}
		else
		{
			Debug.LogWarning("Failed to start a new game plus. Error: " + info.error);
			this.onLogin(info);
		}
	}

	/// <summary>
	/// Only a transport failure is logged; the reply is not decoded.
	/// </summary>
	public void SendFinishGame()
	{
		Singletons.webService.SendPostRequest("finishGame", new WebServiceCallback(OnFinishGame), 
		                                      new Hashtable { 
			{ "sessionId", sessionId }
		});
	}

	private void OnFinishGame(WebServiceInfo info)
	{
		if(info.isSuccess)
		{
		}
		else
		{
			Debug.Log("Failed to finish game");
		}
	}
}
