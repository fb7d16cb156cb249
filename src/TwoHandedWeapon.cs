/*
 * A player weapon whose model is mounted on the owner's DummyRight2Weapon. It calls
 * ChangeAnimSet(true) on the owner and shows an ascension effect and trail tint that match its
 * ascension. ShowTrailRenderer holds its trail at full length, and Update fades it to zero after
 * HideTrailRenderer.
 */
using UnityEngine;

public class TwoHandedWeapon : BaseWeapon 
{
	private TrailRenderer trailRenderer;
	public GameObject weapon;
	private GameObject ascensionFX;
	public GameObject dummyFX;
	public GameObject crystalAscensionFX;
	public GameObject darknessAscensionFX;
	public GameObject lightningAscensionFX;
	private float timeHide;
	private float timeValue;
	
	public float trailTimeValue = 1;
	/// <summary>
	/// Trail tints for each ascension type; all of them share the same alpha.
	/// </summary>
	private Color	crystalTrailColor = new Color(0.266f, 0.827f, 0.039f, 0.203f);
	private Color	darknessTrailColor = new Color(0.188f, 0.035f, 0.247f, 0.203f);
	private Color	lightTrailColor = new Color(1f, 0.827f, 0.78f, 0.203f);
	private Color	normalTrailColor = new Color(1f, 1, 1, 0.203f);

	protected override void Start ()
	{
		// owner is read below and must be available once base.Start returns.
		base.Start ();

		trailRenderer = weapon.GetComponentInChildren<TrailRenderer>();

		weapon.transform.parent = owner.DummyRight2Weapon.transform;
		weapon.transform.localPosition = Vector3.zero;
		weapon.transform.localEulerAngles = Vector3.zero;

		rangeBoxAnchor = owner.RangeBoxAnchor;		
		chargedImpactFX = owner.ImpactChargedAttackFX.GetComponent<ParticleSystem> ();
		owner.ChangeAnimSet (true);
		SetAscensionFX ();
	}

	private void SetAscensionFX ()
	{
		// Any previous effect is removed so that only one remains.
		if (ascensionFX != null)
			Destroy (ascensionFX);

		// With no ascension, nothing is spawned and the trail tint is left as it was.
		if (ascension != null) {
			switch (ascension.ascensionType) {
			case Ascension.ASCENSION_TYPE.CRYSTAL:
				ascensionFX = Instantiate (crystalAscensionFX) as GameObject;
				ascensionFX.transform.parent = dummyFX.transform;
				ascensionFX.transform.localPosition = Vector3.zero;
				ascensionFX.transform.localEulerAngles = Vector3.zero;

				trailRenderer.material.SetColor ("_TintColor", crystalTrailColor);
				break;
			case Ascension.ASCENSION_TYPE.DARKNESS:
				ascensionFX = Instantiate (darknessAscensionFX) as GameObject;
				ascensionFX.transform.parent = dummyFX.transform;
				ascensionFX.transform.localPosition = Vector3.zero;
				ascensionFX.transform.localEulerAngles = Vector3.zero;

				trailRenderer.material.SetColor ("_TintColor", darknessTrailColor);
				break;
			case Ascension.ASCENSION_TYPE.LIGHT:
				ascensionFX = Instantiate (lightningAscensionFX) as GameObject;
				ascensionFX.transform.parent = dummyFX.transform;
				ascensionFX.transform.localPosition = Vector3.zero;
				ascensionFX.transform.localEulerAngles = Vector3.zero;

				trailRenderer.material.SetColor ("_TintColor", lightTrailColor);
				break;
			// Types without an effect use the white tint.
			default:
				trailRenderer.material.SetColor ("_TintColor", normalTrailColor);
				if (ascensionFX != null)
					Destroy (ascensionFX);
				break;
			}
		}
	}

	public override void HideTrailRenderer ()
	{
		enabled = true;
	}
	
	public override void ShowTrailRenderer ()
	{
		trailRenderer.time = trailTimeValue;
		// Disabling holds the trail at trailTimeValue; HideTrailRenderer re-enables the component
		// to start the fade.
		enabled = false;
		timeHide = 0;
	}

	void Update ()
	{
		// The fade lasts a quarter second; for example, trailTimeValue 1 is about 0.5 after 0.125
		// s. Lerp clamps, so the value ends exactly at 0 and the component disables itself.
		timeHide += Time.deltaTime * 4;
		
		timeValue = Mathf.Lerp(trailTimeValue,0,timeHide);
		trailRenderer.time = timeValue;
		
		if(timeValue == 0)
		{
			timeHide = 0;
			enabled = false;
		}
	}

	public override void Unequip ()
	{
		// The model was re-parented to the owner, so it has to be destroyed separately.
		Destroy (weapon);
		Destroy (gameObject);
	}
}
