/*
 * Base for timed storm attacks: StartSpecialAttack records the owner and side, and Update counts
 * time up to durationTime. From then on it calls EndSpecialAttack every frame, and both subclasses
 * shown destroy themselves there.
 */
#region

using UnityEngine;

#endregion

public class StormAttack : MonoBehaviour
{
	public enum StormAttackType
	{
		NONE,
		CYCLONE,
		FIREWHIRL,
		HURRICANE,
		TYPHOON,
	}
	public StormAttackType stormAttackType;
	protected Player owner;
	protected bool isEnemy;
	private float activatedTime;
	public float durationTime = 10f;
	public int damage = 10;

	public virtual void StartSpecialAttack(Player _owner, bool _isEnemy = false)
	{
		this.owner = _owner;
		this.isEnemy = _isEnemy;
	}

	protected virtual void Update()
	{
		activatedTime += Time.deltaTime;

		if (activatedTime >= durationTime)
		{
			EndSpecialAttack();
		}
	}

	public virtual void EndSpecialAttack()
	{
	}
}
