/*
 * When hit enough times, lights the shrine, resets the spawn controllers, takes control from the
 * player, fully heals them, moves the checkpoint, reports its index to the shrine manager and
 * opens the shrine menu one second later.
 */
using UnityEngine;

public class ShrineOfPeace : GPIBase
{
	public ParticleSystem shrineFX;
	public int index;
	private bool isActive = false;

	void Start()
	{
		shrineFX.Stop();
	}
	
	protected override void Use(CharacterBase.AttackType _attackType, BaseWeapon _weapon)
	{
		AudioController.Play("ShrineLightningup");
		AudioController.Play("ShrineShockwave");
		shrineFX.Play();
		Singletons.spawnManager.ResetSpawnControllers();
		Singletons.player.RemoveControl();
		Singletons.player.Heal((int)Singletons.player.maxHealth);
		// The checkpoint is placed seven units along world negative z from the shrine.
		Singletons.gameManager.CurrentCheckPoint = transform.position - Vector3.forward * 7;
		Invoke("ShowMenu", 1f);
		if(index == 0)
		{
			// Index 0 is only logged; the update is still sent.
			Debug.LogError("Shrine index is 0");
		}
		Singletons.shrineManager.SendShrineUpdate(index);
	}
	
	
	private void ShowMenu()
	{
		Singletons.menu.ShowShrineMenu();
	}
}
