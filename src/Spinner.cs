/*
 * The player's spinner. Attack pushes the owner forward, spins its model in eight quarter turns
 * through iTween and blocks further attacks for attackCooldown. It also owns the grind particle
 * effect, launches storm attacks and resets the model when hidden.
 */
using UnityEngine;

public class Spinner : MonoBehaviour
{
	public float attackCooldown = 1.0f;
	public int attackDamage = 10;
	public float attackForce = 1000;
	public StormAttack stormAttack;
	public ParticleSystem attackFX;
	public GameObject grindFXPrefab;
	private ParticleSystem grindFX;
	
	[HideInInspector]
	public Player owner;

	private bool isAttacking = false;
	private float rotationAttack = 0;	

	void Awake ()
	{
		attackFX.Stop ();
		
		// The grind effect is created as a child at the spinner's origin and stays stopped until
		// PlayGrind.
		GameObject grindFXObject = Instantiate (grindFXPrefab) as GameObject;
		grindFXObject.transform.parent = this.transform;
		grindFXObject.transform.localPosition = Vector3.zero;
		
		grindFX = grindFXObject.GetComponent<ParticleSystem> ();
		grindFX.Stop ();
	}

	public void PlayGrind ()
	{
		grindFX.Play ();
	}
	
	public void StopGrind ()
	{
		grindFX.Stop ();
	}

	public bool IsAttacking {
		get {
			return isAttacking;
		}
	}
	
	public void Attack ()
	{
		if (!isAttacking) {
			isAttacking = true;			
			attackFX.Play ();
			owner.gameObject.rigidbody.AddForce(owner.model.transform.forward * attackForce);
			RotationAttack();
			owner.weapon.ShowTrailRenderer();			
			// For example, with attackCooldown 1.0, the animation stops at 0.8 s, when the eight
			// 0.1 s turns end, and a new attack is allowed at 1.0 s.
			Invoke ("StopAnimAttack", attackCooldown - 0.2f);
			Invoke ("StopAttack", attackCooldown);
		}
	}

	public void RotationAttack()
	{
		// Each tween calls back here when it completes, adding 90 degrees until 720 (two full
		// turns); then it resets and starts the trail fade.
		if(rotationAttack < 720)	
		{
			rotationAttack += 90;
			iTween.RotateTo(owner.sModel, iTween.Hash("rotation", new Vector3 (0, rotationAttack, 0), "time",(attackCooldown-0.2f)*0.125f, "easetype", iTween.EaseType.linear, "islocal", true,  "oncompletetarget", gameObject, "oncomplete", "RotationAttack"));
		}
		else
		{
			rotationAttack = 0;
			owner.weapon.HideTrailRenderer();
		}
	}

	private void StopAnimAttack ()
	{
		owner.StopSpinnerAttackAnim ();
	}

	private void StopAttack ()
	{
		isAttacking = false;
	}

	public void HideSpinner ()
	{
		gameObject.SetActive (false);
		// Stopping the tween also stops its completion callback, so the spin does not continue
		// while hidden.
		iTween.Stop (owner.sModel);
		owner.sModel.transform.localEulerAngles = Vector3.zero;
		rotationAttack = 0;
		owner.weapon.HideTrailRenderer();
	}
	
	public void ShowSpinner ()
	{
		gameObject.SetActive (true);
		grindFX.Stop ();
	}
	
	public void StartStormAttack (Player _owner, bool _isEnemy = false)
	{
		StormAttack newStormAttack = Instantiate(stormAttack) as StormAttack;
		newStormAttack.transform.position = transform.position;
		// The storm attack takes the spinner's position but the given owner's facing.
		newStormAttack.transform.eulerAngles = _owner.model.transform.eulerAngles;
		newStormAttack.StartSpecialAttack (_owner, _isEnemy);
	}
	
	public void Unequip ()
	{
		Destroy(gameObject);
	}
}
