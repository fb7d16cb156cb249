// The host's part of the game's scenes (engine scenes are not written): the objects that the scripts find by name or
// get from the inspector, built as blank placeholders with the components and references that their code uses.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Catalog indexes listBeywarrior, listArmor, listSpinner and storms by this order, so warrior
	/// i gets storm i (Pegasus the Typhoon, LDrago the Firewhirl, Leone the Cyclone); adding a
	/// warrior without a matching storm makes storms[i] throw.
	/// </summary>
	public static readonly string[] warriors = { "Pegasus", "LDrago", "Leone" };
	/// <summary>
	/// Catalog picks each weapon's kind from its name's suffix: PegasusBlades, WindDaggers and
	/// ThunderBlades become dual-wield weapons, the other four two-handed.
	/// </summary>
	public static readonly string[] weapons = { "PegasusBlades", "LDragoHammer", "LeoneStaff", "StormAxe", "WindDaggers", "FlameStaff", "ThunderBlades" };
	// GameRoot's inspector fields for the developer start (CheatActivated, sceneToPlay), when set
	public static LevelManager.Scene? developerScene;

	// Application.sceneBuilder: SceneLoader is the boot scene, the others are levels.
	public static void Build(string level)
	{
		// Any name other than SceneLoader goes to Level.Build, so an unknown level name still gets
		// the generic level objects.
		if (level == "SceneLoader") Boot();
		else Level.Build(level);
	}

	/// <summary>
	/// Boot objects are made with DontDestroyOnLoad so that the managers, camera and catalog still
	/// exist after LoadLevel moves on to a level.
	/// </summary>
	static GameObject Kept(string name)
	{
		GameObject go = new GameObject(name);
		Object.DontDestroyOnLoad(go);
		return go;
	}

	/// <summary>
	/// The catalog entries, FX and hit box below are all made here, so each is the object that
	/// Engine.Prefab returns for a new named GameObject.
	/// </summary>
	static GameObject Prefab(string name)
	{
		return Engine.Prefab(new GameObject(name));
	}

	/// <summary>
	/// Only parents the new object and leaves its position alone; Catalog's part helper adds a
	/// local offset on top of this.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The boot scene: the objects that GameRoot, Singletons.Init and the boot scripts find, kept through the levels.
	static void Boot()
	{
		// The camera is made first because ScreenScaleManager takes its Camera below, and its
		// MovieClipOverlayCameraBehaviour provides the stage that Program.PrintScreen walks.
		GameObject camera = Kept("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<MovieClipOverlayCameraBehaviour>();
		Kept("SoundController").AddComponent<AudioController>();

		GameObject root = Kept("Root");
		GameRoot gameRoot = root.AddComponent<GameRoot>();
		gameRoot.QuitGamePrefab = Prefab("QuitGame");
		gameRoot.QuitGamePrefab.AddComponent<QuitGame>();
		gameRoot.PlopsPrefab = new GameObject[0];
		// This is set only when Program.Main received a level name; otherwise GameRoot keeps its
		// own defaults for both fields.
		if (developerScene != null)
		{
			gameRoot.CheatActivated = true;
			gameRoot.sceneToPlay = developerScene.Value;
		}
		root.AddComponent<ScreenScaleManager>().WorldCamera = camera.GetComponent<Camera>();

		GameObject itemManager = Kept("ItemManager");
		Catalog(itemManager.AddComponent<Inventory>());
		LootManager loot = itemManager.AddComponent<LootManager>();
		// Five loot levels, each kept as a child LootLevel1 to LootLevel5 of ItemManager.
		loot.lootLevelData = new LootLevelData[5];
		for (int i = 0; i < loot.lootLevelData.Length; i++)
		{
			loot.lootLevelData[i] = Child(itemManager, "LootLevel" + (i + 1)).AddComponent<LootLevelData>();
			// One Loot per Loot.Category value, each holding one LootData per
			// LootContainer.Category value; with, say, 3 loot categories and 4 container kinds,
			// each level holds 12 LootData and the five levels hold 60.
			loot.lootLevelData[i].lootTable = new Loot[System.Enum.GetValues(typeof(Loot.Category)).Length];
			for (int c = 0; c < loot.lootLevelData[i].lootTable.Length; c++)
			{
				// a spawn chance (none yet) for each kind of container, as the inspector sizes the array
				Loot entry = loot.lootLevelData[i].lootTable[c] = new Loot();
				entry.lootDataArray = new LootData[System.Enum.GetValues(typeof(LootContainer.Category)).Length];
				// A fresh LootData fills every slot, so none of them is left null.
				for (int k = 0; k < entry.lootDataArray.Length; k++) entry.lootDataArray[k] = new LootData();
			}
		}
		// the text that floats up from a pickup (a 2D Toolkit text and its shadow)
		PickUpTextLoot floatingText = Prefab("PickUpTextLoot").AddComponent<PickUpTextLoot>();
		floatingText.gameObject.AddComponent<tk2dTextMesh>();
		// The text has two tk2dTextMesh components, one on the root and one on its Shadow child,
		// and childTextMeshTk2d points at the second.
		floatingText.childTextMeshTk2d = Child(floatingText.gameObject, "Shadow").AddComponent<tk2dTextMesh>();
		floatingText.speed = 1;
		floatingText.lifeTime = 1.5f;
		loot.prefabTextLoot = floatingText.gameObject;
		itemManager.AddComponent<InventoryWebservice>();
		itemManager.AddComponent<ShrineManager>();

		Kept("WebService").AddComponent<WebServiceManager>();
		Kept("UserManager").AddComponent<UserManager>();
		Kept("RegistrationManager").AddComponent<RegistrationManager>();
		Kept("RedeemCodeManager").AddComponent<RedeemCodeManager>().whereToBuyUrl = "http://127.0.0.1:8085/where-to-buy";
	}

	// The item catalog of ItemManager: prefabs named after the static data's gameAsset, in the warriors' order, with the
	// parts that the scripts reach once they are instantiated onto the player (model anchors, FX, attack data, hit box).
	static void Catalog(Inventory inventory)
	{
		// part makes a child at a local offset, for the anchors and dummies whose positions the
		// scripts use.
		System.Func<GameObject, string, Vector3, GameObject> part = (parent, name, at) =>
		{
			GameObject go = Child(parent, name);
			go.transform.localPosition = at;
			return go;
		};
		// fx returns the ParticleSystem component of the new child, not the GameObject.
		System.Func<GameObject, string, ParticleSystem> fx = (parent, name) => Child(parent, name).AddComponent<ParticleSystem>();
		// fxPrefab makes a standalone prefab; the four made below are created once and referenced
		// by every spinner or weapon that uses them.
		System.Func<string, GameObject> fxPrefab = name =>
		{
			GameObject go = Prefab(name);
			go.AddComponent<ParticleSystem>();
			return go;
		};
		// A single RangeBox serves as rangeBoxPrefab for every AttackData and ChargeAttackData
		// below; its trigger is 2.5 wide and deep and 2 high, centred at height 1 so that its
		// bottom sits at the origin.
		GameObject rangeBox = Prefab("RangeBox");
		rangeBox.AddComponent<RangeBox>();
		BoxCollider hitBox = rangeBox.AddComponent<BoxCollider>();
		hitBox.isTrigger = true;
		hitBox.center = new Vector3(0, 1, 0);
		hitBox.size = new Vector3(2.5f, 2, 2.5f);
		GameObject grindFX = fxPrefab("GrindFX"), crystalFX = fxPrefab("CrystalAscensionFX");
		GameObject darknessFX = fxPrefab("DarknessAscensionFX"), lightningFX = fxPrefab("LightningAscensionFX");

		// storm attacks, one a warrior
		Typhoon typhoon = Prefab("Typhoon").AddComponent<Typhoon>();
		typhoon.stormAttackType = StormAttack.StormAttackType.TYPHOON;
		Child(typhoon.gameObject, "Model").AddComponent<MeshRenderer>();
		FirewhirlController firewhirl = Prefab("Firewhirl").AddComponent<FirewhirlController>();
		firewhirl.stormAttackType = StormAttack.StormAttackType.FIREWHIRL;
		// Three fires, Fire1 to Fire3, each a child carrying a Firewhirl and a ParticleSystem.
		firewhirl.firewhirlGO = new Firewhirl[3];
		for (int i = 0; i < firewhirl.firewhirlGO.Length; i++)
		{
			firewhirl.firewhirlGO[i] = Child(firewhirl.gameObject, "Fire" + (i + 1)).AddComponent<Firewhirl>();
			firewhirl.firewhirlGO[i].gameObject.AddComponent<ParticleSystem>();
		}
		Cyclone cyclone = Prefab("Cyclone").AddComponent<Cyclone>();
		cyclone.stormAttackType = StormAttack.StormAttackType.CYCLONE;
		Child(cyclone.gameObject, "Model").AddComponent<MeshRenderer>();
		StormAttack[] storms = { typhoon, firewhirl, cyclone };

		inventory.listBeywarrior = new GameObject[warriors.Length];
		inventory.listArmor = new GameObject[warriors.Length];
		inventory.listSpinner = new GameObject[warriors.Length];
		for (int i = 0; i < warriors.Length; i++)
		{
			// the model: animated body with its skinned mesh, torso, weapon dummies and FX
			GameObject warrior = inventory.listBeywarrior[i] = Prefab(warriors[i]);
			ItemInfoWarrior info = warrior.AddComponent<ItemInfoWarrior>();
			info.sModelRef = Child(warrior, "Model");
			info.sModelRef.AddComponent<Animation>();
			// Each warrior gets two Diffuse materials named after it, e.g. PegasusArmor and
			// PegasusEboniteArmor, and the skinned mesh starts out with the normal one.
			info.normalArmor = new Material(Shader.Find("Diffuse"));
			info.normalArmor.name = warriors[i] + "Armor";
			info.eboniteArmor = new Material(Shader.Find("Diffuse"));
			info.eboniteArmor.name = warriors[i] + "EboniteArmor";
			info.skinnedMeshWarrior = Child(info.sModelRef, "Mesh").AddComponent<SkinnedMeshRenderer>();
			info.skinnedMeshWarrior.sharedMaterial = info.normalArmor;
			// The torso sits 1.2 up in the model; the weapon dummies are 0.5 to either side of it,
			// and the second right dummy another 0.2 forward.
			GameObject torso = part(info.sModelRef, "Torso", new Vector3(0, 1.2f, 0));
			info.torsoRef = torso.transform;
			info.dummyLeftWeaponRef = part(torso, "DummyLeftWeapon", new Vector3(-0.5f, 0, 0));
			info.dummyRightWeaponRef = part(torso, "DummyRightWeapon", new Vector3(0.5f, 0, 0));
			info.dummyRight2WeaponRef = part(torso, "DummyRight2Weapon", new Vector3(0.5f, 0, 0.2f));
			// Only the left and right dummies carry charge FX; DummyRight2Weapon has none.
			info.chargeIdleLeftFXRef = fx(info.dummyLeftWeaponRef, "ChargeIdleFX");
			info.chargeCompletedLeftFXRef = fx(info.dummyLeftWeaponRef, "ChargeCompletedFX");
			info.chargeIdleRightFXRef = fx(info.dummyRightWeaponRef, "ChargeIdleFX");
			info.chargeCompletedRightFXRef = fx(info.dummyRightWeaponRef, "ChargeCompletedFX");
			// The impact FX sits 1.5 in front of the warrior and the range box anchor 1.2 in
			// front.
			info.impactChargedAttackFXRef = part(warrior, "ImpactChargedAttackFX", new Vector3(0, 0, 1.5f));
			info.impactChargedAttackFXRef.AddComponent<ParticleSystem>();
			info.rangeBoxAnchorRef = part(warrior, "RangeBoxAnchor", new Vector3(0, 0, 1.2f));
			info.spinnerTrailFXRef = fx(warrior, "SpinnerTrailFX");

			// the armor's protection ascension, its element chosen in the upgrade menu
			inventory.listArmor[i] = Prefab(warriors[i] + "Armor");
			// armorScript refers to the BaseArmor on the same prefab, whose Ascension has modifier
			// 0.5 against 1.5 on weapons.
			inventory.listArmor[i].AddComponent<ItemInfoArmor>().armorScript = inventory.listArmor[i].AddComponent<BaseArmor>();
			inventory.listArmor[i].AddComponent<Ascension>().modifier = 0.5f;

			inventory.listSpinner[i] = Prefab(warriors[i] + "Spinner");
			Spinner spinner = inventory.listSpinner[i].AddComponent<Spinner>();
			inventory.listSpinner[i].AddComponent<ItemInfoSpinner>().spinnerScript = spinner;
			spinner.attackFX = fx(inventory.listSpinner[i], "AttackFX");
			Child(inventory.listSpinner[i], "Model").AddComponent<MeshRenderer>();
			spinner.grindFXPrefab = grindFX;
			// storms[i] ties each spinner's storm attack to the warrior with the same index.
			spinner.stormAttack = storms[i];
		}

		// weapons: blades and daggers are held in both hands, the others are two-handed; each part has a trail
		System.Func<GameObject, string, GameObject> trailedPart = (parent, name) =>
		{
			GameObject go = Child(parent, name);
			Child(go, "Trail").AddComponent<TrailRenderer>();
			return go;
		};
		inventory.listWeapon = new GameObject[weapons.Length];
		for (int i = 0; i < weapons.Length; i++)
		{
			GameObject prefab = inventory.listWeapon[i] = Prefab(weapons[i]);
			// heavy is true unless the name ends in Blades or Daggers, e.g. StormAxe is heavy and
			// WindDaggers is not.
			bool heavy = !weapons[i].EndsWith("Blades") && !weapons[i].EndsWith("Daggers");
			BaseWeapon weapon;
			if (heavy)
			{
				TwoHandedWeapon twoHanded = prefab.AddComponent<TwoHandedWeapon>();
				twoHanded.weapon = trailedPart(prefab, "Weapon");
				twoHanded.dummyFX = Child(twoHanded.weapon, "FXDummy");
				twoHanded.crystalAscensionFX = crystalFX;
				twoHanded.darknessAscensionFX = darknessFX;
				twoHanded.lightningAscensionFX = lightningFX;
				weapon = twoHanded;
			}
			else
			{
				DualWieldWeapon dual = prefab.AddComponent<DualWieldWeapon>();
				dual.rightWeapon = trailedPart(prefab, "RightWeapon");
				dual.rightDummy = Child(dual.rightWeapon, "FXDummy");
				dual.leftWeapon = trailedPart(prefab, "LeftWeapon");
				dual.leftDummy = Child(dual.leftWeapon, "FXDummy");
				dual.crystalAscensionFX = crystalFX;
				dual.darknessAscensionFX = darknessFX;
				dual.lightningAscensionFX = lightningFX;
				weapon = dual;
			}
			weapon.isHeavy = heavy;
			// Dual-wield weapons get four AttackData and heavy ones three, all as components on
			// the prefab root.
			weapon.attackDatas = new AttackData[heavy ? 3 : 4];
			for (int a = 0; a < weapon.attackDatas.Length; a++)
			{
				weapon.attackDatas[a] = prefab.AddComponent<AttackData>();
				weapon.attackDatas[a].rangeBoxPrefab = rangeBox;
			}
			weapon.chargeData = prefab.AddComponent<ChargeAttackData>();
			weapon.chargeData.rangeBoxPrefab = rangeBox;
			weapon.chargeData.attackType = CharacterBase.AttackType.CHARGED_ATTACK;
			weapon.ascension = prefab.AddComponent<Ascension>();
			weapon.ascension.modifier = 1.5f;
			prefab.AddComponent<ItemInfoWeapon>().weaponScript = weapon;
		}
		// The rift key is an ItemInfoWeapon with no BaseWeapon behind it, so its weaponScript
		// stays unset and isRiftKey is what marks it.
		inventory.riftKey = Prefab("RiftKey").AddComponent<ItemInfoWeapon>();
		((ItemInfoWeapon)inventory.riftKey).isRiftKey = true;
		// One entry per weapon level, with index i holding level i + 1, e.g. listWeaponUpgrade[0]
		// is WeaponUpgrade1 at level 1.
		inventory.listWeaponUpgrade = new WeaponUpgradeInfo[BaseWeapon.WEAPON_MAX_LEVEL];
		for (int i = 0; i < BaseWeapon.WEAPON_MAX_LEVEL; i++)
		{
			inventory.listWeaponUpgrade[i] = Prefab("WeaponUpgrade" + (i + 1)).AddComponent<WeaponUpgradeInfo>();
			inventory.listWeaponUpgrade[i].level = i + 1;
		}
		Ascension.ASCENSION_TYPE[] ascensions = { Ascension.ASCENSION_TYPE.LIGHT, Ascension.ASCENSION_TYPE.DARKNESS, Ascension.ASCENSION_TYPE.CRYSTAL };
		inventory.ascencionInfos = new AscensionUpgradeInfo[ascensions.Length];
		for (int i = 0; i < ascensions.Length; i++)
		{
			// The prefab name is the enum value followed by Ascension, e.g. LIGHTAscension.
			inventory.ascencionInfos[i] = Prefab(ascensions[i] + "Ascension").AddComponent<AscensionUpgradeInfo>();
			inventory.ascencionInfos[i].ascension = ascensions[i];
		}
		// The health and storm upgrade lists and the secret keys are left empty instead of null.
		inventory.healthUpgradeInfos = new HealthUpgradeInfo[0];
		inventory.stormUpgradeInfos = new StormUpgradeInfo[0];
		inventory.secretKey = new System.Collections.Generic.List<string>();
	}
}
