using UnityEngine;

// Base of the level scripts fired by chests, destructibles and pickups (ActivateCollider, EndGameTrigger, ShowObjectTrigger)
public class ScriptTrigger : MonoBehaviour
{
	public virtual void StartScript()
	{
	}
}
