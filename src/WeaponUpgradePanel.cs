/*
 * Displays the selected weapon's level tokens, current and next power, and upgrade cost, and locks
 * the upgrade button once the weapon reaches the maximum level. UpgradeMobileDisplay calls
 * RefreshDisplay with the item and listens to OnUpgradeHandler. A click only raises that event;
 * the owner charges the gold, levels the weapon and calls RefreshDisplay again.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class WeaponUpgradePanel : BUFAsset {
    public delegate void OnUpgrade();
    public event OnUpgrade OnUpgradeHandler;

    private const string LOCALIZATION_SECTION = "WeaponUpgrade";

	private WeaponUpgradeTokens obj_upgradeTokens;
    private AnimatedButton btn_upgrade;

	// LABELS
	private MovieClip mc_upgradeButtonLabel;
	private MovieClip mc_powerLabel;
	private MovieClip mc_beforeLabel;
	private MovieClip mc_afterLabel;
	// VALUES
	private MovieClip mc_powerBefore;
	private MovieClip mc_powerAfter;
	private MovieClip mc_cost;

	public WeaponUpgradePanel(MovieClip _display) : base(_display)  {
		// Components
		obj_upgradeTokens = new WeaponUpgradeTokens((MovieClip) display.getChildByName("obj_upgradeTokens"));
		btn_upgrade = new AnimatedButton((MovieClip) display.getChildByName("btn_upgrade"));
		btn_upgrade.setSound("Upgrading");

		// Labels
		mc_upgradeButtonLabel = display.getChildByName<MovieClip>("mc_upgradeButtonLabel");
		mc_powerLabel = display.getChildByName<MovieClip>("mc_powerLabel");
		mc_beforeLabel= display.getChildByName<MovieClip>("mc_beforeLabel");
		mc_afterLabel = display.getChildByName<MovieClip>("mc_afterLabel");
		mc_powerBefore= display.getChildByName<MovieClip>("mc_powerBefore");
		mc_powerAfter = display.getChildByName<MovieClip>("mc_powerAfter");
		mc_cost = display.getChildByName<MovieClip>("mc_cost");

		SetLabels();
	}

	private void SetLabels(){
		mc_powerLabel.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_powerLabel");
		mc_beforeLabel.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_beforeLabel");
		mc_afterLabel.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_afterLabel");
		mc_upgradeButtonLabel.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_upgradeButtonLabel");

		// The caption clip is mouse-disabled so it takes no mouse input itself.
		mc_upgradeButtonLabel.mouseEnabled = false;
	}

	public void RefreshDisplay(ItemInfo weaponInfo){
		// The weapon script is read from the item's GameObject on each refresh, so it reflects any
		// LevelUp done since the last call.
		BaseWeapon currentWeapon = weaponInfo.gameObject.GetComponent<BaseWeapon>();

		// Numbers
		mc_powerBefore.getChildByName<TextField>("txt_label").text = currentWeapon.CalculatePower(currentWeapon.level).ToString();
		obj_upgradeTokens.SetLevel(currentWeapon.level);

		// At or above WEAPON_MAX_LEVEL there is no next level, so the after and cost fields show
		// maxed texts instead of level+1 values.
		if(currentWeapon.level >= BaseWeapon.WEAPON_MAX_LEVEL){
			// MAX level. Change interface as there is no more lvl to upgrade
			btn_upgrade.setLocked();
			btn_upgrade.display.removeEventListener(MouseEvent.CLICK, OnUpgradeClick);
			mc_powerAfter.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "powerMaxed");
			mc_cost.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "costMaxed");
		}
		else{
			btn_upgrade.setNormal();
			btn_upgrade.display.addEventListener(MouseEvent.CLICK, OnUpgradeClick);
			// Below the maximum, both values look one level ahead. At level 2, the after power is
			// computed for level 3 and the cost is the level 3 upgrade entry's, the same price
			// OnUpgrade charges.
			mc_powerAfter.getChildByName<TextField>("txt_label").text = currentWeapon.CalculatePower(currentWeapon.level+1).ToString();
            mc_cost.getChildByName<TextField>("txt_label").text = Singletons.inventory.GetWeaponUpgrade(currentWeapon.level+1).cost.ToString();
		}
	}

	private void OnUpgradeClick(CEvent e){
		// Raises the event only when there is a subscriber, and the panel itself changes nothing.
		if(OnUpgradeHandler != null) OnUpgradeHandler();
	}
}
