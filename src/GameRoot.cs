/*
 * Entry point that runs first. It records which scene to play when started from the loader scene
 * and initializes the static subsystems in order. It then polls for the configuration file, and
 * only after that loads does Update start driving Singletons every frame.
 */
using UnityEngine;
using System.Collections;

public class GameRoot : MonoBehaviour
{
	public LevelManager.Scene sceneToPlay;
	public bool CheatActivated;

	public GameObject QuitGamePrefab;
	public GameObject[] PlopsPrefab;

	private bool callReadyDelegate;
	private bool alreadyInitialize;
	private bool isActive;

	public static string SceneToLoad;
	public static bool StartedFromSceneLoader = false;

    private void Awake()
    {
    	// The chosen scene name is stored only when this runs inside the SceneLoader scene.
    	if(Application.loadedLevelName == LevelManager.Scene.SceneLoader.ToString())
		{
			SceneToLoad = sceneToPlay.ToString();
			StartedFromSceneLoader = true;
		}

		AnalyticManager.Init ();
		GameFeature.Init();
		GameConfig.Init();
		Configuration.Init();
    	// Prewarm runs after the static Init calls, so it can rely on them.
    	Singletons.Prewarm(gameObject, CheatActivated, QuitGamePrefab, PlopsPrefab);

		isActive = false;
		StartCoroutine("LoadConfig");

    }

	private IEnumerator LoadConfig()
	{
		// Retries every half second until LoadFile reports success.
		while(!Configuration.LoadFile("xml/configuration/config","configMobile", true))
		{
			yield return new WaitForSeconds(0.5f);
		}

		isActive = true;
	}


	private void Update()
	{
		// Until the configuration has loaded, Singletons.Update is never called.
		if(isActive)
    	Singletons.Update();
	}
}
