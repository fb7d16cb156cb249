using UnityEngine;

// Hint panel of the first spinner switch ("tap attack repeatedly"), instantiated by Switch while the tutorial is not played
public class TutorialSpinnerSwitchStart : MonoBehaviour
{
	public GameObject panel;

	void Awake()
	{
		if (panel == null)
			panel = gameObject;
	}

	void Start()
	{
		panel.SetActive(false);
	}

	public void GetOn()
	{
		panel.SetActive(true);
	}

	public void GetOff()
	{
		panel.SetActive(false);
	}

	public void Complete()
	{
		Singletons.tutorialManager.tutorialSpinnerSwitchPlayed = true;
		Singletons.userManager.UpdatePreference("tutorialSpinnerSwitch", "true");
		Destroy(gameObject);
	}
}
