/*
 * Holds static references to the game's managers, filled in a set order. Prewarm stores the root
 * object and settings, and Init adds or finds each manager, picks a localization folder from the
 * system language and subscribes to level-load events. InitUI builds the UI layers, scale manager
 * and waiters. LevelLoadedReceiver re-fetches the per-level objects after each load. Update has to
 * be called externally each frame, and OnDestroy removes the level-load subscription.
 */
using UnityEngine;

public class Singletons {
	
	public static GameManager gameManager;
	public static CrossPlatformInput input;
	public static CrossPlatformMenu menu;
	public static LevelManager levelManager;
	public static LootManager lootManager;
	public static ScreenScaleManager scaleManager;
	public static Inventory inventory;
	public static InventoryWebservice inventoryWebService;
	public static ShrineManager shrineManager;
	public static GameObject rootGameObject;
	public static XMLParser xmlParser;
	public static WebServiceManager webService;
	public static UserManager userManager;
	public static RegistrationManager registrationManager;
	public static RedeemCodeManager redeemCodeManager;
	public static Player player;
	public static CameraManager cameraManager;
	public static SpawnManager spawnManager;
	public static MessageManager messageManager;
	public static TutorialManager tutorialManager;
	
	public static BridgeInputMobile bridgeInputMobile;
	
	public static ViewManager viewManager;
	public static PromptManager promptManager;
	public static WaitingManager waitingManager;
	
	/// <summary>
	/// Kept only until Init copies it into GameManager.
	/// </summary>
	static bool cheatActivated;
	
	static GameObject quitGamePrefab;
	static GameObject[] plopsPrefab;
	
	public Singletons ()
	{
			
	}
	
	public static void Prewarm (GameObject root, bool _cheatActivated, GameObject _quitGamePrefab, GameObject[] _plopsPrefab) {
		// Init copies these values into the components it creates, so Prewarm has to run first.
		rootGameObject 	= root;
		cheatActivated	= _cheatActivated;
		quitGamePrefab 	= _quitGamePrefab;
		plopsPrefab		= _plopsPrefab;
		
		Localization.Init ();
	}
		
	public static void Init () {
		
		// Adds GameManager to the root object, then hands it the cheat flag and quit prefab saved
		// by Prewarm.
		gameManager = rootGameObject.AddComponent<GameManager> ();
		gameManager.cheatActivated = cheatActivated;
		gameManager.quitGamePrefab = quitGamePrefab;
		
		input = rootGameObject.AddComponent<CrossPlatformInput> ();
		menu = rootGameObject.AddComponent<CrossPlatformMenu> ();
		messageManager = rootGameObject.AddComponent<MessageManager> ();
		levelManager = rootGameObject.AddComponent<LevelManager> ();
		
		levelManager.plopsPrefab = plopsPrefab;
		
		tutorialManager = rootGameObject.AddComponent<TutorialManager> ();
		// GameObject.Find returns null when no active object has this exact name, and the
		// GetComponent call that follows then throws.
		inventory = GameObject.Find ("ItemManager").GetComponent<Inventory>();
		lootManager = GameObject.Find ("ItemManager").GetComponent<LootManager>();
		inventoryWebService = GameObject.Find ("ItemManager").GetComponent<InventoryWebservice>();
		shrineManager = GameObject.Find ("ItemManager").GetComponent<ShrineManager>();
		// Unlike the managers above, ScreenScaleManager is looked up, so it has to already exist
		// on the root object.
		scaleManager = rootGameObject.GetComponent<ScreenScaleManager>();
		
		webService = GameObject.Find ("WebService").GetComponent<WebServiceManager>();
		
		userManager = GameObject.Find("UserManager").GetComponent<UserManager>();
		
		registrationManager = GameObject.Find("RegistrationManager").GetComponent<RegistrationManager>();
		
		redeemCodeManager = GameObject.Find("RedeemCodeManager").GetComponent<RedeemCodeManager>();
		
		SingletonMonoBehaviour.SetSingletonType (typeof(AudioController));
		rootGameObject.AddComponent<GameLayer> ();
		
		xmlParser 	= new XMLParser ();
		
		// Maps Unity's system language name to a locale folder, for example French to "fr-fr" and
		// Dutch to "nl-be"; any unlisted language uses "en-us".
		string systemLanguage = Application.systemLanguage.ToString();
		string usedLanguage;
		
		switch(systemLanguage){
				
			case "English":
				usedLanguage = "en-us";
				break;
			
			case "Italian":
				usedLanguage = "it-it";
				break;
			
			case "German":
				usedLanguage = "de-de";
				break;
			
			case "Greek":
				usedLanguage = "el-gr";
				break;
			
			case "Spanish":
				usedLanguage = "es-es";
				break;
			
			case "French":
				usedLanguage = "fr-fr";
				break;
			
			case "Dutch":
				usedLanguage = "nl-be";
				break;
			
			case "Portuguese":
				usedLanguage = "pt-pt";
				break;
			
			case "Turkish":
				usedLanguage = "tr-tr";
				break;
			
			default:
				usedLanguage = "en-us";
				break;
		}
		
		gameManager.currentLocal = usedLanguage;
		
		// For example, French loads "xml/localization/fr-fr/common".
		Localization.LoadFile ("xml/localization/"+ usedLanguage +"/common", "common", true);
		
		
		bridgeInputMobile = new BridgeInputMobile();

		viewManager = new ViewManager();
		promptManager = new PromptManager();
		
		
		// Subscribes to a static event, so each extra Init call adds another handler until
		// OnDestroy removes one.
		LevelManager.LevelLoadedHandler += LevelLoadedReceiver;
		
		// Activates the root object once all its components have been added.
		rootGameObject.gameObject.SetActive(true);

	}
	
	public static void InitUI () {
		
		ELayer.Init();
		EView.Init();
		EPrompt.Init();
		
		// Falls back to the main camera before any level has set cameraManager.
		if(cameraManager != null){
			scaleManager.WorldCamera = cameraManager.camera;
		} else{
			scaleManager.WorldCamera = Camera.mainCamera;
		}
		
		// Refreshes the scale using the camera chosen just above.
		scaleManager.RefreshScale ();
		
		scaleManager.AddchildBars();
		
		waitingManager = new WaitingManager();
		waitingManager.init();
		
		Waiter waiter01;
		waiter01 = new Waiter();
		// Registers the loader visual under the "LEVEL_LOADING" key on the waiter layer.
		waiter01.Init( new pumpkin.display.MovieClip("60-Swf/PreloaderVisual.swf:asset_Loader"), ELayer.WAITER );
		waitingManager.AddWaiter (waiter01, "LEVEL_LOADING");
		
	}
	
	public static void LevelLoadedReceiver() {
		
		// Re-fetched after every load, since each level has its own Player, camera and spawn
		// objects.
		player = GameObject.Find("Player").GetComponent<Player>();
		cameraManager = GameObject.Find("PlayerCamera").GetComponent<CameraManager>();
		spawnManager = GameObject.Find("SpawnManager").GetComponent<SpawnManager>();
		
		// Runs only after the player exists, once the level has loaded.
		input.moveInput.Init();
		
		lootManager.InvokeLastCheck();
		
	}
	
	public static void Update () {
		
		// Has to be called from a MonoBehaviour each frame, since this static class gets no Unity
		// callbacks.
		bridgeInputMobile.Update();
		
	}
	
	public static void OnDestroy () {
		
		LevelManager.LevelLoadedHandler -= LevelLoadedReceiver;
		
	}
	
}
