using UnityEngine;

// Hit force and hit FX prefab for each ascension
[System.Serializable]
public class HitData {

	public float		hitForce;
	public GameObject	normalHit;
	public GameObject	crystalHit;
	public GameObject	lightHit;
	public GameObject	darknessHit;
}
