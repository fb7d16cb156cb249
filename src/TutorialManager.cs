/*
 * Keeps the list of hints that should be on and forwards changes to the HUD only while it is
 * shown; OnHudShow replays the whole list, so hints requested while hidden appear then. Update
 * ends the move hint on the first non-zero direction. Once the spinner is unlocked, it shows the
 * transformation hint until the player is on the spinner. Both cases save their flag as a
 * preference.
 */
using System.Collections.Generic;
using UnityEngine;

// Tutorial flags (from the player's preferences) and the hint animations on the HUD buttons
public class TutorialManager : MonoBehaviour
{
	public enum FeedbackType
	{
		ATTACK,
		CHARGED_ATTACK,
		TRANSFORMATION,
		STORM_ATTACK,
		INVENTORY,
		MOVE
	}

	public bool tutorialMovePlayed;
	public bool tutorialAttackPlayed;
	public bool tutorialChestPlayed;
	public bool tutorialChargedAttackPlayed;
	public bool tutorialInventoryPlayed;
	public bool tutorialSpinnerPlayed;
	public bool tutorialSpinnerAttackPlayed;
	public bool tutorialStormAttackPlayed;
	public bool tutorialAscencionPlayed;
	public bool tutorialSpinnerSwitchPlayed;
	public bool tutorialSpinnerRailPlayed;

	// feedbacks still to be shown; a new HUD starts with all of them stopped
	private List<FeedbackType> feedbacks = new List<FeedbackType>();
	private bool isHudShown;

	public void ShowFeedback(FeedbackType _feedback)
	{
		// Each type is kept once, so repeated calls do not stack, though the HUD is told again
		// each time.
		if (!feedbacks.Contains(_feedback))
			feedbacks.Add(_feedback);

		if (isHudShown)
			Singletons.menu.hud.ShowFeedback(_feedback);
	}

	public void StopFeedback(FeedbackType _feedback)
	{
		feedbacks.Remove(_feedback);

		if (isHudShown)
			Singletons.menu.hud.HideFeedback(_feedback);
	}

	public void OnHudShow()
	{
		isHudShown = true;

		// Until the first move, the move hint is put back on every show.
		if (!tutorialMovePlayed && !feedbacks.Contains(FeedbackType.MOVE))
			feedbacks.Add(FeedbackType.MOVE);

		foreach (FeedbackType feedback in feedbacks)
			Singletons.menu.hud.ShowFeedback(feedback);
	}

	public void OnHudHide()
	{
		isHudShown = false;
	}

	// first move and first transformation into the spinner end their hints
	void Update()
	{
		if (!isHudShown || Singletons.player == null)
			return;

		if (!tutorialMovePlayed && Singletons.input.moveInput.GetDirectionInput() != Vector3.zero)
		{
			tutorialMovePlayed = true;
			Singletons.userManager.UpdatePreference("tutorialMove", "true");
			StopFeedback(FeedbackType.MOVE);
		}

		if (!tutorialSpinnerPlayed && Singletons.inventory.spinnerMecanicUnlocked)
		{
			if (Singletons.player.onSpinner)
			{
				tutorialSpinnerPlayed = true;
				Singletons.userManager.UpdatePreference("tutorialSpinner", "true");
				StopFeedback(FeedbackType.TRANSFORMATION);
			}
			else if (!feedbacks.Contains(FeedbackType.TRANSFORMATION))
			{
				ShowFeedback(FeedbackType.TRANSFORMATION);
			}
		}
	}
}
