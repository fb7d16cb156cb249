/*
 * Warrior setup whose Init shows the warrior view, passing isFromStart along.
 */
using UnityEngine;

public class WarriorMobile : IWarrior {

	public void Init(bool isFromStart) {
		EView.WARRIOR.Show(isFromStart);
	}
}
