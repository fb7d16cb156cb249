/*
 * When any collider enters, it sends the camera to look at a spot for a set time, then deactivates
 * itself so it fires only once.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
    public GameObject targetGO;
    public Vector3 targetVector3;
    public float timeAtSpot;

    void OnTriggerEnter(Collider other)
    {
        // The assigned object's position is read at trigger time; targetVector3 is used only when
        // no object is set.
        Singletons.cameraManager.ObservePoint(targetGO != null ? targetGO.transform.position : targetVector3, timeAtSpot);
        gameObject.SetActiveRecursively(false);
    }
}
