/*
 * Drives a three-column ascension panel (darkness, light, crystal) bound to an existing display
 * clip. The constructor wraps the three apply buttons, then calls the virtual InitLabels and
 * SetLabels in that order, so overrides run before a derived constructor body does. RefreshDisplay
 * reads the three upgrades and the current armor from the inventory. It then shows each column
 * either enabled with its cost or greyed out as locked, and finally marks the currently applied
 * type. Clicking an enabled apply button only raises OnApplyAscensionHandler with that column's
 * type; applying the ascension is left to subscribers.
 */
using pumpkin.display;
using pumpkin.geom;
using pumpkin.events;


public class AscensionPanel : BUFAsset
{
	#region CONST
	/// <summary>
	/// Derived panels declare their own private constant with the same name, and each method reads
	/// the one from its own class. These keys therefore resolve in "UpgradeAscension", while the
	/// keys in the overrides resolve in the subclass sections.
	/// </summary>
	private static readonly string LOCALIZATION_SECTION = "UpgradeAscension";
	#endregion


	protected MovieClip mc_ascensionTitle;
	/// <summary>
	/// Stays false unless a subclass sets it during InitLabels. It selects armorCost over
	/// weaponCost and makes an equipped ebonite lock all columns.
	/// </summary>
	protected bool isArmor;
	
	private MovieClip mc_darknessLabel;
	protected MovieClip mc_darknessMiniLabel;
	private MovieClip mc_darknessApplyButtonLabel;
	protected MovieClip mc_darknessCost;
	private AnimatedButton btn_darknessApply;
	
	private MovieClip mc_lightLabel;
	protected MovieClip mc_lightMiniLabel;
	private MovieClip mc_lightApplyButtonLabel;
	protected MovieClip mc_lightCost;
	private AnimatedButton btn_lightApply;

	private MovieClip mc_crystalLabel;
	protected MovieClip mc_crystalMiniLabel;
	private MovieClip mc_crystalApplyButtonLabel;
	protected MovieClip mc_crystalCost;
	private AnimatedButton btn_crystalApply;
	
	
	public AscensionPanel(MovieClip _display):base(_display)
	{
		btn_darknessApply = new AnimatedButton((MovieClip)display.getChildByName("btn_darknessApply"));
		btn_lightApply = new AnimatedButton((MovieClip)display.getChildByName("btn_lightApply"));
		btn_crystalApply = new AnimatedButton((MovieClip)display.getChildByName("btn_crystalApply"));
		btn_darknessApply.setSound("ApplyingAscension");
		btn_lightApply.setSound("ApplyingAscension");
		btn_crystalApply.setSound("ApplyingAscension");
		
		// Order matters: SetLabels writes into the clips that InitLabels looks up. Both are
		// virtual and run inside this constructor, so overrides must not rely on anything a
		// derived constructor body assigns.
		InitLabels();
		SetLabels();
	}
	
	
	/// <summary>
	/// Resolves the per-column clips by instance name. The icon, yen and background clips are not
	/// cached and are looked up again on every RefreshDisplay.
	/// </summary>
	protected virtual void InitLabels()
	{
		mc_ascensionTitle = display.getChildByName<pumpkin.display.MovieClip>("mc_ascensionTitle");
		mc_darknessLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_darknessLabel");
		mc_darknessMiniLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_darknessMiniLabel");
		mc_darknessApplyButtonLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_darknessApplyButtonLabel");
		mc_darknessCost = display.getChildByName<pumpkin.display.MovieClip>("mc_darknessCost");
		
		mc_lightLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_lightLabel");
		mc_lightMiniLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_lightMiniLabel");
		mc_lightApplyButtonLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_lightApplyButtonLabel");
		mc_lightCost = display.getChildByName<pumpkin.display.MovieClip>("mc_lightCost");
		
		mc_crystalLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_crystalLabel");
		mc_crystalMiniLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_crystalMiniLabel");
		mc_crystalApplyButtonLabel = display.getChildByName<pumpkin.display.MovieClip>("mc_crystalApplyButtonLabel");
		mc_crystalCost = display.getChildByName<pumpkin.display.MovieClip>("mc_crystalCost");
	}
	
	protected virtual void SetLabels()
	{
		mc_darknessLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_darknessLabel");
		mc_darknessApplyButtonLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_darknessApplyButtonLabel");
		mc_lightLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_lightLabel");
		mc_lightApplyButtonLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_lightApplyButtonLabel");
		mc_crystalLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_crystalLabel");
		mc_crystalApplyButtonLabel.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_crystalApplyButtonLabel");
		
		// The apply button label clips are made mouse-disabled so they don't take mouse events
		// themselves.
		mc_darknessApplyButtonLabel.mouseEnabled = false;
		mc_lightApplyButtonLabel.mouseEnabled = false;
		mc_crystalApplyButtonLabel.mouseEnabled = false;
	}
	
	/// <summary>
	/// ascensionType is the ascension currently applied. After every column is redrawn, the
	/// matching column is shown as applied. A value matching none of the three cases leaves all
	/// columns as drawn.
	/// </summary>
	public void RefreshDisplay(Ascension.ASCENSION_TYPE ascensionType)
	{
		AscensionUpgradeInfo Info_Darkness = Singletons.inventory.GetAscensionUpgrade(Ascension.ASCENSION_TYPE.DARKNESS);
		AscensionUpgradeInfo Info_Light = Singletons.inventory.GetAscensionUpgrade(Ascension.ASCENSION_TYPE.LIGHT);
		AscensionUpgradeInfo Info_Crystal = Singletons.inventory.GetAscensionUpgrade(Ascension.ASCENSION_TYPE.CRYSTAL);
		// Expects the current armor to be an ItemInfoArmor, since the `as` cast is dereferenced
		// right away.
		bool ebonite = (Singletons.inventory.GetCurrentArmor() as ItemInfoArmor).isEboniteEquiped;
		
		// A column is enabled when its upgrade is unlocked and either this is a weapon panel or no
		// ebonite is equipped. For example, an armor panel with ebonite shows all three columns
		// locked even if every upgrade is unlocked.
		if(Info_Darkness.isUnlocked && (!isArmor || !ebonite))
		{
			btn_darknessApply.setNormal();
			btn_darknessApply.display.addEventListener(MouseEvent.CLICK, OnDarknessClick);
			display.getChildByName<pumpkin.display.MovieClip>("mc_darknessIcon").visible = true;
			display.getChildByName<pumpkin.display.MovieClip>("mc_darknessYen").visible = true;
			mc_darknessLabel.visible = true;
			mc_darknessMiniLabel.visible = true;
			btn_darknessApply.display.visible = true;
			// Background frame 1 is used for an enabled column and frame 2 for a locked one.
			display.getChildByName<pumpkin.display.MovieClip>("mc_darknessBG").gotoAndStop(1);
			// The same upgrade record carries both prices, and the panel kind picks which one to
			// show.
			if(isArmor)
			{
				mc_darknessCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Info_Darkness.armorCost.ToString();
			}
			else
			{
				mc_darknessCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Info_Darkness.weaponCost.ToString();	
			}
		}
		else
		{
			// In the locked state the column's visuals are hidden and the click listener is
			// detached, so the hidden button raises nothing. The cost field shows the localized
			// "locked" text instead of a price.
			display.getChildByName<pumpkin.display.MovieClip>("mc_darknessIcon").visible = false;
			display.getChildByName<pumpkin.display.MovieClip>("mc_darknessYen").visible = false;
			display.getChildByName<pumpkin.display.MovieClip>("mc_darknessBG").gotoAndStop(2);
			mc_darknessLabel.visible = false;
			mc_darknessMiniLabel.visible = false;
			btn_darknessApply.display.visible = false;
			btn_darknessApply.display.removeEventListener(MouseEvent.CLICK, OnDarknessClick);
			mc_darknessCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "locked");
		}
		
		if(Info_Light.isUnlocked && (!isArmor || !ebonite))
		{
			btn_lightApply.setNormal();
			btn_lightApply.display.addEventListener(MouseEvent.CLICK, OnLightClick);
			display.getChildByName<pumpkin.display.MovieClip>("mc_lightIcon").visible = true;
			display.getChildByName<pumpkin.display.MovieClip>("mc_lightYen").visible = true;
			mc_lightLabel.visible = true;
			mc_lightMiniLabel.visible = true;
			btn_lightApply.display.visible = true;
			display.getChildByName<pumpkin.display.MovieClip>("mc_lightBG").gotoAndStop(1);
			if(isArmor)
			{
				mc_lightCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Info_Light.armorCost.ToString();
			}
			else
			{
				mc_lightCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Info_Light.weaponCost.ToString();
			}
		}
		else
		{
			display.getChildByName<pumpkin.display.MovieClip>("mc_lightIcon").visible = false;
			display.getChildByName<pumpkin.display.MovieClip>("mc_lightYen").visible = false;
			display.getChildByName<pumpkin.display.MovieClip>("mc_lightBG").gotoAndStop(2);
			mc_lightLabel.visible = false;
			mc_lightMiniLabel.visible = false;
			btn_lightApply.display.visible = false;
			btn_lightApply.display.removeEventListener(MouseEvent.CLICK, OnLightClick);
			mc_lightCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "locked");
		}
		
		if(Info_Crystal.isUnlocked && (!isArmor || !ebonite))
		{
			btn_crystalApply.setNormal();
			btn_crystalApply.display.addEventListener(MouseEvent.CLICK, OnCrystalClick);
			display.getChildByName<pumpkin.display.MovieClip>("mc_crystalIcon").visible = true;
			display.getChildByName<pumpkin.display.MovieClip>("mc_crystalYen").visible = true;
			mc_crystalLabel.visible = true;
			mc_crystalMiniLabel.visible = true;
			btn_crystalApply.display.visible = true;
			display.getChildByName<pumpkin.display.MovieClip>("mc_crystalBG").gotoAndStop(1);
			if(isArmor)
			{
				mc_crystalCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Info_Crystal.armorCost.ToString();
			}
			else
			{
				mc_crystalCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Info_Crystal.weaponCost.ToString();	
			}
		}
		else
		{
			display.getChildByName<pumpkin.display.MovieClip>("mc_crystalIcon").visible = false;
			display.getChildByName<pumpkin.display.MovieClip>("mc_crystalYen").visible = false;
			display.getChildByName<pumpkin.display.MovieClip>("mc_crystalBG").gotoAndStop(2);
			mc_crystalLabel.visible = false;
			mc_crystalMiniLabel.visible = false;
			btn_crystalApply.display.visible = false;
			btn_crystalApply.display.removeEventListener(MouseEvent.CLICK, OnCrystalClick);
			mc_crystalCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "locked");
		}
		
		// Runs after the three column blocks so that it overwrites their result. The applied
		// column's button switches to its locked look, and its cost text becomes the localized
		// "applied" text.
		switch(ascensionType)
		{
			case Ascension.ASCENSION_TYPE.DARKNESS:
				btn_darknessApply.setLocked();
				mc_darknessCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "applied");
				break;
			case Ascension.ASCENSION_TYPE.LIGHT:
				btn_lightApply.setLocked();
				mc_lightCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "applied");
				break;
			case Ascension.ASCENSION_TYPE.CRYSTAL:
				btn_crystalApply.setLocked();
				mc_crystalCost.getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "applied");
				break;
		}
	}
	
	/// <summary>
	/// Raised with the clicked column's type. When nothing is subscribed, the null checks in the
	/// click handlers make a click do nothing.
	/// </summary>
	public delegate void OnApplyAscension(Ascension.ASCENSION_TYPE ascensionType);
	public event OnApplyAscension OnApplyAscensionHandler;
	/// <summary>
	/// Attached only while the darkness column is enabled; RefreshDisplay adds and removes it.
	/// </summary>
	private void OnDarknessClick(CEvent e)
	{
		if(OnApplyAscensionHandler != null)
			OnApplyAscensionHandler(Ascension.ASCENSION_TYPE.DARKNESS);
	}
	/// <summary>
	/// Attached only while the light column is enabled.
	/// </summary>
	private void OnLightClick(CEvent e)
	{
		if(OnApplyAscensionHandler != null)
			OnApplyAscensionHandler(Ascension.ASCENSION_TYPE.LIGHT);
		
	}
	
	/// <summary>
	/// Attached only while the crystal column is enabled.
	/// </summary>
	private void OnCrystalClick(CEvent e)
	{
		if(OnApplyAscensionHandler != null)
			OnApplyAscensionHandler(Ascension.ASCENSION_TYPE.CRYSTAL);
		
	}
}
