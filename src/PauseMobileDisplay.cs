/*
 * Builds the mobile pause prompt with quit, how-to, options and close buttons plus an embedded
 * MiniMap fed from the prompt's mc_minimap clip. Closing resumes the game and quitting logs the
 * current scene and quits. How-to hands over to the how-to screen, and options opens on top
 * without closing the pause.
 */
using UnityEngine;
using pumpkin.text;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;

public class PauseMobileDisplay : BUFContainer
{
		const string LOCALIZATION_SECTION = "Pause";

		AnimatedButton btn_quit {get; set;}
		AnimatedButton btn_howTo {get; set;}
		AnimatedButton btn_options {get; set;}
		AnimatedButton btn_close {get; set;}

		MiniMap mc_minimap {get; set;}

        public PauseMobileDisplay() : base("60-Swf/GameRegister.swf:prompt_Pause", false)
		{
				AudioController.Play("OpeningMenu");

				btn_quit = GetButton("btn_quit");
				btn_quit.setSound("Browsing");

				btn_howTo = GetButton("btn_howTo");
				btn_howTo.setSound("Browsing");

				btn_options = GetButton("btn_options");
				btn_options.setSound("Browsing");

				btn_close = GetButton("btn_close");
				btn_close.setSound("Browsing");

				 // The mini map fills its sections, arrows and percentages in its own constructor,
				 // so it shows progress as of this prompt's creation.
				 mc_minimap = new MiniMap(getChildByName<MovieClip>("mc_minimap"));

				InitButtons();
				InitLabels();
		}

		void InitButtons()
		{
				// Button and world-map labels are localized here, next to the listener hookup.
				GetTXT("mc_worldMap.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_worldMap");
				GetTXT("btn_quit.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_quit");
				GetTXT("btn_howTo.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_howTo");
				GetTXT("btn_options.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_options");
               
				btn_quit.display.addEventListener(MouseEvent.CLICK, onQuit);
				btn_howTo.display.addEventListener(MouseEvent.CLICK, onHowTo);
				btn_options.display.addEventListener(MouseEvent.CLICK, onOptions);
				btn_close.display.addEventListener(MouseEvent.CLICK, onClose);
		}

		void InitLabels()
		{
		}

		void onQuit(CEvent e)
		{
			AnalyticManager.Interaction(
                AnalyticManager.linkidGameQuit,
				AnalyticManager.sectionGame,
				Application.loadedLevelName);

			// The prompt is closed before the game manager quits.
			Close();
				Singletons.gameManager.QuitGame();
		}

		void onHowTo(CEvent e)
		{
				Singletons.menu.ShowHowToPlay();
				Close();
		}

		void onOptions(CEvent e)
		{
				Singletons.menu.ShowOptionsMenu();
		}


		void onClose(CEvent e)
		{
				Singletons.gameManager.Resume();
				Close();
		}
}
