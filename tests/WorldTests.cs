using System;
using pumpkin.display;
using pumpkin.text;
using pumpkin.ui;
using UnityEngine;
using Xunit;

// The level's own objects, placed as the scenes would: pickups, chests, destructibles, checkpoints, hazards, tutorials.
public class WorldTests
{
	// a level object with its script, at a place, with a trigger collider around it
	static T Place<T>(string name, Vector3 position, Action<T> inspector = null) where T : Component
	{
		T component = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			// A trigger, so walking into the object fires its script without blocking the player.
			go.AddComponent<SphereCollider>().isTrigger = true;
			component = go.AddComponent<T>();
			// The inspector sets fields inside the same build, as values saved in a scene would
			// be.
			if (inspector != null) inspector(component);
		});
		return component;
	}

	// the player pushes the joystick for a while toward where the warrior faces (the joystick's axes are the
	// player's right and forward)
	static void Walk(float seconds)
	{
		Transform player = Singletons.player.transform;
		Vector3 facing = Singletons.player.model.transform.forward;
		// The model's facing projected onto the player's axes: facing along player.forward gives
		// (0,1), along player.right gives (1,0).
		EasyJoystick.hostAxis = new Vector2(Vector3.Dot(facing, player.right), Vector3.Dot(facing, player.forward));
		Host.Frames(seconds);
		EasyJoystick.hostAxis = Vector2.zero;
		// A short pause lets the player come to a stop before anything is checked.
		Host.Frames(0.2f);
	}

	static Vector3 Ahead(float distance)
	{
		return Singletons.player.transform.position + Singletons.player.model.transform.forward * distance;
	}

	// runs the test's actions, and fails on any error the game logged meanwhile (exceptions in scripts are logged)
	static void NoErrors(Action action)
	{
		// The console is restored in finally, so a failing assert still leaves it working; the
		// ERROR scan runs only if the actions succeeded.
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter output = new System.IO.StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.DoesNotContain("ERROR", output.ToString());
	}

	static int HudHealth()
	{
		MovieClip gauge = (MovieClip)Host.Find("view_Hud.obj_health");
		// A percentage of the full gauge: a life scale of 0.7 over a full scale of 1 gives 70;
		// after an upgrade, 1.15 over 1.15 gives 100.
		return Mathf.RoundToInt(100 * gauge.getChildByName<MovieClip>("mc_life").scaleX / gauge.getChildByName<MovieClip>("mc_full").scaleX);
	}

	static string HudGold()
	{
		return ((TextField)Host.Find("view_Hud.obj_gold.txt_label")).text;
	}

	[Fact]
	public void WalkingIntoHealthMoneyAndStormTokenPickupsHealsAndAddsGoldAndATokenOnTheHud()
	{
		Host.PlayAsGuest();
		NoErrors(() =>
		{
			// 30 damage from 100 health leaves 70.
			Singletons.player.Hit(30, null, CharacterBase.AttackType.FALL, Vector3.zero, true);
			Host.Frames(0.5f);
			Assert.Equal(70, HudHealth());

			Place<HealthPickup>("HealthPickup", Ahead(2), p => { p.healingValue = 20; p.floatingTextMessage = "health"; });
			// A minimum equal to the maximum makes the gold exact.
			Place<MoneyPickup>("MoneyPickup", Ahead(4), p => { p.minMoneyValue = 25; p.maxMoneyValue = 25; });
			Place<StormTokenPickup>("StormTokenPickup", Ahead(6));
			// Pickups 2, 4 and 6 units ahead are all reached within 1.5 seconds: health 70 + 20 =
			// 90, gold 25, one token.
			Walk(1.5f);

			Assert.Equal(90, HudHealth());
			Assert.Equal("25", HudGold());
			Assert.Equal(1, Singletons.inventory.stormTokenCurrent);
			Assert.Null(GameObject.Find("HealthPickup"));
			Assert.Null(GameObject.Find("MoneyPickup"));
			Assert.Null(GameObject.Find("StormTokenPickup"));
		});
	}

	// a pickup placed where the player stands: picked up on the next frames
	static T Collect<T>(string name, Action<T> inspector = null) where T : Component
	{
		T pickup = Place<T>(name, Singletons.player.transform.position, inspector);
		Host.Frames(0.5f);
		return pickup;
	}

	const string messageBox = "view_Hud.obj_messageBoxContainer";

	// the message box's title on the HUD, then a click on it to go on
	static string MessageTitle()
	{
		string title = ((TextField)Host.Find(messageBox + ".obj_messageBox.mc_messageBox.mc_title.txt_label")).text;
		Host.Click(messageBox + ".mc_background");
		return title;
	}

	[Fact]
	public void CollectingThePermanentUnlocksUpgradesShowsTheirMessageAndKeepsThemForTheGuest()
	{
		Host.PlayAsGuest();
		NoErrors(() =>
		{
			Player player = Singletons.player;
			Inventory inventory = Singletons.inventory;
			LevelManager level = Singletons.levelManager;

			Collect<HealthUpgradePickup>("HealthUpgrade", p => p.componentID = 501);
			// Component 501 raises max health from 100 to 115 and fills the new maximum.
			Assert.Equal(115, player.maxHealth);
			Assert.Equal(115, player.currentHealth);
			Assert.Equal("Health Upgrade", MessageTitle());
			Assert.Equal(100, HudHealth());
			// The gauge frame grows with max health: 115 / 100 = 1.15.
			Assert.Equal(1.15f, ((MovieClip)Host.Find("view_Hud.obj_health.mc_full")).scaleX, 3);

			Collect<StormUpgradePickup>("StormUpgrade", p => p.componentID = 601);
			Assert.Equal(1, inventory.stormUpgradeCurrent);
			Assert.Equal("Storm Token Upgrade", MessageTitle());

			Collect<AscensionPickup>("AscensionPickup", p =>
			{
				p.componentID = 402;
				p.ascensionType = Ascension.ASCENSION_TYPE.DARKNESS;
				p.crystal = new GameObject("Crystal");
				p.darkness = new GameObject("Darkness");
				p.lightning = new GameObject("Lightning");
			});
			Assert.True(inventory.ascensionMecanicUnlocked);
			Assert.True(Array.Find(inventory.ascencionInfos, a => a.ascension == Ascension.ASCENSION_TYPE.DARKNESS).isUnlocked);
			Assert.Equal("Ascension", MessageTitle());

			Collect<AlternateArmorPickup>("AlternateArmor");
			Assert.True(((ItemInfoArmor)inventory.GetCurrentArmor()).isEboniteUnlocked);

			Collect<WeaponPickup>("WeaponPickup");
			ItemInfo weapon = Array.Find(inventory.listWeaponInfo, w => w.isPickable && w.isUnlocked);
			Assert.NotNull(weapon);
			Assert.Equal("Inventory", MessageTitle());
			Assert.True(((MovieClip)Host.Find("view_Hud.mc_feedbackInventory")).isPlaying);

			// Every collected component is recorded as unlocked for this level.
			foreach (int id in new int[] { 501, 601, 402, weapon.componentId })
				Assert.True(level.CheckTempUnlockComponent(id));
			// a pickup already collected is gone when the level shows it again
			Place<HealthUpgradePickup>("HealthUpgradeAgain", Ahead(3), p => p.componentID = 501);
			Host.Frames(0.1f);
			Assert.Null(GameObject.Find("HealthUpgradeAgain"));

			// the spinner: its HUD buttons and tokens, and its script opening the way to the ramps and the spinner prompt
			Assert.Null(Host.Find("view_Hud.tgl_spinner"));
			BoxCollider ramp = null;
			Collect<SpinnerPickup>("SpinnerPickup", p =>
			{
				ramp = new GameObject("Ramp").AddComponent<BoxCollider>();
				// Disabled, so only the spinner pickup's ActivateCollider can turn the ramp on.
				ramp.enabled = false;
				p.gameObject.AddComponent<ActivateCollider>().colliders = new Collider[] { ramp };
			});
			Assert.True(inventory.spinnerMecanicUnlocked);
			Assert.NotNull(Host.Find("view_Hud.tgl_spinner"));
			Assert.NotNull(Host.Find("view_Hud.btn_stormAttack"));
			Assert.NotNull(Host.Find("view_Hud.obj_stormTokens.mc_token4"));
			Assert.True(ramp.enabled);
			Assert.NotNull(Host.Find("prompt_TutorialSpinner"));
			// The prompt pauses the game until it is tapped.
			Assert.Equal(0, Time.timeScale);
			Host.Click("prompt_TutorialSpinner.mc_background");
			Assert.Null(Host.Find("prompt_TutorialSpinner"));
			Assert.Equal(1, Time.timeScale);
		});
	}

	// a chest, pot or rock: solid, tagged for the weapon's hit box
	static T Hittable<T>(string name, Vector3 position, Action<T> inspector = null) where T : Component
	{
		T component = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject(name);
			go.tag = "Destructible";
			go.transform.position = position;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = new Vector3(0, 0.75f, 0);
			box.size = new Vector3(1, 1.5f, 1);
			component = go.AddComponent<T>();
			if (inspector != null) inspector(component);
		});
		return component;
	}

	static GameObject GoldPrefab(string name, int value)
	{
		GameObject go = Engine.Prefab(new GameObject(name));
		go.AddComponent<SphereCollider>().isTrigger = true;
		MoneyPickup money = go.AddComponent<MoneyPickup>();
		// Equal bounds make each drop worth exactly the given value.
		money.minMoneyValue = money.maxMoneyValue = value;
		return go;
	}

	static GameObject Point(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	// a tap on the attack button, or a press held until the charge is complete
	static void Attack(bool charged = false)
	{
		UserInputHelper.Press("btn_attack");
		// A one-second hold reaches full charge, while 0.1 seconds is a tap; the 1.5 seconds
		// afterwards let the swing finish.
		Host.Frames(charged ? 1f : 0.1f);
		UserInputHelper.Release("btn_attack");
		Host.Frames(1.5f);
	}

	[Fact]
	public void HittingChestsAndDestructiblesOpensOrBreaksThemDropsTheirLootAndStartsTheirScript()
	{
		Host.PlayAsGuest();
		NoErrors(() =>
		{
			// level 1's loot table: small gold in chests and pots
			Loot gold = Singletons.lootManager.lootLevelData[0].lootTable[(int)Loot.Category.MONEY_SMALL];
			gold.prefabGO = GoldPrefab("Gold", 10);
			// 100 percent makes the loot drop certain for small chests and destructibles.
			gold.lootDataArray[(int)LootContainer.Category.CHEST_SMALL].percentSpawn = 100;
			gold.lootDataArray[(int)LootContainer.Category.DESTRUCTIBLE].percentSpawn = 100;

			// a rock only breaks under a charged attack (first: the player stands still while attacking until he has walked)
			Hittable<GPIDestrutible>("Rock", Ahead(2), r => r.destroyBy = Ascension.ASCENSION_TYPE.NONE);
			Attack();
			Assert.NotNull(GameObject.Find("Rock"));
			Attack(true);
			Assert.Null(GameObject.Find("Rock"));

			// a chest that needs two hits, its loot dropping at the player's feet, and a bridge it shows
			GameObject bridge = null;
			Hittable<Chest>("Chest", Ahead(2), c =>
			{
				c.hitBeforeAction = 2;
				c.category = LootContainer.Category.CHEST_SMALL;
				// Two drops of 10 gold make the "20" below.
				c.commonLootMin = c.commonLootMax = 2;
				c.dropPoint = new GameObject[] { Point("DropPoint", Singletons.player.transform.position) };
				c.gameObject.AddComponent<Animation>();
				bridge = new GameObject("Bridge");
				c.gameObject.AddComponent<ShowObjectTrigger>().objectToShow = bridge;
			});
			// One frame lets ShowObjectTrigger hide the bridge before the first hit.
			Host.Frames(0.1f);
			Assert.False(bridge.activeSelf);
			Attack();
			Assert.False(bridge.activeSelf);
			Attack();
			Assert.True(bridge.activeSelf);
			Host.Frames(1f);
			Assert.Equal("20", HudGold());

			// a treasure chest's one prize
			Hittable<TreasureChest>("TreasureChest", Ahead(2), c =>
			{
				// A 100-gold prize raises 20 to 120; the pot's single drop of 10 then gives 130.
				c.prize = GoldPrefab("Prize", 100);
				c.dropPoint = Point("PrizePoint", Singletons.player.transform.position);
				c.gameObject.AddComponent<Animation>();
			});
			Attack();
			Host.Frames(1f);
			Assert.Equal("120", HudGold());

			// a pot breaks at the first hit and leaves its gold where it stood
			Hittable<LootContainer>("Pot", Ahead(2), c => c.commonLootMin = c.commonLootMax = 1);
			Attack();
			Assert.Null(GameObject.Find("Pot"));
			// The pot's gold lies where it stood, so the player must walk over it.
			Walk(1f);
			Assert.Equal("130", HudGold());
		});
	}

	// a trap hurts as a weapon with no ascension
	static void Trap(Spike spike)
	{
		spike.gameObject.AddComponent<BaseWeapon>();
		spike.gameObject.AddComponent<Ascension>().ascensionType = Ascension.ASCENSION_TYPE.NONE;
	}

	[Fact]
	public void CheckpointsFallsSpikesAndDeathBringThePlayerBackHurtOrHealedAtTheCheckpoint()
	{
		Host.PlayAsGuest();
		NoErrors(() =>
		{
			Player player = Singletons.player;
			CheckPoint checkPoint = Place<CheckPoint>("CheckPoint", Ahead(2));
			Vector3 safe = Place<FallSave>("FallSave", Ahead(4)).transform.position;
			Walk(1f);
			Assert.Equal(checkPoint.transform.position, Singletons.gameManager.CurrentCheckPoint);

			// past the edge: the fall costs 5 health and puts the player back where he last stood safely
			Walk(0.5f);
			Place<DeathZone>("DeathZone", player.transform.position);
			Host.Frames(0.5f);
			Assert.True(Vector3.Distance(safe, player.transform.position) < 1.5f);
			Assert.Equal(95, HudHealth());

			Spike spike = Place<Spike>("Spike", player.transform.position, Trap);
			Host.Frames(0.5f);
			Assert.Equal(55, HudHealth());
			UnityEngine.Object.Destroy(spike.gameObject);

			// killed: out of the player's hands, then back at the checkpoint with full health
			Host.Frames(2f);
			Place<Spike>("DeadlySpike", player.transform.position, s => { s.damage = 100; Trap(s); });
			Host.Frames(1f);
			Assert.Equal(0, HudHealth());
			Vector3 died = player.transform.position;
			Walk(1f);
			// A dead player ignores the joystick.
			Assert.Equal(died, player.transform.position);
			// Enough time for the respawn at the checkpoint.
			Host.Frames(5f);
			Assert.True(Vector3.Distance(checkPoint.transform.position, player.transform.position) < 0.5f);
			Assert.Equal(100, HudHealth());
		});
	}

	[Fact]
	public void TutorialHintsAndMessagesShowOnTheHudUntilPlayedOrClicked()
	{
		Host.PlayAsGuest();
		NoErrors(() =>
		{
			// the move hint plays on a new player's HUD until he first moves
			MovieClip moveHint = (MovieClip)Host.Find("view_Hud.mc_feedbackMove");
			Assert.True(moveHint.isPlaying);
			Walk(0.3f);
			Assert.False(moveHint.isPlaying);
			Assert.True(Singletons.tutorialManager.tutorialMovePlayed);

			// the first storm token explains the storm attack and holds the game until the box is clicked
			Collect<StormTokenPickup>("StormToken");
			MovieClip box = (MovieClip)Host.Find(messageBox);
			Assert.Equal("in", box.currentLabel);
			Assert.Equal("You got a storm token! Use the Storm Attack button to unleash a powerful storm.",
				((TextField)Host.Find(messageBox + ".obj_messageBox.mc_messageBox.mc_description.txt_label")).text);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("Storm Attack", MessageTitle());
			Assert.Equal("out", box.currentLabel);
			Assert.Equal(1, Time.timeScale);

			// the next one just adds a token
			Collect<StormTokenPickup>("StormToken");
			Assert.Equal(2, Singletons.inventory.stormTokenCurrent);
			Assert.Equal("out", box.currentLabel);
			Assert.Equal(1, Time.timeScale);
		});
	}

	[Fact]
	public void MovingPlatformsWithARandomExtraDistanceMoveAtTheirSpeedAndScrollingTexturesScroll()
	{
		Host.PlayAsGuest();
		Action<MoveObject> platform = m =>
		{
			m.distance = 2;
			m.minStartCooldown = m.maxStartCooldown = 0;
			m.addRandomDistance = true;
			// Equal random bounds make the extra distance exactly 1.
			m.minRandomDistance = m.maxRandomDistance = 1;
		};
		MoveObject lift = Place<MoveObject>("Lift", Ahead(5), m => { platform(m); m.speed = 1; });
		MoveObject sinking = Place<MoveObject>("SinkingPlatform", Ahead(8), m => { platform(m); m.speed = 10; m.reverseSide = true; });
		MovingTexture water = Place<MovingTexture>("Waterfall", Ahead(3), t =>
		{
			t.gameObject.AddComponent<MeshRenderer>();
			t.speed = 0.5f;
			t.speedAxis = new Vector2(0, 1);
		});
		float liftStart = lift.transform.position.y, sinkingStart = sinking.transform.position.y, low = sinkingStart, high = sinkingStart;
		for (int i = 0; i < 30; i++)
		{
			Host.Frames(Host.frameTime);
			low = Math.Min(low, sinking.transform.position.y);
			high = Math.Max(high, sinking.transform.position.y);
		}
		// at 1 a second; sinking 2 below where it starts, each end put out by 1
		Assert.True(Mathf.Abs(liftStart - 1 - lift.transform.position.y) < 0.1f, "lift at " + lift.transform.position.y);
		Assert.True(low < sinkingStart - 2.9f && high > sinkingStart + 0.9f, "sinking between " + low + " and " + high);
		// Speed 0.5 on the y axis scrolls the offset to -0.5, within one decimal.
		Assert.Equal(-0.5f, water.renderer.material.mainTextureOffset.y, 1);
	}

	// a tween moving a level object to a place in half a second
	static TweenObject Tween(string name, Vector3 from, Vector3 to)
	{
		TweenObject tween = new GameObject(name).AddComponent<TweenObject>();
		tween.transform.position = from;
		tween.moveTo = new TweenObject.TweenMoveTo();
		tween.moveTo.objectToTween = tween.gameObject;
		tween.moveTo.position = to;
		tween.moveTo.time = 0.5f;
		return tween;
	}

	[Fact]
	public void ASequenceOfMovingTweensPlaysInTurnAndLeavesTheOtherTweensCallbacksAlone()
	{
		Host.PlayAsGuest();
		Vector3 at = Ahead(6), up = new Vector3(0, 3, 0);
		TweenObject lift = null, second = null;
		Engine.Build(() =>
		{
			// a door that opens, then starts a lift
			TweenObject door = Tween("Door", at, at + up);
			door.enableAtStartUp = true;
			lift = Tween("Lift", at + Vector3.right * 3, at + Vector3.right * 3 + up);
			door.moveTo.onCompleteTarget = lift.gameObject;
			door.moveTo.onCompleteFunction = "StartTweens";
			// two stones that rise one after the other
			GameObject stones = new GameObject("Stones");
			Tween("Stone1", at - Vector3.right * 3, at - Vector3.right * 3 + up).transform.parent = stones.transform;
			second = Tween("Stone2", at - Vector3.right * 5, at - Vector3.right * 5 + up);
			second.transform.parent = stones.transform;
			// The stones start 0.1 seconds after startup, then rise one after the other.
			stones.AddComponent<TweenSequence>().delayIfAtStartUp = 0.1f;
		});
		Host.Frames(2f);
		// Two seconds cover the door (0.5 s) then the lift (0.5 s), and the 0.1 s delay plus two
		// 0.5 s stones.
		Assert.Equal(at.y + 3, lift.transform.position.y, 2);
		Assert.Equal(at.y + 3, second.transform.position.y, 2);
	}

	[Fact]
	public void ClickMessageAfterATimedOneWaitsForTheClick()
	{
		Host.PlayAsGuest();
		Singletons.menu.hud.ShowMessage("Tutorial", "HealthUpgrade", string.Empty, false, 1f, true);
		Host.Frames(0.5f);
		// Asked for while the timed message is still shown, this click message must appear after
		// it and then wait.
		Singletons.menu.hud.ShowMessage("Tutorial", "StormTokenUpgrade", string.Empty, true, 3f, false);
		Host.Frames(2f);
		Assert.Equal("in", ((MovieClip)Host.Find(messageBox)).currentLabel);
		Assert.Equal("Storm Token Upgrade", MessageTitle());
	}
}
