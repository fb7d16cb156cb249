/*
 * Records its own position as the player's respawn point whenever a Player-tagged collider enters.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // A later checkpoint overwrites the value stored by an earlier one.
            Singletons.gameManager.CurrentCheckPoint = transform.position;
        }
    }
}
