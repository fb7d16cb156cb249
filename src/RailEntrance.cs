/*
 * A trigger that jumps the player onto a rail. It launches the jump, then after jumpTime snaps the
 * player to the nav mesh and sends them toward the rail's end.
 */
using UnityEngine;

public class RailEntrance : MonoBehaviour {

	public bool isReverse;
	
    public float jumpForce = 2.0f;
    public float jumpForceOnAltitude = 6.0f;
    public float jumpTime = 0.4f;
	
	[HideInInspector]
	public Rail railParent;
	
    void Start()
    {
        Destroy(renderer);
    }
	// Update is called once per frame
	void Update () {}

    void OnTriggerEnter(Collider _collider)
    {
	
		// Ignored unless the player rides a spinner, is not already on a rail and is not mid-jump.
		// Without this check the jump and the scheduled dock could run twice.
		if(!Singletons.player.onSpinner || Singletons.player.isOnRail)
			return;
		
		if(Singletons.player.isJumpingOnRail)
			return;
				
        if (_collider.name == "RailEntranceCollider")
        {
            Singletons.player.JumpOnRail(transform.position, jumpForce, jumpForceOnAltitude);

            // Docking waits for the jump to finish. With the default 0.4 it happens 0.4 s after
            // the jump starts.
            Invoke("DockOnRail", jumpTime);
        }
    }

    void DockOnRail()
    {
        NavMeshHit hit;
        // Finds the nearest nav mesh point within 5 units. If there is none, the player is not
        // docked and no movement starts.
        if (NavMesh.SamplePosition(Singletons.player.transform.position, out hit, 5.0f, 1))
        {
            Singletons.player.transform.position = hit.position;
			
			if (isReverse)
			{
	            Singletons.player.MoveOnRail(railParent.EndPointReverse.position);
				// The direction recorded here is the one OffMeshArea compares with its own
				// isReverse.
				Singletons.player.isRailReversed = true;
			}
			else
			{
	            Singletons.player.MoveOnRail(railParent.EndPoint.position);
				Singletons.player.isRailReversed = false;
			}
        }
    }
}
