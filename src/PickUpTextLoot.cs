/*
 * Floating pickup text that rises at speed for lifeTime seconds, fades out over the last 40% of
 * that time and then destroys itself. A child text mesh mirrors the text and the fade.
 */
using UnityEngine;

public class PickUpTextLoot : MonoBehaviour {
	
	public string 			textToShow;
	public Color			colorToShow;
	public float			speed;
	public float			lifeTime;
	public tk2dTextMesh		childTextMeshTk2d;
	private tk2dTextMesh	textMeshTk2d;
	private float 			timer;
	private float			alphaValue;

	private void Start () {
		textMeshTk2d = GetComponent<tk2dTextMesh>();
		textMeshTk2d.color = colorToShow;
		textMeshTk2d.text = textToShow;
		// Commit applies the tk2d text and color changes to the mesh.
		textMeshTk2d.Commit();
		childTextMeshTk2d.text = textToShow;
		childTextMeshTk2d.Commit();
	}
	
	private void Update () {
		timer += Time.deltaTime;
		if(timer < lifeTime) {
			transform.position += Vector3.up * speed * Time.deltaTime;			
			if(timer >= lifeTime*0.6f) {
				// For example, with lifeTime 1, fading starts at 0.6 and the alpha is 0.5 at 0.8.
				alphaValue = Mathf.Lerp (1, 0, (timer - lifeTime*0.6f) / (lifeTime*0.4f));
				textMeshTk2d.color = new Color (textMeshTk2d.color.r, textMeshTk2d.color.g, textMeshTk2d.color.b, alphaValue);
				textMeshTk2d.Commit ();

				// The child keeps its own RGB and only takes the alpha.
				childTextMeshTk2d.color = new Color (childTextMeshTk2d.color.r, childTextMeshTk2d.color.g, childTextMeshTk2d.color.b, alphaValue);
				childTextMeshTk2d.Commit ();
			}

		} else {
			Destroy(gameObject);
		}
	}
}
