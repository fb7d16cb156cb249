/*
 * Runs a bomb's timed explosion: Start hides the effects, turns off the damage collider and passes
 * the damage value to the BombExplosion on that collider. Use shows the warning effect and
 * schedules the rest with Invoke. For example, with timeBeforeExplosion 1 the warning stops at 0.8
 * s and the blast comes at 1 s. The collider stays on for 0.5 s, and the object is destroyed 1 s
 * after the blast.
 */
using UnityEngine;

public class Bomb : GPIBase
{
	public Collider explosionCollider;
	public float timeBeforeExplosion = 0;
	public int damage = 50;
	public ParticleSystem explosionFX;
	public ParticleSystem explosionAnticipationFX;
	
	// Use this for initialization
	void Start () 
	{
		explosionCollider.enabled = false;
		// BombExplosion applies the hit, so it gets the damage here, once, before any use.
		explosionCollider.GetComponent<BombExplosion>().SetDamage(damage);
		explosionFX.gameObject.SetActive(false);
		explosionAnticipationFX.gameObject.SetActive(false);
	}
	
	protected override void Use(CharacterBase.AttackType _attackType, BaseWeapon _weapon)
	{
		explosionAnticipationFX.gameObject.SetActive(true);
		Invoke("CreateExplosion", timeBeforeExplosion);
		Invoke("StopAnticipation", timeBeforeExplosion - 0.2f);
	}
	
	void StopAnticipation()
	{
		explosionAnticipationFX.Stop();
	}
	
	void CreateExplosion()
	{
		AudioController.Play("BombExplosion");
		explosionFX.gameObject.SetActive(true);
		explosionCollider.enabled = true;
		// The bomb mesh is hidden at once, but the object stays alive until DestroyBomb so the
		// blast effect can play.
		gameObject.renderer.enabled = false;
		Invoke("DesactivateExplosionCollider", 0.5f);
		Invoke("DestroyBomb", 1.0f);
	}
	
	void DesactivateExplosionCollider()
	{
		explosionCollider.enabled = false;
	}
	
	void DestroyBomb()
	{
		Destroy(gameObject);
	}
}
