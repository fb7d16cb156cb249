using UnityEngine;

// Level object "SpawnManager": owns the level's spawn points (its children) and the SimplePath manager of the level
public class SpawnManager : MonoBehaviour
{
	public PathManagerComponent pathManager;

	void Awake()
	{
		if (pathManager == null)
			pathManager = GetComponent<PathManagerComponent>();
	}

	// Player died: remove the spawned enemies still alive, their points spawn again when the player comes back
	public void ClearZone()
	{
		foreach (SpawnPoint spawnPoint in GetComponentsInChildren<SpawnPoint>())
		{
			spawnPoint.Clear();
		}
	}

	// Shrine used: every spawn point is re-armed
	public void ResetSpawnControllers()
	{
		foreach (SpawnPoint spawnPoint in GetComponentsInChildren<SpawnPoint>())
		{
			spawnPoint.ResetSpawn();
		}
	}
}
