/*
 * Trigger-based hit box that sorts what enters it by tag and raises one event: a player box
 * reports enemies, bosses and destructibles, while any other box reports only the player.
 */
using UnityEngine;

// Hit box created by a weapon for the time of an attack; reports what it touches
public class RangeBox : MonoBehaviour
{
	public delegate void OnPlayerHit(Collider _player);
	public delegate void OnEnemyHit(Collider _enemy, bool _isBoss);
	public delegate void OnDestructibleHit(Collider _destructible);

	public event OnPlayerHit PlayerHitHandler;
	public event OnEnemyHit EnemyHitHandler;
	public event OnDestructibleHit DestructibleHitHandler;

	public bool isPlayer;

	/// <summary>
	/// An event with no subscribers is skipped, and a tag that matches no branch, such as an enemy
	/// box touching another enemy, raises nothing.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (isPlayer && other.tag == "Enemy")
		{
			if (EnemyHitHandler != null)
				EnemyHitHandler(other, false);
		}
		else if (isPlayer && other.tag == "Boss")
		{
			if (EnemyHitHandler != null)
				EnemyHitHandler(other, true);
		}
		else if (!isPlayer && other.tag == "Player")
		{
			if (PlayerHitHandler != null)
				PlayerHitHandler(other);
		}
		else if (isPlayer && other.tag == "Destructible")
		{
			if (DestructibleHitHandler != null)
				DestructibleHitHandler(other);
		}
	}
}
