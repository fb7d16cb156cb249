// The host's part of a level scene (engine scenes are not written): the objects that the scripts find by name when a
// level loads, as blank placeholders with the components and references that their code uses. The level's own content
// (enemies and their spawn points, chests, pickups, shrines of peace, warps...) is not here: tests place it.
using UnityEngine;

public static class Level
{
	static HitData[] hits;

	public static void Build(string level)
	{
		// the floor that the player's ground check casts onto (layer Environment, Player.layerBlocking)
		GameObject ground = new GameObject("Ground");
		ground.layer = LayerMask.NameToLayer("Environment");
		BoxCollider floor = ground.AddComponent<BoxCollider>();
		floor.center = new Vector3(0, -0.5f, 0);
		floor.size = new Vector3(500, 1, 500);

		PlayerObject();

		// SimplePath's terrain spans m_size from the manager's position: centred on the level
		GameObject spawnManager = new GameObject("SpawnManager");
		spawnManager.transform.position = new Vector3(-250, 0, -250);
		spawnManager.AddComponent<SpawnManager>().pathManager = spawnManager.AddComponent<PathManagerComponent>();

		// where LevelManager puts the player back at the last shrine used ("Shrine" + index), and the checkpoints that its
		// developer keys 1 and 2 move the player through ("CheckPoint" + index)
		for (int i = 1; i <= 3; i++)
		{
			Point(null, "Shrine" + i, new Vector3(0, 0, 30 * (i - 1)));
			Point(null, "CheckPoint" + i, new Vector3(20, 0, 30 * (i - 1))).AddComponent<CheckPoint>();
		}

		if (level == "Level_Bonus")
		{
			LevelBonusManager bonus = new GameObject("LevelBonusManager").AddComponent<LevelBonusManager>();
			bonus.spawnPosition = new GameObject[3];
			for (int i = 0; i < bonus.spawnPosition.Length; i++)
				bonus.spawnPosition[i] = Point(bonus.gameObject, "SpawnPosition" + (i + 1), new Vector3(10 * (i - 1), 0, 0));
		}
	}

	static GameObject Point(GameObject parent, string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		go.transform.eulerAngles = new Vector3(0, 180, 0);
		return go;
	}

	// The player: the model, weapon, armor and spinner are instantiated onto it from the catalog by Player.Start.
	static void PlayerObject()
	{
		GameObject go = new GameObject("Player");
		go.tag = "Player";
		go.layer = LayerMask.NameToLayer("Player");
		Player player = go.AddComponent<Player>();
		go.AddComponent<PlayerAnimation>();
		go.AddComponent<NavMeshAgent>();
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.mass = 100;
		body.constraints = RigidbodyConstraints.FreezeRotation;
		BoxCollider onFoot = go.AddComponent<BoxCollider>();
		onFoot.center = new Vector3(0, 1, 0);
		onFoot.size = new Vector3(1, 2, 1);
		CapsuleCollider onSpinner = go.AddComponent<CapsuleCollider>();
		onSpinner.center = new Vector3(0, 1.7f, 0);
		onSpinner.radius = 1;
		onSpinner.enabled = false;
		// the probe at its feet that rail entrances and off-mesh areas know by name
		GameObject railProbe = new GameObject("RailEntranceCollider");
		railProbe.transform.parent = go.transform;
		railProbe.transform.localPosition = new Vector3(0, 0.5f, 0);
		railProbe.AddComponent<SphereCollider>().isTrigger = true;
		player.speedOnFoot = 6;
		player.transitionFX = new GameObject("TransitionFX").AddComponent<ParticleSystem>();
		player.transitionFX.transform.parent = go.transform;

		// the places around the player that attacking enemies take (found by their aggro trigger)
		player.enemySlot = new GameObject[6];
		for (int i = 0; i < player.enemySlot.Length; i++)
		{
			player.enemySlot[i] = new GameObject("EnemySlot" + (i + 1));
			player.enemySlot[i].transform.parent = go.transform;
			player.enemySlot[i].transform.localPosition = Quaternion.Euler(0, 60 * i, 0) * new Vector3(0, 0, 2.5f);
			SphereCollider slot = player.enemySlot[i].AddComponent<SphereCollider>();
			slot.isTrigger = true;
			slot.radius = 0.5f;
		}

		// the player's attack zone, where chasing enemies stop to strike
		GameObject zone = new GameObject("ZoneAttack");
		zone.tag = "ZoneAttack";
		zone.transform.parent = go.transform;
		SphereCollider sphere = zone.AddComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 2;

		if (hits == null || !hits[0].normalHit)
			hits = new HitData[] { Hit("Small", 5), Hit("Big", 10), Hit("Critical", 10) };
		player.smallHit = hits[0];
		player.bigHit = hits[1];
		player.criticalHit = hits[2];

		// the camera follows the player from above and behind
		GameObject camera = new GameObject("PlayerCamera");
		camera.transform.parent = go.transform;
		camera.transform.localPosition = new Vector3(0, 15, -15);
		camera.transform.localEulerAngles = new Vector3(45, 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraManager>();
	}

	// Hit FX prefabs (one an ascension), gone a second after they are played
	static HitData Hit(string name, float force)
	{
		HitData hit = new HitData();
		hit.hitForce = force;
		hit.normalHit = HitFX(name + "HitFX");
		hit.crystalHit = HitFX(name + "CrystalHitFX");
		hit.lightHit = HitFX(name + "LightHitFX");
		hit.darknessHit = HitFX(name + "DarknessHitFX");
		return hit;
	}

	static GameObject HitFX(string name)
	{
		GameObject go = Engine.Prefab(new GameObject(name));
		go.AddComponent<ParticleSystem>();
		go.AddComponent<TimedObjectDestructor>();
		return go;
	}
}
