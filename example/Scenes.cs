// The host's part of the game's scenes (engine scenes are not written): the objects that the scripts find by name or
// get from the inspector, built as blank placeholders with the components and references that their code uses.
using UnityEngine;

public static class Scenes
{
	public static readonly string[] warriors = { "Pegasus", "LDrago", "Leone" };
	public static readonly string[] weapons = { "PegasusBlades", "LDragoHammer", "LeoneStaff", "StormAxe", "WindDaggers", "FlameStaff", "ThunderBlades" };

	// Application.sceneBuilder: SceneLoader is the boot scene, the others are levels.
	public static void Build(string level)
	{
		if (level == "SceneLoader") Boot();
		else Level.Build(level);
	}

	static GameObject Kept(string name)
	{
		GameObject go = new GameObject(name);
		Object.DontDestroyOnLoad(go);
		return go;
	}

	static GameObject Prefab(string name)
	{
		return Engine.Prefab(new GameObject(name));
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// The boot scene: the objects that GameRoot, Singletons.Init and the boot scripts find, kept through the levels.
	static void Boot()
	{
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
		root.AddComponent<ScreenScaleManager>().WorldCamera = camera.GetComponent<Camera>();

		GameObject itemManager = Kept("ItemManager");
		Catalog(itemManager.AddComponent<Inventory>());
		itemManager.AddComponent<LootManager>().lootLevelData = new LootLevelData[0];
		itemManager.AddComponent<InventoryWebservice>();
		itemManager.AddComponent<ShrineManager>();

		Kept("WebService").AddComponent<WebServiceManager>();
		Kept("UserManager").AddComponent<UserManager>();
		Kept("RegistrationManager").AddComponent<RegistrationManager>();
		Kept("RedeemCodeManager").AddComponent<RedeemCodeManager>().whereToBuyUrl = "http://127.0.0.1:8085/where-to-buy";
	}

	// The item catalog of ItemManager: prefabs named after the static data's gameAsset, in the warriors' order.
	static void Catalog(Inventory inventory)
	{
		inventory.listBeywarrior = new GameObject[warriors.Length];
		inventory.listArmor = new GameObject[warriors.Length];
		inventory.listSpinner = new GameObject[warriors.Length];
		for (int i = 0; i < warriors.Length; i++)
		{
			inventory.listBeywarrior[i] = Prefab(warriors[i]);
			inventory.listBeywarrior[i].AddComponent<ItemInfoWarrior>();
			inventory.listArmor[i] = Prefab(warriors[i] + "Armor");
			inventory.listArmor[i].AddComponent<ItemInfoArmor>().armorScript = inventory.listArmor[i].AddComponent<BaseArmor>();
			inventory.listSpinner[i] = Prefab(warriors[i] + "Spinner");
			inventory.listSpinner[i].AddComponent<ItemInfoSpinner>().spinnerScript = inventory.listSpinner[i].AddComponent<Spinner>();
		}
		inventory.listWeapon = new GameObject[weapons.Length];
		for (int i = 0; i < weapons.Length; i++)
		{
			inventory.listWeapon[i] = Prefab(weapons[i]);
			BaseWeapon weapon = inventory.listWeapon[i].AddComponent<BaseWeapon>();
			weapon.ascension = inventory.listWeapon[i].AddComponent<Ascension>();
			inventory.listWeapon[i].AddComponent<ItemInfoWeapon>().weaponScript = weapon;
		}
		inventory.riftKey = Prefab("RiftKey").AddComponent<ItemInfoWeapon>();
		((ItemInfoWeapon)inventory.riftKey).isRiftKey = true;
		inventory.listWeaponUpgrade = new WeaponUpgradeInfo[5];
		for (int i = 0; i < 5; i++)
		{
			inventory.listWeaponUpgrade[i] = Prefab("WeaponUpgrade" + (i + 1)).AddComponent<WeaponUpgradeInfo>();
			inventory.listWeaponUpgrade[i].level = i + 1;
		}
		Ascension.ASCENSION_TYPE[] ascensions = { Ascension.ASCENSION_TYPE.LIGHT, Ascension.ASCENSION_TYPE.DARKNESS, Ascension.ASCENSION_TYPE.CRYSTAL };
		inventory.ascencionInfos = new AscensionUpgradeInfo[ascensions.Length];
		for (int i = 0; i < ascensions.Length; i++)
		{
			inventory.ascencionInfos[i] = Prefab(ascensions[i] + "Ascension").AddComponent<AscensionUpgradeInfo>();
			inventory.ascencionInfos[i].ascension = ascensions[i];
		}
		inventory.healthUpgradeInfos = new HealthUpgradeInfo[0];
		inventory.stormUpgradeInfos = new StormUpgradeInfo[0];
		inventory.secretKey = new System.Collections.Generic.List<string>();
	}
}
