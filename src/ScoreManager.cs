/*
 * A plain class with no members yet.
 */
using UnityEngine;

public class ScoreManager {
	
}
