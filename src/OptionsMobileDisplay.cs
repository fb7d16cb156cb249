/*
 * Runs the mobile options prompt, where music and sound-effect volumes change live through
 * AudioController categories. The constructor wires two sliders and two toggles, syncs them to the
 * current volumes and records those volumes as the starting point. Slider moves and toggle clicks
 * set the volume at once and mark that category as changed. OK logs the changes and asks the user
 * manager to update options. Cancel logs the same changes but restores the starting volumes before
 * closing.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.text;
using pumpkin.swf;
using pumpkin.events;

public class OptionsMobileDisplay : BUFContainer
{

		const string LOCALIZATION_SECTION = "Options";

		const string MUSIC_CATEGORY = "Music";
		const string SFX_CATEGORY = "SFX";

		AnimatedButton btn_ok {get; set;}
		AnimatedButton btn_close {get; set;}
				
		AnimatedToggle tgl_music {get; set;}
		AnimatedToggle tgl_sfx {get; set;}

		Slider obj_musicScroll;
		Slider obj_fxScroll;

		/// <summary>
		/// Volume held before a toggle muted its category; it stays zero until the first mute, and
		/// in that case unmuting goes to full volume 1.
		/// </summary>
		float lastMusicVolume;
		float lastSFXVolume;

		/// <summary>
		/// Volumes captured when the prompt opened, which Cancel writes back.
		/// </summary>
		float startingMusicVolume;
		float startingSFXVolume;

		/// <summary>
		/// Set by any slider move or toggle click on that category, and read only to decide which
		/// analytics interactions to send on OK or Cancel.
		/// </summary>
		bool changeMusic;
		bool changeSFX;

		public OptionsMobileDisplay() : base("60-Swf/GameLogin.swf:prompt_Options", false)
		{
				AudioController.Play("OpeningMenu");

				btn_ok = GetButton("btn_ok");
				btn_ok.setSound("Browsing");

				btn_close = GetButton("btn_close");
				btn_close.setSound("Browsing");

				tgl_music = GetToggle("tgl_music");
				tgl_sfx = GetToggle("tgl_sfx");
				obj_musicScroll = new Slider(GetMC("obj_musicScroll"), onMusicSliderChange, 3);
				obj_fxScroll = new Slider (GetMC("obj_fxScroll"), onSoundSliderChange, 3);

				// Sliders work in whole percent, so a volume of 0.75 becomes 75; the cast
				// truncates, so 0.756 also gives 75.
				obj_musicScroll.ChangeValue((int)(AudioController.GetCategoryVolume(MUSIC_CATEGORY) * 100));
				obj_fxScroll.ChangeValue((int)(AudioController.GetCategoryVolume(SFX_CATEGORY) * 100));

				InitButtons();
				InitLabels();
				InitVisual();

				// Starting volumes are read after the slider and toggle setup, so they hold
				// whatever the categories contain once the prompt is built.
				startingMusicVolume = AudioController.GetCategoryVolume(MUSIC_CATEGORY);
				startingSFXVolume = AudioController.GetCategoryVolume(SFX_CATEGORY);

				AnalyticManager.PageView(
				  	AnalyticManager.sectionGame,
				  	AnalyticManager.pageOptions,
				  	string.Empty);
		}

		void InitButtons()
		{
				btn_ok.display.addEventListener(MouseEvent.CLICK, onOk);
				btn_close.display.addEventListener(MouseEvent.CLICK, onCancel);
				tgl_music.display.addEventListener(MouseEvent.CLICK, onTglMusic);
				tgl_sfx.display.addEventListener(MouseEvent.CLICK, onTglSFX);

				btn_ok.txt_label.colorTransform = Color.black;
		}


		void InitLabels()
		{
				GetTXT("btn_ok.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_ok");
				GetTXT("mc_fx.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_fx");
				GetTXT("mc_music.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_music");
				GetTXT("mc_options.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_options");
				GetTXT("mc_options.txt_label").colorTransform = Color.black;
		}

		void InitVisual ()
		{
				UpdateToggleMusic();
				UpdateToggleSound();
		}

		void UpdateToggleMusic()
		{

				// Toggle state is derived from the volume, not stored: any volume above zero shows
				// ON and exactly zero shows OFF.
				if(AudioController.GetCategoryVolume(MUSIC_CATEGORY) > 0)
						tgl_music.SetON();
				else
						tgl_music.SetOFF();
		}

		void UpdateToggleSound()
		{

				if(AudioController.GetCategoryVolume(SFX_CATEGORY) > 0)
					tgl_sfx.SetON();
				else
					tgl_sfx.SetOFF();
		}

		void onOk(CEvent e)
		{
				if(changeMusic)
						AnalyticManager.Interaction(AnalyticManager.linkidOptionChange,
				                            AnalyticManager.sectionGame,
				                            "music_volume");

				if(changeSFX)
						AnalyticManager.Interaction(AnalyticManager.linkidOptionChange,
				                            AnalyticManager.sectionGame,
				                            "sfx_volume");

				Save();
				Close();
		}

		void onCancel(CEvent e)
		{
				if(changeMusic)
						AnalyticManager.Interaction(AnalyticManager.linkidOptionChange,
				                            AnalyticManager.sectionGame,
				                            "music_volume");

				if(changeSFX)
						AnalyticManager.Interaction(AnalyticManager.linkidOptionChange,
				                            AnalyticManager.sectionGame,
				                            "sfx_volume");


				// Cancel undoes live changes by restoring the volumes captured at construction;
				// the analytics above are still sent for categories that were touched.
				AudioController.SetCategoryVolume(MUSIC_CATEGORY, startingMusicVolume);
				AudioController.SetCategoryVolume(SFX_CATEGORY, startingSFXVolume);
				Close();
		}

		void Save()
		{
				Singletons.userManager.UpdateOptions();
		}


		void onMusicSliderChange(int _value)
		{
				changeMusic = true;
						// Slider values of 3 or less snap to silence, so 3 gives volume 0 and
						// turns the toggle OFF, while 50 gives 0.5.
						if (_value <= 3)
								_value = 0;
						AudioController.SetCategoryVolume(MUSIC_CATEGORY, _value / 100f);
						UpdateToggleMusic();
		}


		void onSoundSliderChange(int _value)
		{
				changeSFX = true;

			if (_value <= 3)
				_value = 0;
						AudioController.SetCategoryVolume(SFX_CATEGORY, _value / 100f);
						UpdateToggleSound();
		}

		void onTglMusic(CEvent e)
		{
				changeMusic = true;

				// Muting stores the current volume first; unmuting restores it, or falls back to 1
				// if nothing was stored. Example: at 0.6 a click stores 0.6 and sets 0, and the
				// next click sets 0.6 back.
				if(AudioController.GetCategoryVolume(MUSIC_CATEGORY) > 0) {
						lastMusicVolume = AudioController.GetCategoryVolume(MUSIC_CATEGORY);
						AudioController.SetCategoryVolume(MUSIC_CATEGORY, 0);
				} else if (lastMusicVolume > 0)
						AudioController.SetCategoryVolume(MUSIC_CATEGORY, lastMusicVolume);
				else
						AudioController.SetCategoryVolume(MUSIC_CATEGORY, 1);

				// The slider moves to match the new volume so both controls agree, e.g. 0.6 shows
				// as 60.
				obj_musicScroll.ChangeValue((int)(AudioController.GetCategoryVolume(MUSIC_CATEGORY) * 100));
		}

		void onTglSFX(CEvent e)
		{
				changeSFX = true;

				if(AudioController.GetCategoryVolume(SFX_CATEGORY) > 0) {
						lastSFXVolume = AudioController.GetCategoryVolume(SFX_CATEGORY);
						AudioController.SetCategoryVolume(SFX_CATEGORY, 0);
				} else if (lastSFXVolume > 0)
						AudioController.SetCategoryVolume(SFX_CATEGORY, lastSFXVolume);
				else
					AudioController.SetCategoryVolume(SFX_CATEGORY, 1);

				obj_fxScroll.ChangeValue((int)(AudioController.GetCategoryVolume(SFX_CATEGORY) * 100));
		}
}
