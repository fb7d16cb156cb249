using System.Collections.Generic;
using UnityEngine;

// Spawns its enemies (or a boss) when the player enters its trigger; re-armed by SpawnManager
public class SpawnPoint : MonoBehaviour
{
	public GameObject[] enemyPrefabs;
	public int enemyCount = 1;			//enemies spawned, prefabs used in turn
	public float spacing = 2f;			//enemies are placed side by side along the point's right
	public float triggerRadius = 10f;	//used when the point has no collider of its own
	public bool startAggressive;		//spawned enemies go straight for the player

	private List<GameObject> spawnedEnemies = new List<GameObject>();
	private int aliveCount;
	private bool hasSpawned;

	void Awake()
	{
		if (collider == null)
		{
			SphereCollider triggerSphere = gameObject.AddComponent<SphereCollider>();
			triggerSphere.radius = triggerRadius;
			triggerSphere.isTrigger = true;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!hasSpawned && other.tag == "Player")
		{
			Spawn();
		}
	}

	public void Spawn()
	{
		hasSpawned = true;
		for (int i = 0; i < enemyCount && enemyPrefabs.Length > 0; i++)
		{
			Vector3 position = transform.position + transform.right * ((i - (enemyCount - 1) * 0.5f) * spacing);
			GameObject newEnemy = Instantiate(enemyPrefabs[i % enemyPrefabs.Length], position, transform.rotation) as GameObject;
			spawnedEnemies.Add(newEnemy);
			aliveCount++;

			BeywarriorBoss boss = newEnemy.GetComponent<BeywarriorBoss>();
			if (boss != null)
			{
				boss.SetSpawnPoint(this);
				continue;
			}

			Enemy enemy = newEnemy.GetComponent<Enemy>();
			enemy.SpawnEnemy(this, i);
			if (startAggressive)
			{
				EnemySlotManager slotManager = Singletons.player.enemySlotManager;
				int slotIndex = slotManager.GetFreeEnemySlot();
				EnemySlotManager.EnemySlot slot;
				if (slotIndex != -1 && slotManager.GetEnemySlotByGO(slotManager.GetEnemySlotByIndex(slotIndex).enemySlotGO, out slot))
				{
					enemy.startAggressive = true;
					enemy.startingTarget = slot;
				}
			}
		}
	}

	public void ChildDeath()
	{
		aliveCount--;
	}

	// Removes the enemies still there; the point spawns again next time unless all of them were killed
	public void Clear()
	{
		bool wasCleared = hasSpawned && aliveCount <= 0;
		RemoveEnemies();
		hasSpawned = wasCleared;
	}

	// Removes the enemies still there and re-arms the point
	public void ResetSpawn()
	{
		RemoveEnemies();
		hasSpawned = false;
	}

	private void RemoveEnemies()
	{
		foreach (GameObject spawnedEnemy in spawnedEnemies)
		{
			if (spawnedEnemy != null)
			{
				Enemy enemy = spawnedEnemy.GetComponent<Enemy>();
				if (enemy != null)
					enemy.CleanNavitation();
				Destroy(spawnedEnemy);
			}
		}
		spawnedEnemies.Clear();
		aliveCount = 0;
	}
}
