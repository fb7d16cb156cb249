/*
 * Hides its target at Start and shows it when StartScript is called, as chests do on opening.
 */
using UnityEngine;

public class ShowObjectTrigger : ScriptTrigger
{
	public GameObject objectToShow;
	void Start()
	{
		objectToShow.SetActive(false);
	}
	
	public override void StartScript()
	{
		Debug.Log("ShowObject");
		objectToShow.SetActive(true);
	}
}
