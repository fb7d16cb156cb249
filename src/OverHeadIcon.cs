using UnityEngine;

// Icon shown over the player's head (Player.icon); no behaviour of its own
public class OverHeadIcon : MonoBehaviour
{
}
