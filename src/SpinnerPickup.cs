/*
 * Shows the spinner model on the pickup. When collected, it unlocks and equips that spinner, turns
 * on the spinner mechanic, saves the preference, runs an attached ScriptTrigger and raises the
 * static SpinnerPickupHandler. The pickup removes itself whenever the mechanic is found already
 * unlocked, both at Start and on each preference update.
 */
using UnityEngine;

public class SpinnerPickup : GPICollectible 
{
	private int spinnerID;
	private ScriptTrigger scriptTrigger;
	private GameObject modelInstance;
	
	public delegate void OnSpinnerPickup  ();
	public static event OnSpinnerPickup SpinnerPickupHandler;

	private void Start ()
	{			
		GameObject spinnerInstance = Instantiate ( Singletons.inventory.listSpinner [spinnerID])as GameObject;
		scriptTrigger = GetComponent<ScriptTrigger> ();
		spinnerInstance.transform.parent = transform;
		spinnerInstance.transform.localPosition = Vector3.zero;
		
		// Particle objects are stripped so that only the mesh is shown.
		ParticleSystem[] particleList = spinnerInstance.GetComponentsInChildren<ParticleSystem> ();
		for (int i = 0; i < particleList.Length; i++) {
			Destroy(particleList[i].gameObject);
		}
		
		GameObject modelInstance = spinnerInstance.GetComponentInChildren<MeshRenderer> ().gameObject;
		// The mesh object is moved under the pickup before the spinner instance is destroyed, so
		// it survives.
		modelInstance.transform.parent = transform;
		Destroy (spinnerInstance);

		// Subscribing before the check lets a later preference load remove the pickup.
		UserManager.OnPreferenceReceiveHandler += new UserManager.OnPreferenceReceive (OnCheck);
		OnCheck ();
	}
	
	public void OnCheck ()
	{
		if (Singletons.inventory.spinnerMecanicUnlocked) {
			UserManager.OnPreferenceReceiveHandler -= new UserManager.OnPreferenceReceive (OnCheck);
			Destroy (gameObject);
		}
	}
	
	protected override void PickUp ()
	{
		base.PickUp ();
		// Collider and mesh are turned off at once, since the base class's Destroy only takes
		// effect at frame end.
		collider.enabled = false;
		MeshRenderer tempMesh = gameObject.GetComponentInChildren<MeshRenderer> ();
		if (tempMesh != null) 
			tempMesh.enabled = false;

		Singletons.inventory.listSpinnerInfo[spinnerID].isUnlocked = true;
		Singletons.inventory.EquipSpinner(spinnerID);
		Singletons.inventory.spinnerMecanicUnlocked = true;
		Singletons.menu.hud.ShowSpinnerInfo();
		Singletons.userManager.UpdatePreference("spinnerMechanic", "true");
		
		if(scriptTrigger)
		{
			scriptTrigger.StartScript();
		}
		if(SpinnerPickupHandler != null)
		{
			SpinnerPickupHandler();
		}

		UserManager.OnPreferenceReceiveHandler -= new UserManager.OnPreferenceReceive (OnCheck);
	}

	private void OnDestroy ()
	{
		// Without this, the static event would keep calling OnCheck on a destroyed pickup;
		// removing a handler that is not attached does nothing.
		UserManager.OnPreferenceReceiveHandler -= new UserManager.OnPreferenceReceive (OnCheck);
	}
}
