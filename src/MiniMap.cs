/*
 * Drives a five-section world map shown inside the pause prompt. The constructor takes the map's
 * MovieClip, finds five section clips, five info panels and five arrows by name, and then sets
 * them once from the level manager's state. Each section stops on its "show" or "hide" frame
 * according to the explored flags, the arrow for the running scene is made visible, and each info
 * panel gets a localized title and a completion percentage. Nothing is refreshed after
 * construction, so a new MiniMap is needed to reflect later progress.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.text;

public class MiniMap:BUFAsset
{
	/// <summary>
	/// Titles are read from the Pause localization section, the same section the pause prompt uses.
	/// </summary>
	const string LOCALIZATION_SECTION = "Pause";

	/// <summary>
	/// Section clips, info panels and arrows share the numbering 1 to 5; number n pairs with
	/// levelExplored[n-1] and with scene Level_0n.
	/// </summary>
	MovieClip mc_part1;
	MovieClip mc_part2;
	MovieClip mc_part3;
	MovieClip mc_part4;
	MovieClip mc_part5;
	MovieClip mc_partInfo1;
	MovieClip mc_partInfo2;
	MovieClip mc_partInfo3;
	MovieClip mc_partInfo4;
	MovieClip mc_partInfo5;
	MovieClip mc_arrow1;
	MovieClip mc_arrow2;
	MovieClip mc_arrow3;
	MovieClip mc_arrow4;
	MovieClip mc_arrow5;

	/// <summary>
	/// Label text fields inside each info panel's mc_percent child, found the same way the
	/// percentage text is written below.
	/// </summary>
	TextField percent1;
	TextField percent2;
	TextField percent3;
	TextField percent4;
	TextField percent5;

	/// <summary>
	/// Child lookups come first because every later step writes through these fields; each info
	/// panel must hold an mc_percent clip and an mc_title clip, each with a txt_label text field.
	/// </summary>
	public MiniMap (MovieClip _display) : base(_display)
	{
		mc_part1 = display.getChildByName<MovieClip>("mc_part1");
		mc_part2 = display.getChildByName<MovieClip>("mc_part2");
		mc_part3 = display.getChildByName<MovieClip>("mc_part3");
		mc_part4 = display.getChildByName<MovieClip>("mc_part4");
		mc_part5 = display.getChildByName<MovieClip>("mc_part5");
		
		mc_partInfo1 = display.getChildByName<MovieClip>("mc_partInfo1");
		mc_partInfo2 = display.getChildByName<MovieClip>("mc_partInfo2");
		mc_partInfo3 = display.getChildByName<MovieClip>("mc_partInfo3");
		mc_partInfo4 = display.getChildByName<MovieClip>("mc_partInfo4");
		mc_partInfo5 = display.getChildByName<MovieClip>("mc_partInfo5");
		
		mc_arrow1 = display.getChildByName<MovieClip>("mc_arrow1");
		mc_arrow2 = display.getChildByName<MovieClip>("mc_arrow2");
		mc_arrow3 = display.getChildByName<MovieClip>("mc_arrow3");
		mc_arrow4 = display.getChildByName<MovieClip>("mc_arrow4");
		mc_arrow5 = display.getChildByName<MovieClip>("mc_arrow5");

		percent1 = mc_partInfo1.getChildByName<MovieClip>("mc_percent").getChildByName<TextField>("txt_label");
		percent2 = mc_partInfo2.getChildByName<MovieClip>("mc_percent").getChildByName<TextField>("txt_label");
		percent3 = mc_partInfo3.getChildByName<MovieClip>("mc_percent").getChildByName<TextField>("txt_label");
		percent4 = mc_partInfo4.getChildByName<MovieClip>("mc_percent").getChildByName<TextField>("txt_label");
		percent5 = mc_partInfo5.getChildByName<MovieClip>("mc_percent").getChildByName<TextField>("txt_label");

		// Explored flags are indexed from zero, so section 1 reads element 0; for example
		// levelExplored = {true, false, ...} shows part 1 and hides part 2.
		if(Singletons.levelManager.levelExplored[0])
			mc_part1.gotoAndStop("show");
		else
			mc_part1.gotoAndStop("hide");

		if(Singletons.levelManager.levelExplored[1])
			mc_part2.gotoAndStop("show");
		else
			mc_part2.gotoAndStop("hide");

		if(Singletons.levelManager.levelExplored[2])
			mc_part3.gotoAndStop("show");
		else
			mc_part3.gotoAndStop("hide");

		if(Singletons.levelManager.levelExplored[3])
			mc_part4.gotoAndStop("show");
		else
			mc_part4.gotoAndStop("hide");

		if(Singletons.levelManager.levelExplored[4])
			mc_part5.gotoAndStop("show");
		else
			mc_part5.gotoAndStop("hide");

		// Exactly one arrow marks the running scene, chosen by comparing the loaded scene name; a
		// scene outside Level_01 to Level_05 falls to the last branch and hides all five.
		if(Application.loadedLevelName == "Level_01"){
			mc_arrow1.visible = true;
			mc_arrow2.visible = false;
			mc_arrow3.visible = false;
			mc_arrow4.visible = false;
			mc_arrow5.visible = false;
		} else if(Application.loadedLevelName == "Level_02"){
			mc_arrow1.visible = false;
			mc_arrow2.visible = true;
			mc_arrow3.visible = false;
			mc_arrow4.visible = false;
			mc_arrow5.visible = false;
		} else if(Application.loadedLevelName == "Level_03"){
			mc_arrow1.visible = false;
			mc_arrow2.visible = false;
			mc_arrow3.visible = true;
			mc_arrow4.visible = false;
			mc_arrow5.visible = false;
		} else if(Application.loadedLevelName == "Level_04"){
			mc_arrow1.visible = false;
			mc_arrow2.visible = false;
			mc_arrow3.visible = false;
			mc_arrow4.visible = true;
			mc_arrow5.visible = false;
		} else  if(Application.loadedLevelName == "Level_05"){
			mc_arrow1.visible = false;
			mc_arrow2.visible = false;
			mc_arrow3.visible = false;
			mc_arrow4.visible = false;
			mc_arrow5.visible = true;
		} else {
			mc_arrow1.visible = false;
			mc_arrow2.visible = false;
			mc_arrow3.visible = false;
			mc_arrow4.visible = false;
			mc_arrow5.visible = false;
		}

		// Panels are made visible whatever the explored flags say, so an unexplored section still
		// shows its title and percentage. Each panel then receives a title from keys mc_title1 to
		// mc_title5 and the value of GetLevelProgression for its scene followed by a percent sign,
		// so a progression of 40 for Level_03 reads "40%" in panel 3.
		mc_partInfo1.visible = true;
		mc_partInfo2.visible = true;
		mc_partInfo3.visible = true;
		mc_partInfo4.visible = true;
		mc_partInfo5.visible = true;
		
		((mc_partInfo1.getChildByName<MovieClip>("mc_title")).getChildByName<TextField>("txt_label")).text = Localization.Localize(LOCALIZATION_SECTION, "mc_title1");
		((mc_partInfo1.getChildByName<MovieClip>("mc_percent")).getChildByName<TextField>("txt_label")).text = Singletons.levelManager.GetLevelProgression("Level_01").ToString() + "%";
		
		((mc_partInfo2.getChildByName<MovieClip>("mc_title")).getChildByName<TextField>("txt_label")).text =  Localization.Localize(LOCALIZATION_SECTION, "mc_title2");
		((mc_partInfo2.getChildByName<MovieClip>("mc_percent")).getChildByName<TextField>("txt_label")).text = Singletons.levelManager.GetLevelProgression("Level_02").ToString() + "%";
		
		((mc_partInfo3.getChildByName<MovieClip>("mc_title")).getChildByName<TextField>("txt_label")).text = Localization.Localize(LOCALIZATION_SECTION, "mc_title3");
		((mc_partInfo3.getChildByName<MovieClip>("mc_percent")).getChildByName<TextField>("txt_label")).text = Singletons.levelManager.GetLevelProgression("Level_03").ToString() + "%";
		
		((mc_partInfo4.getChildByName<MovieClip>("mc_title")).getChildByName<TextField>("txt_label")).text = Localization.Localize(LOCALIZATION_SECTION, "mc_title4");
		((mc_partInfo4.getChildByName<MovieClip>("mc_percent")).getChildByName<TextField>("txt_label")).text = Singletons.levelManager.GetLevelProgression("Level_04").ToString() + "%";
		
		((mc_partInfo5.getChildByName<MovieClip>("mc_title")).getChildByName<TextField>("txt_label")).text = Localization.Localize(LOCALIZATION_SECTION, "mc_title5");
		((mc_partInfo5.getChildByName<MovieClip>("mc_percent")).getChildByName<TextField>("txt_label")).text = Singletons.levelManager.GetLevelProgression("Level_05").ToString() + "%";
	}
}
