/*
 * Hides the end point marker and registers this rail as railParent on each child RailEntrance.
 * DockOnRail needs that railParent.
 */
using UnityEngine;

public class Rail : MonoBehaviour
{

    public Transform EndPoint;
    public Transform EndPointReverse;

    void Start()
    {
        Destroy(EndPoint.renderer);
		
		RailEntrance[] entrances = GetComponentsInChildren<RailEntrance>();
		foreach(RailEntrance entrance in entrances)
		{
			entrance.railParent = this;
		}
    }
	// Update is called once per frame
	void Update () {}
}
