/*
 * Plays the game through Host with simulated time, the EasyJoystick axis and HUD button presses,
 * and checks health, sounds, HUD labels, animation state and positions after set amounts of time.
 * The helpers build the scene objects in code: a spinner enemy template, spawn points, crates,
 * rails and a rewritten loot table. The spawn point, crate and rail builders create them inside
 * Engine.Build and return them through captured locals. Each test starts with Host.PlayAsGuest.
 * Approach and Walk drive the stick and set it back to zero before returning, so no stick input
 * leaks into the steps that follow.
 */
using pumpkin.display;
using pumpkin.text;
using pumpkin.ui;
using UnityEngine;
using Xunit;

// Jobs 14-19: moving, fighting with the weapon, the spinner (dash, rails, switches) and the storm attack in Level_01.
public class CombatTests
{
	/// <summary>
	/// The object is parented first and then given localPosition, so `at` is an offset from the
	/// parent; Marker and PlaceSpawnPoint instead set a world position after parenting.
	/// </summary>
	static GameObject Part(GameObject parent, string name, Vector3 at)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = at;
		return go;
	}

	// The little spinner enemy as its prefab is made: body, spinner model, weapon, armor, head FX, explosion, AI and aggro
	static GameObject SmallSpinnerPrefab()
	{
		// The tests find the spawned copy by the name "SmallSpinner(Clone)", so this object must
		// keep the name "SmallSpinner".
		GameObject go = Engine.Prefab(new GameObject("SmallSpinner"));
		go.tag = "Enemy";
		go.layer = LayerMask.NameToLayer("Enemy");
		go.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		SphereCollider body = go.AddComponent<SphereCollider>();
		body.center = new Vector3(0, 1, 0);
		SmallSpinner enemy = go.AddComponent<SmallSpinner>();
		// The tests count down from 150. The charged hit and each combo hit take 50 (150 → 100 →
		// 50 → 0), and the dash takes 10 (150 → 140).
		enemy.maxHealth = 150;
		enemy.attackDamage = 5;
		// Zero keeps these enemies from exploding; the explosion test raises it to 100 on its own
		// template.
		enemy.explosionPercent = 0;
		// MoneyLoot gives this category a 100 percent money drop, so the two must match for the
		// combo test to see the gold.
		enemy.category = LootContainer.Category.ENEMY_EASY;
		enemy.commonLootMin = enemy.commonLootMax = 1;
		enemy.model = Part(go, "Model", Vector3.zero);
		enemy.sModel = Part(enemy.model, "Animated", Vector3.zero);
		enemy.sModel.AddComponent<Animation>();
		enemy.spinner = Part(go, "Spinner", Vector3.zero);
		enemy.animationController = go.AddComponent<LittleSpinnerAnimation>();
		enemy.headPosition = Part(enemy.model, "Head", new Vector3(0, 1.5f, 0)).transform;
		enemy.headFX = new AscencionFX();
		enemy.headFX.normalFX = Host.FxPrefab("HeadFX");
		enemy.weapon = Part(go, "Weapon", Vector3.zero).AddComponent<LittleSpinnerEnemy>();
		enemy.weapon.gameObject.AddComponent<Ascension>();
		enemy.armor = go.AddComponent<BaseArmor>();
		enemy.smallHit = Singletons.player.smallHit;
		enemy.bigHit = Singletons.player.bigHit;
		enemy.effectCollider = Part(go, "Explosion", Vector3.zero).AddComponent<Explosion>();
		SphereCollider blast = enemy.effectCollider.gameObject.AddComponent<SphereCollider>();
		// The blast trigger starts disabled, so the explosion collider touches nothing until
		// something enables it.
		blast.isTrigger = true;
		blast.enabled = false;
		enemy.explosionFX = Part(go, "ExplosionFX", Vector3.zero).AddComponent<ParticleSystem>();
		enemy.explosionAnticipationFX = Part(go, "AnticipationFX", Vector3.zero).AddComponent<ParticleSystem>();
		go.AddComponent<SteeringAgentComponent>();
		go.AddComponent<PathAgentComponent>();
		go.AddComponent<Interaction_Chase>();
		go.AddComponent<Interaction_Wander>();
		GameObject aggro = Part(go, "Aggro", Vector3.zero);
		SphereCollider aggroSphere = aggro.AddComponent<SphereCollider>();
		aggroSphere.isTrigger = true;
		// Radius 6 exceeds the 3-unit spawn offset the combat tests use, so the player starts
		// inside the aggro sphere.
		aggroSphere.radius = 6;
		aggro.AddComponent<OnCollisionAggro>().enemyScript = enemy;
		return go;
	}

	// A spawn point of the level (under SpawnManager) that spawns the enemy prefab when the player comes near
	static SpawnPoint PlaceSpawnPoint(GameObject enemyPrefab, Vector3 at)
	{
		SpawnPoint point = null;
		// The spawn point is made in the Build callback and handed out through `point`, so the
		// callback must have run by the time Build returns.
		Engine.Build(() =>
		{
			point = Part(GameObject.Find("SpawnManager"), "SpawnPoint", Vector3.zero).AddComponent<SpawnPoint>();
			// Part left the point at the manager's origin; setting position afterwards makes `at`
			// a world point.
			point.transform.position = at;
			point.enemyPrefabs = new GameObject[] { enemyPrefab };
			// The combat tests place the point 3 units ahead, right on this radius. The spinner
			// test places it 8 ahead and drives in until the clone appears.
			point.triggerRadius = 3;
		});
		return point;
	}

	// The level's loot table: a small money pickup that enemies of the easy category always drop
	static GameObject MoneyLoot()
	{
		GameObject money = Engine.Prefab(new GameObject("MoneySmall"));
		SphereCollider pick = money.AddComponent<SphereCollider>();
		pick.isTrigger = true;
		pick.radius = 1.5f;
		money.AddComponent<MoneyPickup>();
		money.AddComponent<LootDrop>();
		// Every loot level gets the same money entry, so the drop does not depend on which level
		// is current.
		foreach (LootLevelData level in Singletons.lootManager.lootLevelData)
		{
			Loot loot = level.lootTable[(int)Loot.Category.MONEY_SMALL];
			loot.prefabGO = money;
			loot.lootDataArray[(int)LootContainer.Category.ENEMY_EASY].percentSpawn = 100;
		}
		return money;
	}

	// A crate of the level that storm and charged attacks break
	static GPIDestrutible PlaceCrate(Vector3 at)
	{
		GPIDestrutible crate = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject("Crate");
			go.tag = "Destructible";
			go.layer = LayerMask.NameToLayer("Environment");
			go.transform.position = at;
			// A 1×2×1 box lifted by 1 spans from the crate's foot up to a height of 2.
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = new Vector3(0, 1, 0);
			box.size = new Vector3(1, 2, 1);
			crate = go.AddComponent<GPIDestrutible>();
			crate.destroyBy = Ascension.ASCENSION_TYPE.NONE;
		});
		return crate;
	}

	static string Label(string name)
	{
		// The cast requires the name to resolve to a MovieClip. Its currentLabel is what the storm
		// token checks read as "on" or "off".
		return ((MovieClip)Host.Find(name)).currentLabel;
	}

	// Picks up the spinner placed at the player's feet and transforms with the HUD toggle
	static void RideSpinner()
	{
		// tgl_spinner only appears once the pickup is collected, so the click must come after the
		// 0.5 s wait.
		Host.PlacePickup<SpinnerPickup>("SpinnerPickup", Singletons.player.transform.position);
		Host.Frames(0.5f);
		Host.Click("tgl_spinner");
		Assert.True(Singletons.player.onSpinner);
	}

	static Transform Marker(GameObject parent, string name, Vector3 at)
	{
		GameObject go = Part(parent, name, Vector3.zero);
		go.transform.position = at;
		go.AddComponent<MeshRenderer>();
		return go.transform;
	}

	// A rail as a level places it: its end points, and an entrance trigger (a marker in the editor) at its start
	static Rail PlaceRail(string name, Vector3 start, Vector3 end)
	{
		Rail rail = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject(name);
			go.transform.position = start;
			rail = go.AddComponent<Rail>();
			rail.EndPoint = Marker(go, "EndPoint", end);
			rail.EndPointReverse = Marker(go, "EndPointReverse", start);
			Transform entrance = Marker(go, "RailEntrance", start);
			// The 2×2×2 trigger is lifted by 1 so it reaches from the ground to a height of 2 at
			// the rail start, where the spinner drives in.
			BoxCollider gate = entrance.gameObject.AddComponent<BoxCollider>();
			gate.isTrigger = true;
			gate.center = new Vector3(0, 1, 0);
			gate.size = new Vector3(2, 2, 2);
			entrance.gameObject.AddComponent<RailEntrance>();
		});
		return rail;
	}

	// the player walks up to the enemy with the joystick until it is close in front of the warrior
	static void Approach(Enemy enemy)
	{
		Transform player = Singletons.player.transform;
		// This tries for at most 90 frames. It stops once the enemy is within 2.2 units and within
		// about 18 degrees of the model's facing (cos 18° ≈ 0.95).
		for (int i = 0; i < 90; i++)
		{
			Vector3 to = enemy.transform.position - player.position;
			if (to.magnitude < 2.2f && Vector3.Dot(to.normalized, Singletons.player.model.transform.forward) > 0.95f) break;
			to.Normalize();
			// The stick is given in the player's own frame: x along player.right and y along
			// player.forward. An enemy straight ahead gives (0, 1), and one to the right gives (1,
			// 0).
			EasyJoystick.hostAxis = new Vector2(Vector3.Dot(to, player.right), Vector3.Dot(to, player.forward));
			Host.Frames(Host.frameTime);
		}
		// The stick is zeroed so the player stands for the attack that follows.
		EasyJoystick.hostAxis = Vector2.zero;
	}

	[Fact]
	public void JoystickMovesTheWarriorWhoseChargedAttackAndComboKillAnEnemyThatDropsLoot()
	{
		Host.PlayAsGuest();
		Transform player = Singletons.player.transform;
		Vector3 start = player.position, right = player.right;
		// One second of full right stick must carry him more than 3 units along his starting right
		// with a height change under 0.1. The extra 0.5 s at rest lets him stop.
		EasyJoystick.hostAxis = new Vector2(1, 0);
		Host.Frames(1f);
		EasyJoystick.hostAxis = Vector2.zero;
		Host.Frames(0.5f);
		Vector3 moved = player.position - start;
		Assert.True(Vector3.Dot(moved, right) > 3 && Mathf.Abs(moved.y) < 0.1f, "moved " + moved);

		// charge while the enemy spawns and comes, release when it is near
		MoneyLoot();
		// The button stays held through the spawn and the approach, so the charge builds for at
		// least 0.7 s before the release.
		UserInputHelper.Press("btn_attack");
		Host.Frames(0.6f);
		SpawnPoint point = PlaceSpawnPoint(SmallSpinnerPrefab(), player.position + Singletons.player.model.transform.forward * 3);
		Host.Frames(0.1f);
		SmallSpinner enemy = GameObject.Find("SmallSpinner(Clone)").GetComponent<SmallSpinner>();
		Approach(enemy);
		UserInputHelper.Release("btn_attack");
		Host.Frames(0.5f);
		// 150 − 50 from the charged hit.
		Assert.Equal(100, enemy.currentHealth);
		Assert.True(AudioController.IsPlaying("EnemyBigHurt"));

		Approach(enemy);
		UserInputHelper.Click("btn_attack");
		Host.Frames(0.6f);
		Assert.Equal(50, enemy.currentHealth);
		// A single tap gives only the first combo hit, so the second combo sound must not be
		// playing yet.
		Assert.False(AudioController.IsPlaying("DualCombo2"));
		Approach(enemy);
		UserInputHelper.Click("btn_attack");
		// Two taps 0.3 s apart chain into the second combo hit, which takes the last 50.
		Host.Frames(0.3f);
		UserInputHelper.Click("btn_attack");
		Host.Frames(0.6f);
		Assert.True(AudioController.IsPlaying("DualCombo2"));
		Assert.Equal(0, enemy.currentHealth);

		// it dies, tells its spawn point and drops its money, which the player picks up
		Host.Frames(1.5f);
		// This uses == rather than Assert.Null because a destroyed Unity object only compares
		// equal to null through its == operator.
		Assert.True(enemy == null);
		// aliveCount is private and is read by reflection. A value of 0 shows the spawn point was
		// told of the death.
		Assert.Equal(0, (int)typeof(SpawnPoint).GetField("aliveCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(point));
		Assert.Equal("10", ((TextField)Host.Find("view_Hud.obj_gold.txt_label")).text);
	}

	[Fact]
	public void SpinnerPickedUpTheWarriorTransformsDashesIntoAnEnemyAndItsStormAttackBreaksACrate()
	{
		Host.PlayAsGuest();
		Player player = Singletons.player;
		// The spinner toggle does not exist until the spinner is picked up.
		Assert.Null(Host.Find("view_Hud.tgl_spinner"));
		Host.PlacePickup<SpinnerPickup>("SpinnerPickup", player.transform.position);
		Host.Frames(0.5f);
		Assert.True(Singletons.inventory.spinnerMecanicUnlocked);
		Assert.NotNull(Host.Find("view_Hud.tgl_spinner"));
		Assert.NotNull(Host.Find("view_Hud.btn_stormAttack"));
		Assert.Null(GameObject.Find("SpinnerPickup"));

		// a storm token: its tutorial message stops the game until tapped
		Host.PlacePickup<StormTokenPickup>("StormTokenPickup", player.transform.position);
		Host.Frames(0.5f);
		Assert.Equal(1, Singletons.inventory.stormTokenCurrent);
		Assert.Equal("on", Label("view_Hud.obj_stormTokens.mc_token1"));
		Assert.True(Singletons.gameManager.isPaused);
		Host.Click("mc_background");
		Host.Frames(1f);
		Assert.False(Singletons.gameManager.isPaused);

		// the storm attack (Pegasus: a typhoon going ahead) breaks a crate and uses the token
		GPIDestrutible crate = PlaceCrate(player.transform.position + player.model.transform.forward * 3);
		Host.Click("btn_stormAttack");
		Assert.NotNull(GameObject.Find("Typhoon(Clone)"));
		// After 3 s the crate is gone and the single token is spent. After 7 s more (10 s in all)
		// the typhoon has vanished, and with no token left a further click spawns none.
		Host.Frames(3f);
		Assert.True(crate == null);
		Assert.Equal(0, Singletons.inventory.stormTokenCurrent);
		Assert.Equal("off", Label("view_Hud.obj_stormTokens.mc_token1"));
		Host.Frames(7f);
		Assert.Null(GameObject.Find("Typhoon(Clone)"));
		Host.Click("btn_stormAttack");
		Assert.Null(GameObject.Find("Typhoon(Clone)"));

		Host.Click("tgl_spinner");
		Assert.True(player.onSpinner);
		Assert.True(player.spinner.gameObject.activeSelf);
		Assert.Equal(1f, player.rigidbody.mass);

		// the spinner drives on: a spawned enemy ahead is dashed into
		Vector3 ahead = player.model.transform.forward;
		PlaceSpawnPoint(SmallSpinnerPrefab(), player.transform.position + ahead * 8);
		// The spinner keeps driving while this waits up to 60 frames for the spawn.
		for (int i = 0; i < 60 && GameObject.Find("SmallSpinner(Clone)") == null; i++) Host.Frames(Host.frameTime);
		SmallSpinner enemy = GameObject.Find("SmallSpinner(Clone)").GetComponent<SmallSpinner>();
		// The enemy must still be more than 2 units away, so the 10 damage (150 → 140) comes from
		// the dash the click starts.
		Assert.True(Vector3.Distance(enemy.transform.position, player.transform.position) > 2);
		UserInputHelper.Click("btn_attack");
		Host.Frames(0.5f);
		Assert.True(player.spinner.IsAttacking);
		Assert.Equal(140, enemy.currentHealth);
		Assert.True(AudioController.IsPlaying("EnemyBigHurt"));
	}

	[Fact]
	public void OnTheSpinnerTheWarriorRidesARailJumpsOverToAnotherAndPopsOffAtItsEnd()
	{
		Host.PlayAsGuest();
		Player player = Singletons.player;
		RideSpinner();
		// side is Cross(up, ahead). With ahead along +z this gives +x, the player's right, since
		// Unity's axes are left-handed.
		Vector3 at = player.transform.position, ahead = player.model.transform.forward, side = Vector3.Cross(Vector3.up, ahead);
		// Rail1 runs straight ahead from 4 to 24 units. Rail2 crosses 14 ahead, running from 30 to
		// 8 units to the side. The OffMeshArea 10 ahead names Rail2 as the rail to jump to.
		PlaceRail("Rail1", at + ahead * 4, at + ahead * 24);
		Rail other = PlaceRail("Rail2", at + ahead * 14 + side * 30, at + ahead * 14 + side * 8);
		Engine.Build(() =>
		{
			GameObject go = new GameObject("OffMeshArea");
			go.transform.position = at + ahead * 10;
			BoxCollider area = go.AddComponent<BoxCollider>();
			area.isTrigger = true;
			area.size = new Vector3(3, 4, 3);
			go.AddComponent<OffMeshArea>().railToJumpOn = other;
		});

		// The spinner drives forward on its own and should reach Rail1's entrance, 4 units ahead,
		// within 60 frames.
		for (int i = 0; i < 60 && !player.isOnRail; i++) Host.Frames(Host.frameTime);
		Assert.True(player.isOnRail);
		Vector3 docked = player.transform.position;
		EasyJoystick.hostAxis = new Vector2(1, 0);
		Host.Frames(0.5f);
		EasyJoystick.hostAxis = Vector2.zero;
		Vector3 slid = player.transform.position - docked;
		// Full right stick for 0.5 s still moves him only along the rail: more than 1 unit ahead
		// and less than 0.1 sideways.
		Assert.True(Vector3.Dot(slid, ahead) > 1 && Mathf.Abs(Vector3.Dot(slid, side)) < 0.1f, "slid " + slid);

		for (int i = 0; i < 150 && player.railToJumpOn == null; i++) Host.Frames(Host.frameTime);
		Assert.Equal(other, player.railToJumpOn);
		Host.Click("btn_attack");
		// He gets up to 300 frames to ride Rail2 to its end. He must leave it within 1.5 units of
		// its EndPoint, 14 ahead and 8 to the side.
		for (int i = 0; i < 300 && player.isOnRail; i++) Host.Frames(Host.frameTime);
		Assert.False(player.isOnRail);
		Assert.True(Vector3.Distance(player.transform.position, other.EndPoint.position) < 1.5f);
		Vector3 off = player.transform.position;
		Host.Frames(1.5f);
		Vector3 drove = player.transform.position - off;
		// Only horizontal travel counts, so a drop from the rail's height does not.
		Assert.True(new Vector3(drove.x, 0, drove.z).magnitude > 2, "drove " + drove);
	}

	[Fact]
	public void OnTheSpinnerTheWarriorTapsASwitchUntilTheDoorIsUpThenDrivesOn()
	{
		Host.PlayAsGuest();
		Player player = Singletons.player;
		RideSpinner();
		Vector3 ahead = player.model.transform.forward;
		SwitchMovingObject door = null;
		Switch lever = null;
		Engine.Build(() =>
		{
			door = new GameObject("Door").AddComponent<SwitchMovingObject>();
			door.transform.position = player.transform.position + ahead * 10;
			lever = new GameObject("Switch").AddComponent<Switch>();
			lever.tag = "Switch";
			lever.transform.position = player.transform.position + ahead * 4;
			BoxCollider pad = lever.gameObject.AddComponent<BoxCollider>();
			pad.isTrigger = true;
			pad.center = new Vector3(0, 1, 0);
			pad.size = new Vector3(2, 2, 2);
			lever.objectToMove = door;
			lever.gainValueFactor = 10;
			lever.isTutorial = true;
			lever.TutorialSpinnerGO = Engine.Prefab(new GameObject("TutorialSpinnerSwitch"));
			lever.TutorialSpinnerGO.AddComponent<TutorialSpinnerSwitchStart>();
		});
		Vector3 closed = door.transform.position;

		for (int i = 0; i < 60 && !player.isOnSwitch; i++) Host.Frames(Host.frameTime);
		Assert.True(player.isOnSwitch);
		// 0.6 s lets the spinner settle onto the pad, ending within 0.5 units of the switch.
		Host.Frames(0.6f);
		Assert.True(Vector3.Distance(player.transform.position, lever.transform.position) < 0.5f);
		Assert.True(GameObject.Find("TutorialSpinnerSwitch(Clone)").activeSelf);
		// Three taps lift the door part way: more than 0.5 but less than its final 5 units.
		for (int i = 0; i < 3; i++) Host.Click("btn_attack");
		float half = door.transform.position.y - closed.y;
		Assert.True(half > 0.5f && half < 5);
		// This taps every 0.1 s, at most 30 times, until the switch releases the player. The door
		// then sits exactly 5 units above where it started.
		for (int i = 0; i < 30 && player.isOnSwitch; i++) { UserInputHelper.Click("btn_attack"); Host.Frames(0.1f); }
		Assert.Equal(closed + new Vector3(0, 5, 0), door.transform.position);
		Assert.False(player.isOnSwitch);
		Assert.True(Singletons.tutorialManager.tutorialSpinnerSwitchPlayed);
		Assert.Null(GameObject.Find("TutorialSpinnerSwitch(Clone)"));

		Vector3 at = player.transform.position;
		Host.Frames(1f);
		// Once released from the switch, the spinner drives on more than 2 units in one second.
		Assert.True(Vector3.Distance(player.transform.position, at) > 2);
	}

	// the player walks a little: until then he stands still while attacking
	static void Walk()
	{
		EasyJoystick.hostAxis = new Vector2(1, 0);
		Host.Frames(0.5f);
		EasyJoystick.hostAxis = Vector2.zero;
		Host.Frames(0.5f);
	}

	[Fact]
	public void WithATwoHandedWeaponATapAfterAShortChargeStopsTheChargeAnimation()
	{
		Host.PlayAsGuest();
		Singletons.inventory.EquipWeapon(1, false);	// LDrago's hammer, held in both hands
		Host.Frames(0.5f);
		Animation model = Singletons.player.model.GetComponentInChildren<Animation>();
		// let go as soon as the charge shows, before it is complete: it plays back
		Walk();
		UserInputHelper.Press("btn_attack");
		// This waits at most 30 frames for Charge_2H to become enabled, which is the moment the
		// charge shows.
		for (int i = 0; i < 30 && !model["Charge_2H"].enabled; i++) Host.Frames(Host.frameTime);
		UserInputHelper.Release("btn_attack");
		Host.Frames(0.1f);
		// A negative speed means the charge animation runs backwards after the early release.
		Assert.True(model["Charge_2H"].enabled && model["Charge_2H"].speed < 0);
		UserInputHelper.Click("btn_attack");
		Host.Frames(0.1f);
		Assert.False(model["Charge_2H"].enabled);
	}

	[Fact]
	public void AnEnemyKilledByTheHitThatWouldMakeItRollForAnExplosionDiesWithoutExploding()
	{
		Host.PlayAsGuest();
		GameObject prefab = SmallSpinnerPrefab();
		// Both values are changed on the template before the spawn point is placed, so the clone
		// starts with 50 health. A single 50-damage combo hit then both kills it and is the hit
		// that would roll for the explosion.
		prefab.GetComponent<SmallSpinner>().maxHealth = 50;
		prefab.GetComponent<SmallSpinner>().explosionPercent = 100;
		PlaceSpawnPoint(prefab, Singletons.player.transform.position + Singletons.player.model.transform.forward * 3);
		Host.Frames(0.1f);
		SmallSpinner enemy = GameObject.Find("SmallSpinner(Clone)").GetComponent<SmallSpinner>();
		Approach(enemy);
		UserInputHelper.Click("btn_attack");
		Host.Frames(0.6f);
		Assert.Equal(0, enemy.currentHealth);
		Host.Frames(1.5f);
		Assert.True(enemy == null);
		Assert.False(AudioController.IsPlaying("SpinnerExplosion"));
	}

	[Fact]
	public void AChargedAttackOfAWeaponWithoutAnImpactEffectLeavesItReadyToAttackAgain()
	{
		Host.PlayAsGuest();
		Singletons.player.weapon.chargedImpactFX = null;	// none assigned, as BaseWeapon.Start allows
		Walk();
		UserInputHelper.Press("btn_attack");
		// The button is held 1.2 s, long enough that the release gives the charged impact sound.
		Host.Frames(1.2f);
		UserInputHelper.Release("btn_attack");
		Host.Frames(2f);
		Assert.True(AudioController.IsPlaying("ChargeAttackDualImpact"));
		// The sound is stopped first, so the check below passes only on a newly played combo
		// sound.
		AudioController.Stop("DualCombo1");
		UserInputHelper.Click("btn_attack");
		Host.Frames(0.6f);
		Assert.True(AudioController.IsPlaying("DualCombo1"));
	}
}
