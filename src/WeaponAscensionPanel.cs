/*
 * Weapon variant of the ascension panel. It adds before and after power readouts and three
 * tutorial animations. isArmor keeps its default of false here, so costs come from weaponCost and
 * an equipped ebonite doesn't lock the columns. InitLabels resolves the extra clips after the base
 * ones, and SetLabels hides the tutorials and fills in the weapon texts. SetPower and initTutorial
 * are called from outside to update the readouts and start the animations.
 */
using pumpkin.display;
using pumpkin.geom;
using pumpkin.events;


public class WeaponAscensionPanel : AscensionPanel
{
	private static readonly string LOCALIZATION_SECTION = "WeaponAscension";
	
	
	private MovieClip mc_powerBeforeLabel;
	private MovieClip mc_powerAfterLabel;
	private MovieClip mc_powerBefore;
	private MovieClip mc_powerAfter;
	
	private MovieClip mc_darknessTutorial;
	/// <summary>
	/// Paired with the LIGHT ascension type in initTutorial.
	/// </summary>
	private MovieClip mc_lightningTutorial;
	private MovieClip mc_crystalTutorial;
	
	
	private bool isTutorial;
	
	
	public WeaponAscensionPanel(MovieClip _display):base(_display)
	{
	}
	
	
	protected override void InitLabels()
	{
		// Runs during the base constructor, just before SetLabels, so these extra clips must be
		// resolved here for SetLabels to use.
		base.InitLabels();
		mc_powerBeforeLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_powerBeforeLabel");
		mc_powerAfterLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_powerAfterLabel");
		mc_powerBefore = display.getChildByName<pumpkin.display.MovieClip>("mc_powerBefore");
		mc_powerAfter = display.getChildByName<pumpkin.display.MovieClip>("mc_powerAfter");
		
		mc_darknessTutorial = display.getChildByName<pumpkin.display.MovieClip>("mc_darknessTutorial");
		mc_lightningTutorial = display.getChildByName<pumpkin.display.MovieClip>("mc_lightningTutorial");
		mc_crystalTutorial = display.getChildByName<pumpkin.display.MovieClip>("mc_crystalTutorial");
	}
	
	protected override void SetLabels()
	{
		base.SetLabels();
		
		// The tutorials start hidden, and only initTutorial reveals them.
		mc_darknessTutorial.visible = false;
		mc_lightningTutorial.visible = false;
		mc_crystalTutorial.visible = false;
		pumpkin.text.TextField txt_title = mc_ascensionTitle.getChildByName<pumpkin.text.TextField>("txt_label");
		txt_title.text = Localization.Localize(LOCALIZATION_SECTION, "mc_ascensionTitle");
		mc_powerBeforeLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_powerBeforeLabel");
		mc_powerAfterLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_powerAfterLabel");
		
		mc_darknessMiniLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "powerLabel");
		mc_lightMiniLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "powerLabel");
		mc_crystalMiniLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "powerLabel");
	}
	
	/// <summary>
	/// Writes both strings as given; any formatting is left to the caller.
	/// </summary>
	public void SetPower(string powerBefore, string powerAfter)
	{
		mc_powerBefore.getChildByName<pumpkin.text.TextField>("txt_label").text = powerBefore;
		mc_powerAfter.getChildByName<pumpkin.text.TextField>("txt_label").text = powerAfter;
	}
	
	/// <summary>
	/// Each type is checked on its own: unlocked types reveal and play their animation, and locked
	/// ones stay hidden as SetLabels left them.
	/// </summary>
	public void initTutorial()
	{		
		if(Singletons.inventory.GetAscensionUpgrade(Ascension.ASCENSION_TYPE.DARKNESS).isUnlocked)
		{
			mc_darknessTutorial.visible = true;
			mc_darknessTutorial.play();
		}
		
		if(Singletons.inventory.GetAscensionUpgrade(Ascension.ASCENSION_TYPE.LIGHT).isUnlocked)
		{
			mc_lightningTutorial.visible = true;
			mc_lightningTutorial.play();
		}
		
		if(Singletons.inventory.GetAscensionUpgrade(Ascension.ASCENSION_TYPE.CRYSTAL).isUnlocked)
		{
			mc_crystalTutorial.visible = true;
			mc_crystalTutorial.play();
		}
		
		isTutorial = true;
	}
}
