/*
 * Mounts the two blade objects on the owner's hand dummies, shows ascension effects on both blades
 * and fades the blade trails after each attack. Start runs the base setup, attaches the blades,
 * takes the range box anchor and charged impact effect from the owner, then builds the ascension
 * effects. The base class calls ShowTrailRenderer when an attack begins and HideTrailRenderer when
 * it ends. The component's enabled flag then switches Update on, which shrinks the trail time to
 * zero.
 */
#region

using UnityEngine;

#endregion

public class DualWieldWeapon : BaseWeapon
{
	TrailRenderer rightTrailRenderer;
	public GameObject rightWeapon;
	public GameObject rightDummy;
	GameObject rightAscensionFX;

	TrailRenderer leftTrailRenderer;
	GameObject leftAscensionFX;
	public GameObject leftWeapon;
	public GameObject leftDummy;

	public GameObject crystalAscensionFX;
	public GameObject darknessAscensionFX;
	public GameObject lightningAscensionFX;

	float timeHide;
	float timeValue;

	/// <summary>
	/// Trail lifetime in seconds while an attack is active; Update fades down from this value.
	/// </summary>
	public float trailTimeValue = 1f;
	public Color crystalTrailColor = new Color(0.266f, 0.827f, 0.039f, 0.203f);
	public Color darknessTrailColor = new Color(0.188f, 0.035f, 0.247f, 0.203f);
	public Color lightTrailColor = new Color(1, 0.827f, 0.780f, 0.203f);
	public Color normalTrailColor = new Color(1, 1, 1, 0.203f);

	/// <summary>
	/// Fixed local offsets and rotations that place each blade inside its hand dummy.
	/// </summary>
	Vector3 positionR = new Vector3(-0.2240196f, 0.08365083f, 0.1015937f);
	Vector3 rotationR = Vector3.zero;
	Vector3 positionL = new Vector3(-0.2142915f, 0.07149422f, -0.06123233f);
	Vector3 rotationL = new Vector3(6.498993f, 180f, 180f);

	protected override void Start()
	{
		base.Start();

		// The trails are found before SetAscensionFX runs, because it tints their materials.
		rightTrailRenderer = rightWeapon.GetComponentInChildren<TrailRenderer>();
		leftTrailRenderer = leftWeapon.GetComponentInChildren<TrailRenderer>();
		
		rightWeapon.transform.parent = owner.DummyRightWeapon.transform;
		rightWeapon.transform.localPosition = positionR;
		rightWeapon.transform.localEulerAngles = rotationR;
		rightWeapon.transform.localScale = Vector3.one;
		leftWeapon.transform.parent = owner.DummyLeftWeapon.transform;
		leftWeapon.transform.localPosition = positionL;
		leftWeapon.transform.localEulerAngles = rotationL;
		leftWeapon.transform.localScale = Vector3.one;
		
		// These replace any inspector values; base.Start already ran and stopped the previous
		// chargedImpactFX reference.
		rangeBoxAnchor = owner.RangeBoxAnchor;
		chargedImpactFX = owner.ImpactChargedAttackFX.GetComponent<ParticleSystem>();
		owner.ChangeAnimSet(false);

		SetAscensionFX();
	}

	/// <summary>
	/// Destroys effects left by an earlier call. For the three known types it then instantiates one
	/// effect on each dummy and tints both trail materials; any other type gets the normal colour.
	/// Nothing happens while ascension is null, since this reads the field set in base.Start rather
	/// than the lazy property.
	/// </summary>
	void SetAscensionFX()
	{
		if (leftAscensionFX != null)
		{
			Destroy(leftAscensionFX);
		}

		if (rightAscensionFX != null)
		{
			Destroy(rightAscensionFX);
		}

		if(ascension != null){
		switch (ascension.ascensionType)
		{
		case Ascension.ASCENSION_TYPE.CRYSTAL:
			leftAscensionFX = Instantiate(crystalAscensionFX) as GameObject;
			leftAscensionFX.transform.parent = leftDummy.transform;
			leftAscensionFX.transform.localPosition = Vector3.zero;
			leftAscensionFX.transform.localEulerAngles = Vector3.zero;
			rightAscensionFX = Instantiate(crystalAscensionFX) as GameObject;
			rightAscensionFX.transform.parent = rightDummy.transform;
			rightAscensionFX.transform.localPosition = Vector3.zero;
			rightAscensionFX.transform.localEulerAngles = Vector3.zero;
			// Reading .material gives each trail renderer its own material instance before its
			// _TintColor is set.
			rightTrailRenderer.material.SetColor("_TintColor", crystalTrailColor);
			leftTrailRenderer.material.SetColor("_TintColor", crystalTrailColor);
			break;

		case Ascension.ASCENSION_TYPE.DARKNESS:
			leftAscensionFX = Instantiate(darknessAscensionFX) as GameObject;
			leftAscensionFX.transform.parent = leftDummy.transform;
			leftAscensionFX.transform.localPosition = Vector3.zero;
			leftAscensionFX.transform.localEulerAngles = Vector3.zero;
			rightAscensionFX = Instantiate(darknessAscensionFX) as GameObject;
			rightAscensionFX.transform.parent = rightDummy.transform;
			rightAscensionFX.transform.localPosition = Vector3.zero;
			rightAscensionFX.transform.localEulerAngles = Vector3.zero;
			rightTrailRenderer.material.SetColor("_TintColor", darknessTrailColor);
			leftTrailRenderer.material.SetColor("_TintColor", darknessTrailColor);
			break;

		case Ascension.ASCENSION_TYPE.LIGHT:
			leftAscensionFX = Instantiate(lightningAscensionFX) as GameObject;
			leftAscensionFX.transform.parent = leftDummy.transform;
			leftAscensionFX.transform.localPosition = Vector3.zero;
			leftAscensionFX.transform.localEulerAngles = Vector3.zero;
			rightAscensionFX = Instantiate(lightningAscensionFX) as GameObject;
			rightAscensionFX.transform.parent = rightDummy.transform;
			rightAscensionFX.transform.localPosition = Vector3.zero;
			rightAscensionFX.transform.localEulerAngles = Vector3.zero;
			rightTrailRenderer.material.SetColor("_TintColor", lightTrailColor);
			leftTrailRenderer.material.SetColor("_TintColor", lightTrailColor);
			break;

		default:
			if (leftAscensionFX != null)
			{
				Destroy(leftAscensionFX);
			}
			
			if (rightAscensionFX != null)
			{
				Destroy(rightAscensionFX);
			}
			rightTrailRenderer.material.SetColor("_TintColor", normalTrailColor);
			leftTrailRenderer.material.SetColor("_TintColor", normalTrailColor);
			break;
		}
		}

	}

	/// <summary>
	/// Enables Update, which fades the trail instead of cutting it off. It touches no renderer, so
	/// base.Start can call it before the trails are looked up.
	/// </summary>
	public override void HideTrailRenderer()
	{
		enabled = true;
	}

	/// <summary>
	/// Sets the full trail length and switches Update off, so the trail holds steady for the whole
	/// attack.
	/// </summary>
	public override void ShowTrailRenderer()
	{
		rightTrailRenderer.time = trailTimeValue;
		leftTrailRenderer.time = trailTimeValue;
		enabled = false;
		timeHide = 0f;
	}

	/// <summary>
	/// timeHide advances four times as fast as real time, so the trail time drops linearly from
	/// trailTimeValue to 0 over 0.25 s. Lerp clamps at 1, so exactly 0 is reached and Update turns
	/// itself off.
	/// </summary>
	void Update()
	{
		timeHide += Time.deltaTime * 4;
		timeValue = Mathf.Lerp(trailTimeValue, 0f, timeHide);
		rightTrailRenderer.time = timeValue;
		leftTrailRenderer.time = timeValue;

		if (timeValue == 0)
		{
			timeHide = 0f;
			enabled = false;
		}
	}

	
	/// <summary>
	/// The blades were reparented to the owner in Start, so destroying this object alone would
	/// leave them behind.
	/// </summary>
	public override void Unequip()
	{
		Destroy(rightWeapon);
		Destroy(leftWeapon);
		Destroy(gameObject);
	}
}
