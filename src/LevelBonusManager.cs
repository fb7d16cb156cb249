/*
 * Places the player at a spawn point chosen at random when the scene starts.
 */
using UnityEngine;

public class LevelBonusManager : MonoBehaviour
{
    public GameObject[] spawnPosition;

	void Start () 
    {
        // The integer Random.Range excludes its upper bound, so with 3 entries the index is 0, 1
        // or 2. The array needs at least one entry.
        int ran = Random.Range(0, spawnPosition.Length);

        Singletons.player.transform.position = spawnPosition[ran].transform.position; 
	}
}
