/*
 * A trigger zone that offers the player a rail jump. When the player's rail entrance collider
 * comes in, it sets the player's target rail and shows the attack prompt. On exit it clears both.
 */
using UnityEngine;

public class OffMeshArea : MonoBehaviour {

    public Rail railToJumpOn;
    public bool isReverse;
	
	// Use this for initialization
	void Start () {}

	// Update is called once per frame
	void Update () {}

    void OnTriggerEnter(Collider _collider)
    {
        if (_collider.name == "RailEntranceCollider")
        {
            // The match succeeds only when this area's isReverse equals the player's current rail
            // direction, which RailEntrance.DockOnRail records. Areas for the other direction do
            // nothing.
            if (!isReverse && !Singletons.player.isRailReversed || isReverse && Singletons.player.isRailReversed)
            {
                Singletons.player.railToJumpOn = railToJumpOn;
	            Singletons.tutorialManager.ShowFeedback(TutorialManager.FeedbackType.ATTACK);
            }
        }

    }
     void OnTriggerExit(Collider _collider)
    {
        if (_collider.name == "RailEntranceCollider")
        {
            if (!isReverse && !Singletons.player.isRailReversed || isReverse && Singletons.player.isRailReversed)
            {
                Singletons.player.railToJumpOn = null;
	            Singletons.tutorialManager.StopFeedback(TutorialManager.FeedbackType.ATTACK);
            }
        }      
    }
}
