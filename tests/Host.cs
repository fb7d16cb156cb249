using System;
using System.Threading;
using pumpkin.display;
using pumpkin.ui;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does (the boot scene through Scenes.Build) and runs its frames.
public static class Host
{
	/// <summary>
	/// Frames advance at 30 per second, so Frames(1.5f) runs about 45 steps and Walk's 150 steps
	/// cover 5 seconds.
	/// </summary>
	public const float frameTime = 1f / 30f;

	public static void Boot()
	{
		Engine.Reset();
		Application.systemLanguage = SystemLanguage.English; // the tests read the English texts
		// Each boot gets a new, empty temp file for its prefs, so settings saved in one test don't
		// reach the next. The login test at the next start restores the earlier path after
		// booting.
		PlayerPrefs.filePath = System.IO.Path.GetTempFileName();
		// This is set before the boot scene loads. Tests may swap it after booting to add objects
		// to a later level.
		Application.sceneBuilder = Scenes.Build;
		Application.LoadLevel("SceneLoader");
		Frames(1.5f);
	}

	// Start screen → new game → yes, as a guest: Level_01 loads with the player equipped and the HUD shown.
	public static void PlayAsGuest()
	{
		Boot();
		NewGame();
		Assert.Equal("Level_01", Application.loadedLevelName);
	}

	// New game → yes on the start screen, then the level's loading time.
	public static void NewGame()
	{
		Click("btn_newGame");
		Click("btn_yes");
		Frames(3f);
	}

	// A particle effect prefab, as the scripts' FX fields hold them.
	public static GameObject FxPrefab(string name)
	{
		GameObject go = Engine.Prefab(new GameObject(name));
		go.AddComponent<ParticleSystem>();
		return go;
	}

	// A pickup of the level (GPICollectible): a trigger the player walks into
	public static T PlacePickup<T>(string name, Vector3 at) where T : GPICollectible
	{
		T pickup = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject(name);
			go.transform.position = at;
			SphereCollider trigger = go.AddComponent<SphereCollider>();
			trigger.isTrigger = true;
			trigger.center = new Vector3(0, 1, 0);
			pickup = go.AddComponent<T>();
		});
		return pickup;
	}

	public static void Frames(float seconds)
	{
		// No step runs for zero or negative seconds. Frames(frameTime) runs exactly one step.
		for (float t = 0; t < seconds; t += frameTime) Engine.Step(frameTime);
	}

	// Runs frames until the condition holds (web answers come in real time), failing after a few seconds.
	public static void Until(Func<bool> condition, string what)
	{
		// The deadline uses wall-clock time because web answers arrive in real time, not game
		// time. The sleep gives the server thread time to answer.
		DateTime end = DateTime.Now.AddSeconds(10);
		while (!condition())
		{
			Assert.True(DateTime.Now < end, "timed out waiting for " + what);
			Engine.Step(frameTime);
			Thread.Sleep(5);
		}
		// Once the condition holds, the screen gets half a second to react before the caller
		// checks it.
		Frames(0.5f);
	}

	public static void Click(string name, float at = 0.5f)
	{
		// at is where on the control the click lands. On a slider it sets the value: 0.3 gives a
		// volume of 0.3.
		UserInputHelper.Click(name, at);
		Frames(0.5f);
	}

	public static DisplayObject Find(string name)
	{
		return UserInputHelper.Find(MovieClipOverlayCameraBehaviour.instance.stage, name);
	}
}
