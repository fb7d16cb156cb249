/*
 * Specializes the shared ascension panel for armor. It sets the armor flag while the base
 * constructor is still running, then replaces the title and the three mini labels with text from
 * the "ArmorAscension" localization section.
 */
using pumpkin.display;
using pumpkin.geom;
using pumpkin.events;


public class ArmorAscensionPanel : AscensionPanel
{	
	private static readonly string LOCALIZATION_SECTION = "ArmorAscension";
	
	
	public ArmorAscensionPanel(MovieClip _display):base(_display)
	{
	}
	
	
	protected override void InitLabels()
	{
		// Set here because the base constructor calls InitLabels. RefreshDisplay reads this flag
		// to show armorCost instead of weaponCost, and to lock every column while ebonite is
		// equipped.
		isArmor = true;
		base.InitLabels();
	}
	
	protected override void SetLabels()
	{
		// The base call fills the shared column and button labels; the title and mini labels are
		// left for this override to set.
		base.SetLabels();
		
		pumpkin.text.TextField txt_title = mc_ascensionTitle.getChildByName<pumpkin.text.TextField>("txt_label");
		txt_title.text = Localization.Localize(LOCALIZATION_SECTION, "mc_ascensionTitle");
		
		mc_darknessMiniLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "resistLabel");
		mc_lightMiniLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "resistLabel");
		mc_crystalMiniLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "resistLabel");

	}
}
