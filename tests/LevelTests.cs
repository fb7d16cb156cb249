/*
 * Drives whole levels through Host. Each test boots the game, usually as a guest, adds objects
 * inside Engine.Build, moves the player with Walk or clicks HUD buttons by name, then asserts on
 * scene objects, singletons and the display tree. Text and Label cast whatever Host.Find returns,
 * so a missing or differently typed display object makes them throw instead of giving null.
 * BossPrefab is shared by both boss tests; each can tune its BossInfo phases before a SpawnPoint
 * clones it. The assembly turns off parallel test runs, so these tests run one at a time over the
 * engine's static state.
 */
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

// Jobs 5, 12, 13, 32, 34 and 38: playing a level as a guest, pausing, quitting, travelling, the boss, the developer start.
public class LevelTests
{
	static string Text(string name)
	{
		return ((TextField)Host.Find(name)).text;
	}

	static string Label(string name)
	{
		return ((MovieClip)Host.Find(name)).currentLabel;
	}

	// A trigger box placed in the level as the scene would have it.
	static GameObject Trigger(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// The box is 4 wide, 2 high and 1 deep.
		box.size = new Vector3(4, 2, 1);
		// The center is raised by 1, so the box spans heights 0 to 2 and its bottom sits at the
		// object's position.
		box.center = new Vector3(0, 1, 0);
		return go;
	}

	// Pushes the joystick until the condition holds (a few seconds at most), then lets it go.
	static void Walk(Vector2 axis, System.Func<bool> until)
	{
		// The joystick axis is set statically; the finally block resets it to zero even when
		// until() throws, so the player does not keep walking into later steps.
		EasyJoystick.hostAxis = axis;
		try
		{
			// At most 150 frames of 1/30 s, which is five seconds of game time. The loop stops
			// early once the condition holds.
			for (int i = 0; i < 150 && !until(); i++) Engine.Step(Host.frameTime);
		}
		finally { EasyJoystick.hostAxis = Vector2.zero; }
		// The condition is checked again after the stick is released, so a walk that never arrives
		// fails here rather than in a later assert.
		Assert.True(until());
	}

	[Fact]
	public void GuestPlaysPausesOnTheMapReadsHowToPlayResumesAndQuitsToTheStartScreen()
	{
		Host.PlayAsGuest();
		// Kept so the test can show later that quitting destroyed this Root and built a new one.
		GameObject root = GameObject.Find("Root");
		Assert.Equal("0", Text("view_Hud.obj_gold.txt_label"));
		Assert.Equal(Singletons.player.maxHealth, Singletons.player.currentHealth);
		Assert.Null(Host.Find("view_Hud.obj_stormTokens"));

		Host.Click("btn_pause");
		Assert.True(Singletons.gameManager.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("show", Label("prompt_Pause.mc_minimap.mc_part1"));
		Assert.Equal("hide", Label("prompt_Pause.mc_minimap.mc_part2"));
		// At the start of Level_01, only the first map part is shown and its explored share reads
		// 0%.
		Assert.Equal("0%", Text("prompt_Pause.mc_minimap.mc_partInfo1.mc_percent.txt_label"));

		Host.Click("btn_howTo");
		Assert.Null(Host.Find("prompt_Pause"));
		Assert.Equal(Localization.Localize("HowToPlay", "mc_subtitleAttack"), Text("prompt_HowToPlay.mc_subtitle.txt_label"));
		Assert.Null(Host.Find("prompt_HowToPlay.btn_left"));
		Assert.NotNull(Host.Find("prompt_HowToPlay.mc_textAttack1"));
		Assert.Null(Host.Find("prompt_HowToPlay.mc_textStormAttack1"));
		// Two presses to the right reach the storm attack page. One press back to the left then
		// lands on the spinner page, so spinner lies between attack and storm attack.
		Host.Click("btn_right");
		Host.Click("btn_right");
		Assert.Equal(Localization.Localize("HowToPlay", "mc_subtitleStormAttack"), Text("prompt_HowToPlay.mc_subtitle.txt_label"));
		Assert.Null(Host.Find("prompt_HowToPlay.mc_textAttack1"));
		Assert.NotNull(Host.Find("prompt_HowToPlay.mc_textStormAttack1"));
		Host.Click("btn_left");
		Assert.Equal(Localization.Localize("HowToPlay", "mc_subtitleSpinner"), Text("prompt_HowToPlay.mc_subtitle.txt_label"));
		// Closing How To Play goes back to the pause prompt, not to the game.
		Host.Click("btn_close");
		Assert.Null(Host.Find("prompt_HowToPlay"));
		Assert.NotNull(Host.Find("prompt_Pause"));

		Host.Click("btn_close");
		Assert.Null(Host.Find("prompt_Pause"));
		Assert.False(Singletons.gameManager.isPaused);
		Assert.Equal(1f, Time.timeScale);

		Host.Click("btn_pause");
		// Quitting from the pause prompt: the start screen must have game time running again.
		Host.Click("btn_quit");
		Host.Frames(2f);
		Assert.Equal("SceneLoader", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		// The old Root was destroyed, so Unity's overloaded == makes it compare equal to null.
		Assert.True(root == null);
		Assert.NotNull(GameObject.Find("Root"));
		Assert.Equal(GameObject.Find("Root"), Singletons.rootGameObject);
		Assert.Null(GameObject.Find("Player"));
		Assert.Null(Host.Find("view_Hud"));
		Assert.Equal("startGame", Label("view_StartScreen"));
		Host.NewGame();
		Assert.Equal("Level_01", Application.loadedLevelName);
		Assert.NotNull(Host.Find("view_Hud"));
	}

	[Fact]
	public void SecretPassageTeleportsAndWarpZoneLoadsTheNextLevelAtItsEntryPoint()
	{
		Vector3 entry = new Vector3(20, 0, 40);
		Host.PlayAsGuest();
		// Wraps the scene builder so that loading Level_02 also creates the FromLevel1 object that
		// the warp zone names as its entry point.
		Application.sceneBuilder = level =>
		{
			Scenes.Build(level);
			if (level == "Level_02") new GameObject("FromLevel1").transform.position = entry;
		};
		Collider gate = null;
		Engine.Build(() =>
		{
			GameObject destination = new GameObject("SecretRoom");
			destination.transform.position = new Vector3(100, 0, 0);
			destination.AddComponent<MeshRenderer>();
			// The passage sits 3 along z and the warp zone 4 along z beside the secret room at x
			// 100, so each is reached by walking forward.
			SecretPassage passage = Trigger("SecretPassage", new Vector3(0, 0, 3)).AddComponent<SecretPassage>();
			passage.destination = destination;
			passage.isEntry = true;
			WarpZone warp = Trigger("WarpZone", new Vector3(100, 0, 4)).AddComponent<WarpZone>();
			warp.sceneLoad = LevelManager.Scene.Level_02;
			warp.entryPoint = "FromLevel1";
			gate = warp.blockingPath = new GameObject("Gate").AddComponent<BoxCollider>();
			gate.transform.position = new Vector3(-50, 0, 0);
		});
		Host.Frames(0.1f);
		Assert.True(gate.enabled);	// closed to guests
		// levelExplored is indexed from zero, so index 1 is Level_02; the developer-scene test
		// reads index 2 for Level_03.
		Assert.False(Singletons.levelManager.levelExplored[1]);

		// x equals exactly 100 only after the passage has moved the player onto its destination.
		Walk(new Vector2(0, 1), () => Singletons.player.transform.position.x == 100);
		Assert.True(AudioController.IsPlaying("SecretArea"));
		Walk(new Vector2(0, 1), () => Application.loadedLevelName == "Level_02");
		Host.Frames(1f);
		// The player must end within half a unit of the entry point that the wrapped builder
		// placed.
		Assert.True(Vector3.Distance(entry, Singletons.player.transform.position) < 0.5f);
		Assert.True(Singletons.levelManager.levelExplored[1]);
		Assert.NotNull(Host.Find("view_Hud.btn_pause"));
	}

	// The boss prefab as the level's designers set it up: a Player-like body chasing through SimplePath, two phases.
	static GameObject BossPrefab()
	{
		// The boss is kept as a template that the spawn point clones, which is why the tests look
		// up "Boss(Clone)".
		GameObject go = Engine.Prefab(new GameObject("Boss"));
		go.tag = "Boss";
		go.layer = LayerMask.NameToLayer("Enemy");
		BeywarriorBoss boss = go.AddComponent<BeywarriorBoss>();
		go.AddComponent<PlayerAnimation>();
		go.AddComponent<PathAgentComponent>();
		go.AddComponent<SteeringAgentComponent>();
		go.AddComponent<Interaction_Chase>();
		go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		BoxCollider body = go.AddComponent<BoxCollider>();
		body.center = new Vector3(0, 1, 0);
		go.AddComponent<CapsuleCollider>().enabled = false;
		boss.transitionFX = new GameObject("TransitionFX").AddComponent<ParticleSystem>();
		boss.transitionFX.transform.parent = go.transform;
		// All three hit effects reuse the player's small hit. The prefab can therefore only be
		// built once a player exists, after PlayAsGuest.
		boss.smallHit = boss.bigHit = boss.criticalHit = Singletons.player.smallHit;
		boss.deathFX = Host.FxPrefab("BossDeathFX");
		boss.burstFX = Host.FxPrefab("BossBurstFX");
		boss.bossInfo = new BossInfo[] { new BossInfo(), new BossInfo() };
		boss.bossInfo[0].attackFrequence = boss.bossInfo[1].attackFrequence = 1;
		// Both phases attack at frequency 1; only the second phase carries a healthRemaining of
		// 50.
		boss.bossInfo[1].healthRemaining = 50;
		return go;
	}

	[Fact]
	public void BossSpawnsNearThePlayerFightsChangesPhaseAndDiesOnceUnderThePlayersBlows()
	{
		Host.PlayAsGuest();
		SpawnPoint point = null;
		Engine.Build(() =>
		{
			point = new GameObject("BossSpawn").AddComponent<SpawnPoint>();
			// The spawn point is 14 units down z, so walking with axis (0, -1) brings the player
			// close enough for the clone to appear.
			point.transform.position = new Vector3(0, 0, -14);
			point.enemyPrefabs = new GameObject[] { BossPrefab() };
		});
		Walk(new Vector2(0, -1), () => GameObject.Find("Boss(Clone)") != null);
		BeywarriorBoss boss = GameObject.Find("Boss(Clone)").GetComponent<BeywarriorBoss>();
		Host.Frames(4f);
		// The boss's model is a clone of the second entry of Scenes.warriors.
		Assert.Equal(Scenes.warriors[1] + "(Clone)", boss.model.name);
		Assert.True(Singletons.player.currentHealth < Singletons.player.maxHealth);
		// The HUD life bar is drawn narrower than the full bar once the player has lost health.
		Assert.True(((MovieClip)Host.Find("obj_health.mc_life")).scaleX < ((MovieClip)Host.Find("obj_health.mc_full")).scaleX);

		// Up to 20 attack clicks, each followed by half a second of frames. The loop stops as soon
		// as the boss's health reaches zero.
		for (int i = 0; i < 20 && boss.currentHealth > 0; i++) Host.Click("btn_attack");
		Assert.True(boss.currentHealth <= 0);
		Assert.NotNull(GameObject.Find("TargetBoss"));
		// one more blow on the dying boss: its spawn point counts the death once
		Host.Click("btn_attack");
		// aliveCount is private and is read by reflection. Zero after the extra blow means the
		// spawn was counted as dead once, not once per hit.
		Assert.Equal(0, (int)typeof(SpawnPoint).GetField("aliveCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(point));
		// Six and a half seconds let the death sequence finish; the destroyed boss then compares
		// equal to null.
		Host.Frames(6.5f);
		Assert.True(boss == null);
	}

	[Fact]
	public void DevelopersBootSceneWithTheCheatOnPlaysItsSceneFromTheStartScreen()
	{
		// as `dotnet run --project example -- Level_03` starts it
		Scenes.developerScene = LevelManager.Scene.Level_03;
		// developerScene is static, so the finally block clears it even if Boot throws, keeping it
		// out of later tests.
		try
		{
			Host.Boot();
		}
		finally
		{
			Scenes.developerScene = null;
		}

		Host.NewGame();
		Assert.Equal("Level_03", Application.loadedLevelName);
		Assert.True(Singletons.levelManager.levelExplored[2]);
		Assert.NotNull(Host.Find("view_Hud.btn_pause"));
	}

	[Fact]
	public void BossOnItsSpinnerBesideThePlayerGetsOffItAfterItsTimeOnTheSpinner()
	{
		Host.PlayAsGuest();
		// The prefab is built outside Engine.Build so its first phase can be changed before
		// spawning: no plain attacks, only spinner attacks.
		GameObject prefab = BossPrefab();
		BossInfo phase = prefab.GetComponent<BeywarriorBoss>().bossInfo[0];
		phase.attackFrequence = 0;
		phase.spinnerAttackFrequence = 1;
		Engine.Build(() =>
		{
			SpawnPoint point = new GameObject("BossSpawn").AddComponent<SpawnPoint>();
			point.transform.position = new Vector3(0, 0, -14);
			point.enemyPrefabs = new GameObject[] { prefab };
		});
		Walk(new Vector2(0, -1), () => GameObject.Find("Boss(Clone)") != null);
		BeywarriorBoss boss = GameObject.Find("Boss(Clone)").GetComponent<BeywarriorBoss>();
		// Up to 300 single frames, ten seconds of game time, for the boss to get on its spinner.
		for (int i = 0; i < 300 && !boss.onSpinner; i++) Host.Frames(Host.frameTime);
		Assert.True(boss.onSpinner);
		// 5 seconds on it (timeOnSpinner), counted at each of its attacks
		for (int i = 0; i < 210 && boss.onSpinner; i++) Host.Frames(Host.frameTime);
		// 210 frames is seven seconds, two more than the boss's time on the spinner.
		Assert.False(boss.onSpinner);
	}
}
