/*
 * Movement input read as a direction; TutorialManager treats any non-zero vector as a move.
 */
using UnityEngine;

public interface IMoveInput
{
	void Init();
	Vector3 GetDirectionInput();
	void ActivateControle(bool activated);
}
