/*
 * Serializable holder, edited in the Inspector, with one effect prefab for each ascension variant.
 */
using UnityEngine;

[System.Serializable]
public class AscencionFX
{
	public GameObject normalFX;
	public GameObject lightFX;
	public GameObject darknessFX;
	public GameObject crystalFX;
}
