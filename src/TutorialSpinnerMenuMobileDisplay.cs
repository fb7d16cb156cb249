/*
 * Modal spinner tutorial prompt built from a SWF symbol. The constructor fills in the localized
 * texts, then listens for a click on the background or a key press on the stage, and pauses the
 * game. OnClose handles both events: it detaches both listeners, resumes the game and closes the
 * prompt, so every pause from opening has a matching resume.
 */
using pumpkin.text;
using pumpkin.display;
using pumpkin.events;
using pumpkin.geom;
using pumpkin.utils;
using pumpkin.tweens;
using pumpkin.motionPaths;
using pumpkin.filters;

using UnityEngine;

public class TutorialSpinnerMenuMobileDisplay : BUFContainer
{
	private static readonly string LOCALIZATION_SECTION = "TutorialSpinnerWindow";
	
	private MovieClip mc_background;
	
	private bool feedbackInput;
	private bool feedbackTime;
	private float timeDisplay;
	private float timeStart;
	
	public TutorialSpinnerMenuMobileDisplay():base("60-Swf/GameHowToSpinner.swf:prompt_TutorialSpinner")
	{
		AudioController.Play("OpeningMenu");
		
		InitText();
		
		// Cached so that OnClose can detach the same listener it attached.
		mc_background = GetMC("mc_background");
		
		mc_background.addEventListener(MouseEvent.CLICK, OnClose);
		ELayer.stage.addEventListener(KeyboardEvent.KEY_DOWN, OnClose);
		
		// Paused only after both close listeners are attached, so the prompt can always be
		// dismissed to resume play.
		Singletons.gameManager.Pause();
	}
	
	#region INIT
	private void InitText()
	{
		GetTXT("mc_title.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_title");
		// The text clips and their children are made mouse-disabled so they don't take mouse
		// events themselves.
		GetMC("mc_title").mouseChildrenEnabled = false;
		GetMC("mc_title").mouseEnabled = false;
		GetTXT("mc_subtitle.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_subtitleUnity");
		GetMC("mc_subtitle").mouseChildrenEnabled = false;
		GetMC("mc_subtitle").mouseEnabled = false;
		GetTXT("mc_onSpinner.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_onSpinner");
		GetMC("mc_onSpinner").mouseChildrenEnabled = false;
		GetMC("mc_onSpinner").mouseEnabled = false;
		GetTXT("mc_spinningAttack.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_spinningAttackUnity");
		GetMC("mc_spinningAttack").mouseChildrenEnabled = false;
		GetMC("mc_spinningAttack").mouseEnabled = false;
		GetTXT("mc_offRamps.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_offRamps");
		GetMC("mc_offRamps").mouseChildrenEnabled = false;
		GetMC("mc_offRamps").mouseEnabled = false;
	}
	#endregion

	
	public void OnClose(CEvent e)
	{
		// Both listeners are removed before resuming, so a click followed by a key press can't run
		// Resume and Close a second time.
		mc_background.removeEventListener(MouseEvent.CLICK, OnClose);
		ELayer.stage.removeEventListener(KeyboardEvent.KEY_DOWN, OnClose);
		
		Singletons.gameManager.Resume();
		
		Close();
	}
}
