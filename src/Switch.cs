/*
 * A switch the player fills up by repeated AddValue calls. Progress goes up by gainValueFactor
 * with each call and drains at speedLostFactor per second. Each frame it drives objectToMove by
 * progress divided by objectiveValue. Once MoveObject reports that it is done, the switch turns
 * itself and its collider off and gives control back to the player. In tutorial mode a spawned
 * panel takes the place of the normal attack prompt.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
	
	public SwitchMovingObject objectToMove;
	public bool lockCompleted =true;
	/// <summary>
	/// The target progress. Start scales it by difficultyFactor, so a factor of 2 makes it 200.
	/// </summary>
	private float objectiveValue =100.0f;
	
	public float difficultyFactor = 1;
	public float speedLostFactor = 5;
	public float gainValueFactor = 3;
	
	public bool isTutorial;
	public GameObject TutorialSpinnerGO;
	private GameObject panelInstancied;
	private TutorialSpinnerSwitchStart scriptTuto;
	
	private float currentPercent;
	
	// Use this for initialization
	void Start () 
	{
		// Update stays off until the first AddValue, so an idle switch costs nothing each frame.
		enabled = false;
		objectiveValue *= difficultyFactor;
		
		// The tutorial panel is made only once per tutorial run. Without it scriptTuto stays null,
		// and GetOn and GetOff fall back to the normal feedback.
		if(isTutorial && !Singletons.tutorialManager.tutorialSpinnerSwitchPlayed)
		{
			panelInstancied = Instantiate(TutorialSpinnerGO) as GameObject;
			panelInstancied.transform.parent = transform;
			panelInstancied.transform.localPosition = Vector3.zero;
			scriptTuto = panelInstancied.GetComponent<TutorialSpinnerSwitchStart>();
		}
	}
	
	void Update () 
	{
		// Progress drains while it is above zero, unless lockCompleted is set and it has reached
		// the objective. Example: with objective 100, gain 3 and loss 5, progress 50 drops by
		// about 5 each second until it reaches 100 and locks.
		if(currentPercent>0 && (!lockCompleted || currentPercent<objectiveValue ))
		{
			currentPercent-= Time.deltaTime * speedLostFactor;
			
			// If progress drops below zero, it is clamped to 0 and Update turns off until the next
			// AddValue.
			if(currentPercent<0)
			{
				currentPercent = 0;
				enabled = false;
			}
			
			objectToMove.MoveObject(currentPercent / objectiveValue);
		}
		else
		{
			// This branch runs when progress is 0, or when progress is locked at the objective. It
			// completes only if MoveObject returns true for that fraction.
			if(objectToMove.MoveObject(currentPercent / objectiveValue))
			{
				enabled = false;
				collider.enabled = false;
				
				Singletons.player.OffSwitchControl();
				
				if(isTutorial && scriptTuto != null)
				{
					scriptTuto.Complete();
				}
			}
		}		
	}
	
	public void AddValue()
	{
		currentPercent += gainValueFactor;
		// Clamped so the fraction passed to MoveObject never goes above 1.
		if(currentPercent>objectiveValue) currentPercent = objectiveValue;
		
		enabled = true;
	}
	
	/// <summary>
	/// Called when the player steps onto the switch. Without a tutorial panel it shows the attack
	/// prompt, and GetOff hides it again.
	/// </summary>
	public void GetOn()
	{
		if(isTutorial && scriptTuto != null)
		{
			scriptTuto.GetOn();
		}
		else
		{
			Singletons.tutorialManager.ShowFeedback(TutorialManager.FeedbackType.ATTACK);
		}			
	}
	
	public void GetOff()
	{
		if(isTutorial && scriptTuto != null)
		{
			scriptTuto.GetOff();
		}
		else
		{			
			Singletons.tutorialManager.StopFeedback(TutorialManager.FeedbackType.ATTACK);
		}
	}
}
