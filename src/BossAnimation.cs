/*
 * Declares no members, so it behaves exactly like PlayerAnimation.
 */
using UnityEngine;

public class BossAnimation : PlayerAnimation {
	
	
	
}
