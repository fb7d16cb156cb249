/*
 * Drives the game as a player would, through Host clicks, joystick axes and frame waits, and reads
 * the server's answers directly to check what was saved. Play registers an account and writes its
 * starting save, Restart boots and logs in, and UseShrine builds a shrine in front of the player
 * and hits it; the facts build on these in that order. The session field holds the session of the
 * account made last, so Save, Gold and Config read that account. Values that reach the server
 * later are polled for with Host.Until instead of read at once.
 */
using System;
using System.Linq;
using System.Text.Json;
using pumpkin.display;
using pumpkin.text;
using pumpkin.ui;
using UnityEngine;
using Xunit;

// Jobs 21, 24-31, 33 and 35 (and 6 from a shrine): shrines of peace and the menus they open, the inventory, the rift and
// the end of the game, logged in against the server stand-in, with the level content placed as a scene would place it.
public class ShrineTests
{
	/// <summary>
	/// Set by Play, or by the rift fact through NewAccount; every server read below passes it.
	/// </summary>
	static string session;

	// A registered player whose save on the server holds that gold (and the given shrine-save fields, e.g. unlocks),
	// logged in and continuing in Level_01.
	static void Play(int gold, string save = "")
	{
		string username = OnlineServer.NewAccount("secret99", out session);
		// The extra save text is spliced in after lastCheckPoint, so it must begin with a comma:
		// Play(7000, ",\"inventory\":[...]") sends gold 7000, an empty lastCheckPoint, then the
		// inventory array. The empty checkpoint means no shrine has been used yet.
		OnlineServer.Post("shrineUpdate", "sessionId", session, "data", "{\"gold\":" + gold + ",\"lastCheckPoint\":\"\"" + save + "}");
		Restart(username);
	}

	// The game started anew, logged in as that player, then continue.
	static void Restart(string username)
	{
		Host.Boot();
		// The web service is pointed at OnlineServer.Url after the boot and before the login
		// click, so the login goes to the server the account was made on.
		Singletons.webService.Init(OnlineServer.Url);
		Host.Click("btn_login");
		UserInputHelper.Type("mc_username.txt_label", username);
		UserInputHelper.Type("mc_password.txt_label", "secret99");
		Host.Click("prompt_Login.btn_ok");
		// The continue button only appears once the login has answered, and the attack button once
		// the level has loaded, so both are waited for.
		Host.Until(() => Host.Find("btn_continue") != null, "the login");
		Host.Click("btn_continue");
		Host.Until(() => Host.Find("btn_attack") != null, "the level");
	}

	static JsonElement Save()
	{
		// Each call fetches a fresh progression, so a condition polled on it sees saves made since
		// the last call.
		return JsonDocument.Parse(OnlineServer.Post("getUserProgression", "sessionId", session)).RootElement.GetProperty("saveGame");
	}

	static int Gold()
	{
		return JsonDocument.Parse(OnlineServer.Post("getUserProgression", "sessionId", session)).RootElement.GetProperty("gold").GetInt32();
	}

	static JsonElement Config(string list, string key, int id)
	{
		// FirstOrDefault yields a default JsonElement, whose ValueKind is Undefined, when no entry
		// has that id, for example before a bought weapon's config has reached the server.
		return Save().GetProperty(list).EnumerateArray().FirstOrDefault(c => c.GetProperty(key).GetInt32() == id);
	}

	static int Int(JsonElement e, string key)
	{
		// That Undefined element gives -1 instead of throwing, so a condition polled by Host.Until
		// stays false until the entry exists.
		return e.ValueKind == JsonValueKind.Object ? e.GetProperty(key).GetInt32() : -1;
	}

	static string Text(string name)
	{
		return ((TextField)Host.Find(name)).text;
	}

	static string Label(string name)
	{
		// The button's frame label shows its state; the facts read locked after a buy or an equip.
		return ((MovieClip)Host.Find(name)).currentLabel;
	}

	static Vector3 InFront(float distance)
	{
		// Uses the model's forward, the way the warrior faces, which can differ from the player
		// transform's forward.
		return Singletons.player.transform.position + Singletons.player.model.transform.forward * distance;
	}

	// Something the player's weapon hits: tag Destructible, a solid box
	static GameObject Destructible(string name, Vector3 at)
	{
		GameObject go = new GameObject(name);
		// The tag and the Environment layer make the object something the weapon's attack hits.
		go.tag = "Destructible";
		go.layer = LayerMask.NameToLayer("Environment");
		go.transform.position = at;
		BoxCollider box = go.AddComponent<BoxCollider>();
		// Centred one unit up with a size of 2, the box spans from the ground to two units high
		// around the position.
		box.center = new Vector3(0, 1, 0);
		box.size = new Vector3(2, 2, 2);
		return go;
	}

	// A shrine of peace placed in front of the player, hit with the attack button: its view opens and the server has its save.
	static ShrineOfPeace UseShrine(int index)
	{
		ShrineOfPeace shrine = null;
		Engine.Build(() =>
		{
			// Two units in front of the warrior is within reach of a plain attack; the index
			// becomes the saved checkpoint 1- plus the index, so UseShrine(2) saves 1-2.
			shrine = Destructible("ShrineOfPeace" + index, InFront(2)).AddComponent<ShrineOfPeace>();
			shrine.index = index;
			shrine.shrineFX = new GameObject("ShrineFX").AddComponent<ParticleSystem>();
			shrine.shrineFX.transform.parent = shrine.transform;
		});
		Host.Click("btn_attack");
		// Both must hold: the view is on screen and the server's lastCheckPoint reads 1- and the
		// index.
		Host.Until(() => Host.Find("view_Shrine") != null && Save().GetProperty("lastCheckPoint").GetString() == "1-" + index, "the shrine's save");
		return shrine;
	}

	// Pickups of permanent unlocks at the player's feet: an ascension and the ebonite armor; the ascension's message is
	// closed with a tap.
	static void CollectAscensionAndEboniteArmor()
	{
		Engine.Build(() =>
		{
			GameObject go = new GameObject("AscensionPickup");
			go.transform.position = Singletons.player.transform.position;
			go.AddComponent<SphereCollider>().isTrigger = true;
			AscensionPickup ascension = go.AddComponent<AscensionPickup>();
			ascension.ascensionType = Ascension.ASCENSION_TYPE.DARKNESS;
			// The same componentID 402 is then looked for in unlockedComponents of the server
			// save.
			ascension.componentID = 402;
			ascension.crystal = new GameObject("Crystal");
			ascension.darkness = new GameObject("Darkness");
			ascension.lightning = new GameObject("Lightning");
			ascension.crystal.transform.parent = ascension.darkness.transform.parent = ascension.lightning.transform.parent = go.transform;
			go = new GameObject("EboniteArmorPickup");
			go.transform.position = Singletons.player.transform.position;
			go.AddComponent<SphereCollider>().isTrigger = true;
			go.AddComponent<AlternateArmorPickup>();
		});
		// Half a second of frames lets both triggers fire before the message is tapped away.
		Host.Frames(0.5f);
		Host.Click("mc_background");
	}

	[Fact]
	public void ShrineHealsSetsTheCheckpointSavesThePickupsAndContinueReturnsToPlay()
	{
		Play(1200);
		CollectAscensionAndEboniteArmor();
		// Lowered to 40 so that the shrine's heal back to maxHealth shows.
		Singletons.player.currentHealth = 40;
		ShrineOfPeace shrine = UseShrine(2);

		Assert.Equal(Singletons.player.maxHealth, Singletons.player.currentHealth);
		// The checkpoint is set seven units behind the shrine along world -Z, not at the shrine
		// itself.
		Assert.Equal(shrine.transform.position - Vector3.forward * 7, Singletons.gameManager.CurrentCheckPoint);
		Assert.Equal(Localization.Localize("Shrine", "mc_saved"), Text("view_Shrine.mc_saved.txt_label"));
		// Gold stays 1200: using the shrine spends nothing.
		Assert.Equal(1200, Gold());
		Assert.Contains(Save().GetProperty("unlockedComponents").EnumerateArray(), c => c.GetProperty("componentId").GetInt32() == 402);
		Assert.True(Config("beyWarriorConfigs", "beyWarriorId", 1).GetProperty("eboniteArmorUnlocked").GetBoolean());

		Host.Click("btn_continue");
		Assert.Null(Host.Find("view_Shrine"));
		Assert.NotNull(Host.Find("view_Hud"));
		Vector3 before = Singletons.player.transform.position;
		// The joystick is pushed right for half a second; the player must gain more than one unit
		// of x, showing movement is back once the view closes.
		EasyJoystick.hostAxis = new Vector2(1, 0);
		Host.Frames(0.5f);
		EasyJoystick.hostAxis = Vector2.zero;
		Assert.True(Singletons.player.transform.position.x > before.x + 1, "the player walks again");
	}

	[Fact]
	public void StoreBuysAWeaponAndARiftKeyAndRefusesWhenGoldIsShort()
	{
		// 14500 covers the daggers at 4000 (down to 10500) and then the rift key at 10000 (down to
		// 500), leaving too little for the axe.
		Play(14500);
		UseShrine(1);
		Host.Click("btn_store");
		Assert.Equal(Localization.Localize("Weapon", "WindDaggers"), Text("mc_productTitle.txt_label"));
		Host.Click("btn_buy");
		Assert.Equal("10500", Text("view_Shop.mc_money.txt_label"));
		Assert.Equal("locked", Label("btn_buy"));
		Assert.True(Singletons.inventory.FindWeaponInfo(105).isUnlocked);
		// Weapon 105 appears in weaponConfigs only once the purchase is saved; Int gives -1 until
		// then.
		Host.Until(() => Int(Config("weaponConfigs", "weaponId", 105), "weaponId") == 105, "the weapon on the server");
		Assert.Equal(10500, Gold());

		Host.Click("btn_rightArrow");
		Host.Click("btn_buy");
		// The key comes back from the server, so its arrival in the inventory is polled.
		Host.Until(() => Singletons.inventory.SecretKey.Count == 1, "the rift key");
		Assert.Equal(500, Singletons.inventory.currentMoney);
		// The key string the inventory holds must appear in the server's progression text.
		Assert.Contains(Singletons.inventory.SecretKey[0], OnlineServer.Post("getUserProgression", "sessionId", session));

		// Two steps left from the rift key land on the axe, weapon 104.
		Host.Click("btn_leftArrow");
		Host.Click("btn_leftArrow");
		Assert.Equal(Localization.Localize("Weapon", "StormAxe"), Text("mc_productTitle.txt_label"));
		Host.Click("btn_buy");
		Assert.Equal(Localization.Localize("Store", "notEnoughMoneyPopupContent"), Text("prompt_CancelPopup.mc_content.txt_label"));
		Assert.False(Singletons.inventory.FindWeaponInfo(104).isUnlocked);
		Assert.Equal(500, Singletons.inventory.currentMoney);
	}

	[Fact]
	public void UpgradeViewUpgradesTheWeaponAndAppliesAWeaponAndAnArmorAscension()
	{
		// Component 402 in the inventory makes the darkness ascension available; the
		// obj_weaponAscension panel stays absent until its button is clicked.
		Play(7000, ",\"inventory\":[{\"componentId\":402,\"levelUnlocked\":1}]");
		UseShrine(1);
		Host.Click("btn_upgrade");
		Assert.Null(Host.Find("obj_weaponAscension"));
		// This first upgrade costs 500, taking 7000 to 6500, and raises the weapon to level 1.
		Host.Click("obj_weaponUpgrade.btn_upgrade");
		BaseWeapon weapon = ((ItemInfoWeapon)Singletons.inventory.GetCurrentWeapon()).weaponScript;
		Assert.Equal(1, weapon.level);
		Assert.Equal("6500", Text("view_Upgrade.mc_gold.txt_label"));

		Host.Click("btn_weaponAscension");
		Host.Click("obj_weaponAscension.btn_darknessApply");
		Assert.Equal(Ascension.ASCENSION_TYPE.DARKNESS, weapon.Ascension.ascensionType);
		// Both the inventory's weapon script and the weapon the player holds must carry the
		// ascension.
		Assert.Equal(Ascension.ASCENSION_TYPE.DARKNESS, Singletons.player.weapon.Ascension.ascensionType);
		Host.Click("btn_armorAscension");
		Host.Click("obj_armorAscension.btn_darknessApply");
		Assert.Equal(Ascension.ASCENSION_TYPE.DARKNESS, ((ItemInfoArmor)Singletons.inventory.GetCurrentArmor()).armorScript.ProtectionAscension.ascensionType);
		// The two ascensions spend the remaining 6500 together, leaving 0.
		Assert.Equal("0", Text("view_Upgrade.mc_gold.txt_label"));

		// On the server the armor ascension is stored on the warrior's config as ascensionId 402,
		// and the weapon's upgrade and ascension on weapon 101's config.
		Host.Until(() => Int(Config("beyWarriorConfigs", "beyWarriorId", 1), "ascensionId") == 402
			&& Int(Config("weaponConfigs", "weaponId", 101), "weaponUpgradeLevel") == 1
			&& Int(Config("weaponConfigs", "weaponId", 101), "ascensionId") == 402, "the upgrade and ascensions on the server");
		Assert.Equal(0, Gold());
	}

	[Fact]
	public void InventoryEquipsAnotherWeaponAndTheEboniteArmor()
	{
		// No shrine here: the inventory opens from the HUD. With 0 gold nothing is bought; weapon
		// 105 comes from the save and the ebonite armor is unlocked for warrior 1.
		Play(0, ",\"inventory\":[{\"componentId\":105,\"levelUnlocked\":1}],\"eboniteArmorsUnlocked\":[1]");
		Host.Click("btn_inventory");
		Host.Click("btn_weapons");
		Assert.Equal(Localization.Localize("Weapon", "WindDaggers"), Text("obj_item2.mc_name.txt_label"));
		// Equipping swaps the player's weapon object; the equipped item's button then shows
		// locked.
		Host.Click("obj_item2.btn_equip");
		Assert.StartsWith("WindDaggers", Singletons.player.weapon.name);
		Assert.Equal("locked", Label("obj_item2.btn_equip"));

		Host.Click("btn_back");
		Host.Click("btn_armors");
		Host.Click("obj_eboniteArmor.btn_equip");
		Assert.True(Singletons.player.armor.isEbonite);
		// The armor shows through the material on the model's skinned mesh.
		Assert.StartsWith("PegasusEboniteArmor", Singletons.player.model.GetComponentInChildren<SkinnedMeshRenderer>().material.name);
		Assert.Equal("locked", Label("obj_eboniteArmor.btn_equip"));

		// The warrior's config must mark the ebonite armor equipped and point at the config of
		// weapon 105.
		Host.Until(() => Config("beyWarriorConfigs", "beyWarriorId", 1).GetProperty("eboniteArmorEquipped").GetBoolean()
			&& Int(Config("weaponConfigs", "weaponId", 105), "weaponConfigId") == Int(Config("beyWarriorConfigs", "beyWarriorId", 1), "weaponConfigId"),
			"the weapon and armor on the server");
	}

	[Fact]
	public void WarriorViewChangesTheBeyWarrior()
	{
		// Component 2 in the inventory unlocks warrior 2, the one the right arrow then reaches.
		Play(0, ",\"inventory\":[{\"componentId\":2,\"levelUnlocked\":1}]");
		UseShrine(1);
		Host.Click("btn_warrior");
		Host.Click("btn_rightArrow");
		Assert.Equal(Localization.Localize("Beywarrior", "LDrago"), Text("view_WarriorSelection.mc_beywarrior.txt_label"));
		// Starting the game closes the view back to the HUD and rebuilds the player with the new
		// warrior's model, spinner and weapon.
		Host.Click("btn_startGame");

		Assert.NotNull(Host.Find("view_Hud"));
		Assert.Equal("LDrago", Singletons.inventory.GetCurrentBeyWarrior().name);
		Assert.StartsWith("LDrago", Singletons.player.model.name);
		Assert.Equal("LDragoSpinner", Singletons.inventory.GetCurrentSpinner().name);
		Assert.StartsWith("LDragoHammer", Singletons.player.weapon.name);
		// The save's equippedBeyWarriorConfigId has to match warrior 2's config id.
		Host.Until(() => Save().GetProperty("equippedBeyWarriorConfigId").GetInt32() == Int(Config("beyWarriorConfigs", "beyWarriorId", 2), "beyWarriorConfigId"), "the warrior on the server");
	}

	// At a new shrine in front of the player, the warrior view: the arrow, then start. The shrine is then taken away, so
	// that the next one stands alone in front of the player.
	static void ChangeWarrior(int shrine, string arrow)
	{
		ShrineOfPeace used = UseShrine(shrine);
		Host.Click("btn_warrior");
		Host.Click(arrow);
		Host.Click("btn_startGame");
		GameObject.Destroy(used.gameObject);
	}

	[Fact]
	public void ChangingBackToAWarriorEquipsTheSpinnerItHadAndKeepsItInTheNextLevel()
	{
		Play(0, ",\"inventory\":[{\"componentId\":2,\"levelUnlocked\":1}]");
		// Warrior 2 takes the spinner pickup, the player changes back to warrior 1 and then again
		// to warrior 2, whose spinner must follow him.
		ChangeWarrior(1, "btn_rightArrow");
		// the spinner pickup (Pegasus's spinner) at L-Drago's feet
		Host.PlacePickup<SpinnerPickup>("SpinnerPickup", Singletons.player.transform.position);
		// Half a second lets the pickup's trigger fire before the next shrine is built.
		Host.Frames(0.5f);
		ChangeWarrior(2, "btn_leftArrow");
		ChangeWarrior(3, "btn_rightArrow");
		Assert.Equal("LDrago", Singletons.inventory.GetCurrentBeyWarrior().name);
		Assert.StartsWith("PegasusSpinner", Singletons.player.spinner.name);
		// and keeps it in the next level
		Singletons.levelManager.LoadeLevelWithNumber(2);
		Host.Until(() => Host.Find("btn_attack") != null, "the level");
		Assert.StartsWith("PegasusSpinner", Singletons.player.spinner.name);
	}

	[Fact]
	public void ContinueAfterARestartReturnsToTheShrineWithItsState()
	{
		Play(1000);
		// The username is kept because Restart logs in again by name.
		string username = Singletons.userManager.username;
		CollectAscensionAndEboniteArmor();
		UseShrine(2);
		Host.Click("btn_upgrade");
		// The upgrade costs 500, taking 1000 to the 500 checked after the restart.
		Host.Click("obj_weaponUpgrade.btn_upgrade");
		Host.Click("btn_back");
		Host.Click("btn_continue");
		Host.Click("btn_inventory");
		Host.Click("btn_armors");
		Host.Click("obj_eboniteArmor.btn_equip");
		// The restart waits until both changes are on the server; otherwise the new login could
		// read a save without them.
		Host.Until(() => Config("beyWarriorConfigs", "beyWarriorId", 1).GetProperty("eboniteArmorEquipped").GetBoolean()
			&& Int(Config("weaponConfigs", "weaponId", 101), "weaponUpgradeLevel") == 1, "the changes on the server");

		Restart(username);
		Assert.Equal("Level_01", Application.loadedLevelName);
		// Continuing places the player at the scene's Shrine2, matching the 1-2 checkpoint saved
		// by UseShrine(2).
		Assert.Equal(GameObject.Find("Shrine2").transform.position, Singletons.player.transform.position);
		Assert.Equal(500, Singletons.inventory.currentMoney);
		Assert.Equal(1, Singletons.player.weapon.level);
		Assert.True(Singletons.player.armor.isEbonite);
		Assert.True(Singletons.inventory.GetAscensionUpgrade(Ascension.ASCENSION_TYPE.DARKNESS).isUnlocked);
	}

	// The last treasure of the game, with its end-game script, in front of the player, opened with the attack button.
	static void OpenEndGameChest()
	{
		Engine.Build(() =>
		{
			GameObject go = Destructible("FinalChest", InFront(2));
			go.AddComponent<Animation>();
			TreasureChest chest = go.AddComponent<TreasureChest>();
			chest.dropPoint = new GameObject("DropPoint");
			chest.dropPoint.transform.parent = go.transform;
			chest.prize = Engine.Prefab(new GameObject("Trophy"));
			go.AddComponent<EndGameTrigger>();
		});
		Host.Click("btn_attack");
		// Six and a half seconds of frames let the chest open and its end-game trigger run before
		// the end screen is checked.
		Host.Frames(6.5f);
	}

	[Fact]
	public void EndGameSendsFinishGameThenTheEndScreenStartsNewGamePlusOrGoesToTheMainMenu()
	{
		Play(0);
		OpenEndGameChest();
		Host.Until(() => Save().GetProperty("finishedGame").GetBoolean(), "finishGame on the server");
		Assert.Equal(Localization.Localize("EndScreen", "mc_congratulations"), Text("view_EndScreen.mc_congratulations.txt_label"));
		Host.Click("view_EndScreen.btn_newGame");
		// New game plus reloads Level_01, clears finishedGame on the server and leaves the local
		// lastCheckPoint empty.
		Host.Until(() => Host.Find("btn_attack") != null && !Save().GetProperty("finishedGame").GetBoolean(), "the new game plus");
		Assert.Equal("Level_01", Application.loadedLevelName);
		Assert.Equal("", Singletons.userManager.saveGame.lastCheckPoint);

		OpenEndGameChest();
		Host.Click("view_EndScreen.btn_mainMenu");
		// A second chest in the new game plus leads to the same end screen, whose main menu button
		// loads SceneLoader with the start screen.
		Host.Frames(1.5f);
		Assert.Equal("SceneLoader", Application.loadedLevelName);
		Assert.NotNull(Host.Find("view_StartScreen"));
	}

	// back in Level_01 at the last shrine used, or at the level's start when no shrine has been used
	[Theory]
	[InlineData("1-1")]
	[InlineData("")]
	public void RiftKeyOpensTheBonusLevelWhoseCharacterPickupUnlocksAWarrior(string lastCheckPoint)
	{
		// The account, its gold and its rift key are made on the server before the login, with the
		// checkpoint each case gives.
		string username = OnlineServer.NewAccount("secret99", out session);
		OnlineServer.Post("shrineUpdate", "sessionId", session, "data", "{\"gold\":10000,\"lastCheckPoint\":\"" + lastCheckPoint + "\"}");
		// purchaseRiftKey answers with the new key; with 10000 gold it can be bought, and the
		// login then brings it into the inventory.
		string key = JsonDocument.Parse(OnlineServer.Post("purchaseRiftKey", "sessionId", session)).RootElement.GetProperty("riftKey").GetString();
		Restart(username);
		Engine.Build(() =>
		{
			GameObject go = new GameObject("LockedPassage");
			go.transform.position = Singletons.player.transform.position;
			go.AddComponent<BoxCollider>().isTrigger = true;
			// The passage sits at the player's feet as a trigger, so it fires on the next frames
			// and asks through the yes/no prompt.
			LockedPassage passage = go.AddComponent<LockedPassage>();
			passage.destination = new GameObject("RiftPortal");
			passage.destination.AddComponent<MeshRenderer>();
			passage.entryPoint = "SpawnPosition1";
		});
		Host.Frames(0.5f);
		Host.Click("prompt_YesNoPopup.btn_yes");
		Host.Frames(1.5f);
		Assert.Equal("Level_Bonus", Application.loadedLevelName);

		Host.PlacePickup<CharacterPickup>("CharacterPickup", Singletons.player.transform.position);
		Host.Frames(0.5f);
		// The character pickup both unlocks warrior 2 and uses up the only rift key.
		Assert.True(Singletons.inventory.FindWarriorInfo(2).isUnlocked);
		Assert.Empty(Singletons.inventory.SecretKey);
		Host.Until(() => Int(Config("beyWarriorConfigs", "beyWarriorId", 2), "beyWarriorId") == 2, "the warrior on the server");
		// The used key must be gone from the server's progression as well.
		Assert.DoesNotContain(key, OnlineServer.Post("getUserProgression", "sessionId", session));
		// the inventory tutorial's message holds the game until it is tapped
		Host.Click("mc_background");
		Host.Frames(1.5f);
		Assert.Equal("Level_01", Application.loadedLevelName);
		Assert.True(AudioController.IsPlaying("Level1"));
		Assert.Equal(GameObject.Find("Shrine1").transform.position, Singletons.player.transform.position);
	}
}
