/*
 * Removes its own game object as soon as play starts.
 */
using UnityEngine;

public class OffMeshNode : MonoBehaviour {

    void Start()
    {
        Destroy(this.gameObject);
    }
}
