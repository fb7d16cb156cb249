/*
 * Warrior setup whose Init does nothing, whatever isFromStart is.
 */
using UnityEngine;

public class WarriorFlash : IWarrior {

	public void Init(bool isFromStart) {
	}
}
