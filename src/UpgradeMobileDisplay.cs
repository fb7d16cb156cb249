/*
 * Runs the upgrade screen: it loads the unlocked weapons and armors once, lets the player step
 * through them, and switches between the weapon upgrade, weapon ascension and armor ascension
 * tabs. Each Show method records the tab and picture type, moves the timeline to that tab's frame
 * and calls its refresh. NextItem and PreviousItem change the index for the current picture type,
 * then redraw the active tab through RefreshTab. The three subpanels raise events back here, where
 * ValidateTransaction deducts gold before the change is applied locally, sent to the inventory web
 * service and redrawn. Leaving through the back button equips the selected weapon.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class UpgradeMobileDisplay : BUFContainer {
    public const string LOCALIZATION_SECTION = "Upgrade";

	private const string WEAPON_UPGRADE_TAB = "weaponUpgradeTab";
	private const string WEAPON_ASCENSION_TAB = "weaponAscensionTab";
	private const string ARMOR_ASCENSION_TAB = "armorAscensionTab";

	/// <summary>
	/// Records which tab is shown, so RefreshTab knows which refresh to repeat after the item index
	/// changes.
	/// </summary>
	private enum Tab{
		WeaponUpgrade,
		WeaponAscension,
		ArmorAscension
	}

	private AnimatedButton btn_back;
	private AnimatedButton btn_weaponUpgrade;
	private AnimatedButton btn_weaponAscension;
	private MovieClip btn_weaponAscension_tutorial;
	private AnimatedButton btn_armorAscension;

	// TITLES
	private MovieClip mc_weaponUpgrade;
	private MovieClip mc_weaponAscension;
	private MovieClip mc_armorAscension;
	private MovieClip mc_title;

	// COMPONENTS
	private WeaponUpgradePanel obj_weaponUpgrade;
	private WeaponAscensionPanel obj_weaponAscension;
	private ArmorAscensionPanel obj_armorAscension;
	private SubMenu obj_subMenu;
	private UpgradeLargeItemIcon obj_itemLargeIcon;

	// VARIABLES
	private ItemInfo[] listWeapon;
	private ItemInfo[] listArmor;
	/// <summary>
	/// These names match listWeapon and listArmor index for index, and are handed to the submenu on
	/// every refresh.
	/// </summary>
	private string[] listWeaponName;
	private string[] listArmorName;
	/// <summary>
	/// Set by each Show method, this decides whether NextItem and PreviousItem move currentWeapon
	/// or currentArmor.
	/// </summary>
	private PictureItemType currentPictureType;
	private Tab currentTab;
	/// <summary>
	/// Index into listWeapon that starts at the equipped weapon's position, found in the
	/// constructor, or at 0 if that weapon is not found.
	/// </summary>
	private int currentWeapon;
	/// <summary>
	/// Index into listArmor that always starts at 0, since the constructor never sets it.
	/// </summary>
	private int currentArmor;
	private int ascensionCost;


	/// <summary>
	/// Loads the view from the GameUI movie, wires the buttons and subpanel events, then reads the
	/// unlocked item lists. The lists are assigned only here, so items unlocked later appear only
	/// in a newly built screen.
	/// </summary>
	public UpgradeMobileDisplay() : base("60-Swf/GameUI.swf:view_Upgrade", false) {
		AudioController.Play("OpeningMenu");
		// BUTTONS
		btn_weaponUpgrade = GetButton("btn_weaponUpgrade");
		btn_weaponUpgrade.setSound("Browsing");
		btn_weaponAscension = GetButton("btn_weaponAscension");
		btn_weaponAscension_tutorial = getChildByName<MovieClip>("btn_weaponAscension_tutorial");
		btn_weaponAscension.setSound("Browsing");
		btn_armorAscension = GetButton("btn_armorAscension");
		btn_armorAscension.setSound("Browsing");

		// LABELS
		mc_weaponUpgrade = GetMC("mc_weaponUpgrade");
		mc_weaponAscension = GetMC("mc_weaponAscension");
		mc_armorAscension = GetMC("mc_armorAscension");
		mc_title = GetMC("mc_title");

		// SUBPANELS
		obj_weaponUpgrade = new WeaponUpgradePanel((MovieClip)childMovieClip[ "obj_weaponUpgrade"]);
		obj_weaponUpgrade.OnUpgradeHandler += OnUpgrade;

		obj_weaponAscension = new WeaponAscensionPanel((MovieClip)childMovieClip[ "obj_weaponAscension"]);
		obj_weaponAscension.OnApplyAscensionHandler += OnWeaponAscension;

		obj_armorAscension = new ArmorAscensionPanel((MovieClip)childMovieClip[ "obj_armorAscension"]);
		obj_armorAscension.OnApplyAscensionHandler += OnArmorAscension;

		obj_itemLargeIcon = new UpgradeLargeItemIcon((MovieClip)childMovieClip[ "obj_itemLargeIcon"]);
		obj_subMenu = new SubMenu((MovieClip)childMovieClip[ "obj_subMenu"]);
		obj_subMenu.OnNextItemHandler += NextItem;
		obj_subMenu.OnPreviousItemHandler += PreviousItem;


		listWeapon = Singletons.inventory.GetUnlockedWeapon();
		listArmor = Singletons.inventory.GetUnlockedArmor();

		// BACK
		btn_back = GetButton("btn_back");
		btn_back.display.addEventListener(MouseEvent.CLICK, OnBack);
		btn_back.setSound("Browsing");

		// Check what was the current weapon selected. 0 by default.
		ItemInfo currentWeaponInfo = Singletons.inventory.GetCurrentWeapon();

		// Save array with names
		listWeaponName = new string[listWeapon.Length];
		// Fills the name array and finds the equipped weapon by comparing each entry with == to
		// the inventory's current weapon. If no entry matches, currentWeapon keeps its default of
		// 0.
		for(int i = 0; i < listWeapon.Length; i++){
			listWeaponName[i] = listWeapon[i].name;

			if(listWeapon[i] == currentWeaponInfo){
				currentWeapon = i;
			}
		}

		// Save array with names
		listArmorName = new string[listArmor.Length];
		for(int i = 0; i < listArmor.Length; i++){
			listArmorName[i] = listArmor[i].name;
		}

        // The tutorial clip stays hidden unless InitTutorial shows it below.
        btn_weaponAscension_tutorial.visible = false;
		SetLabels();

		// The ascension tutorial starts only when it has not been played and the ascension
		// mechanic is unlocked. OnWeaponAscension marks it as played.
		if(!Singletons.tutorialManager.tutorialAscencionPlayed && Singletons.inventory.ascensionMecanicUnlocked){
            InitTutorial();
		}
	}

	public override void Dispose() {
		base.Dispose();
	}

	/// <summary>
	/// Fills the three tab titles, the screen title and the back label from the Upgrade
	/// localization section.
	/// </summary>
	private void SetLabels() {
		mc_weaponUpgrade.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_weaponUpgrade");
		mc_weaponAscension.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_weaponAscension");
		mc_armorAscension.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_armorAscension");
		mc_title.getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_title");
		GetTXT ("mc_back.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_back");

        // The title clips are mouse-disabled so they take no mouse input themselves.
        mc_weaponUpgrade.mouseEnabled = false;
        mc_weaponAscension.mouseEnabled = false;
        mc_armorAscension.mouseEnabled = false;
	}

    /// <summary>
    /// Shows and plays the tutorial clip on the weapon ascension button and starts the ascension
    /// panel's own tutorial.
    /// </summary>
    public void InitTutorial()
    {
        btn_weaponAscension_tutorial.visible = true;
        btn_weaponAscension_tutorial.play();
        obj_weaponAscension.initTutorial();
    }

	/// <summary>
	/// The optional CEvent lets each tab method serve both as a click listener and as a direct call
	/// from UpgradeMobile.
	/// </summary>
	public void ShowWeaponUpgrade(CEvent e = null){
		AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pageWeapongUpgrade, string.Empty);
		currentTab = Tab.WeaponUpgrade;
		currentPictureType = PictureItemType.weapon;

		gotoAndStop(WEAPON_UPGRADE_TAB);

		// Cancel Remove MouseEvent
		btn_weaponUpgrade.display.removeEventListener(MouseEvent.CLICK, ShowWeaponUpgrade);
		btn_weaponAscension.display.addEventListener(MouseEvent.CLICK, ShowWeaponAscension);
		btn_armorAscension.display.addEventListener(MouseEvent.CLICK, ShowArmorAscension);

		RefreshWeaponUpgrade();
	}

	public void ShowWeaponAscension(CEvent e = null){
		AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pageWeaponAscension, string.Empty);
		currentTab = Tab.WeaponAscension;
		// Weapon ascension shares the weapon index with the upgrade tab, so switching between
		// these two tabs keeps the same weapon selected.
		currentPictureType = PictureItemType.weapon;

		gotoAndStop(WEAPON_ASCENSION_TAB);

		// Cancel Remove MouseEvent
		btn_weaponUpgrade.display.addEventListener(MouseEvent.CLICK, ShowWeaponUpgrade);
		btn_weaponAscension.display.removeEventListener(MouseEvent.CLICK, ShowWeaponAscension);
		btn_armorAscension.display.addEventListener(MouseEvent.CLICK, ShowArmorAscension);

		RefreshWeaponAscension();
	}

	public void ShowArmorAscension(CEvent e = null){
		AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pageArmorAscension, string.Empty);
		currentTab = Tab.ArmorAscension;
		// Armor keeps its own index, so returning to a weapon tab shows the weapon that was last
		// chosen.
		currentPictureType = PictureItemType.armor;

		gotoAndStop(ARMOR_ASCENSION_TAB);

		// Cancel Remove MouseEvent
		btn_weaponUpgrade.display.addEventListener(MouseEvent.CLICK, ShowWeaponUpgrade);
		btn_weaponAscension.display.addEventListener(MouseEvent.CLICK, ShowWeaponAscension);
		btn_armorAscension.display.removeEventListener(MouseEvent.CLICK, ShowArmorAscension);

		RefreshArmorAscension();
	}


	/// <summary>
	/// Called by the submenu's previous event. It moves only the index that matches
	/// currentPictureType, and RefreshTab then passes the new index and the list length to SubMenu.
	/// </summary>
	private void PreviousItem() {
		if(currentPictureType == PictureItemType.weapon){
			currentWeapon--;
		}
		else if(currentPictureType == PictureItemType.armor){
			currentArmor--;
		}

		RefreshTab();
	}

	/// <summary>
	/// Called by the submenu's next event, this mirrors PreviousItem with an increment.
	/// </summary>
	private void NextItem() {
		if(currentPictureType == PictureItemType.weapon){
			currentWeapon++;
		}
		else if(currentPictureType == PictureItemType.armor){
			currentArmor++;
		}

		RefreshTab();
	}

	/// <summary>
	/// Redraws whichever tab was shown last. Before any Show call, currentTab holds its default,
	/// WeaponUpgrade.
	/// </summary>
	private void RefreshTab(){
		switch(currentTab){
		case Tab.WeaponUpgrade:
			RefreshWeaponUpgrade();
			break;
		case Tab.WeaponAscension:
			RefreshWeaponAscension();
			break;
		case Tab.ArmorAscension:
			RefreshArmorAscension();
			break;
		}
	}

	/// <summary>
	/// Buys the next level of the selected weapon. The price comes from the upgrade entry for
	/// level+1, so a level 2 weapon is charged the level 3 cost.
	/// </summary>
	private void OnUpgrade(){
        // This local BaseWeapon hides the index field of the same name, which is why the index is
        // read through this.currentWeapon.
        BaseWeapon currentWeapon = ((ItemInfoWeapon)listWeapon[this.currentWeapon]).weaponScript;

		int cost = Singletons.inventory.GetWeaponUpgrade(currentWeapon.level+1).cost;

		// When ValidateTransaction returns true it has already removed the gold, so the steps
		// below only apply the level.
		if(ValidateTransaction(cost)){
			AnalyticManager.Interaction( AnalyticManager.linkidEquipmentUpgraded, AnalyticManager.sectionGame, listWeapon[this.currentWeapon].name );
			
			((ItemInfoWeapon)listWeapon[this.currentWeapon]).weaponScript.LevelUp();
			// Refreshing after LevelUp shows the new level, the next cost and the reduced gold
			// total.
			RefreshWeaponUpgrade();

			Singletons.inventoryWebService.UpgradeWeapon(listWeapon[this.currentWeapon].componentId, null);

			// Equip it for next game
			Singletons.inventory.EquipWeapon( ((ItemInfoWeapon)listWeapon[this.currentWeapon]).indexInArray, true);
		}
	}

	/// <summary>
	/// Charges the cost of the chosen ascension type, stores that type on the selected weapon,
	/// redraws, reports it to the web service and equips the weapon.
	/// </summary>
	private void OnWeaponAscension(Ascension.ASCENSION_TYPE ascensionType){
		if(ValidateTransaction(Singletons.inventory.GetAscensionCostForWeapon(ascensionType))){
			AnalyticManager.Interaction( AnalyticManager.linkidAscesion, AnalyticManager.sectionGame, ascensionType.ToString() );

			((ItemInfoWeapon)listWeapon[this.currentWeapon]).weaponScript.Ascension.ascensionType = ascensionType;
			RefreshWeaponAscension();

			Singletons.inventoryWebService.ApplyWeaponAscension(ascensionType, listWeapon[this.currentWeapon].componentId, null);

			// Equip it for next game
			Singletons.inventory.EquipWeapon( ((ItemInfoWeapon)listWeapon[this.currentWeapon]).indexInArray, true);

            // The first paid ascension completes the tutorial: the preference is saved, the flag
            // is set so the constructor won't start the tutorial again, and GiveControl is called
            // on the player.
            if (!Singletons.tutorialManager.tutorialAscencionPlayed)
            {
				Singletons.userManager.UpdatePreference("tutorialAscension","true");
				Singletons.tutorialManager.tutorialAscencionPlayed = true;
				Singletons.player.GiveControl();
            }
		}
	}

	/// <summary>
	/// Armor follows the same flow, except that the web service call comes before the local
	/// ascension type is set and no armor is equipped afterwards.
	/// </summary>
	private void OnArmorAscension(Ascension.ASCENSION_TYPE ascensionType){
		if(ValidateTransaction(Singletons.inventory.GetAscensionCostForArmor(ascensionType))){
			AnalyticManager.Interaction( AnalyticManager.linkidAscesion, AnalyticManager.sectionGame, ascensionType.ToString() );
			Singletons.inventoryWebService.ApplyArmorAscension(ascensionType, listArmor[this.currentArmor].componentId, null);
			((ItemInfoArmor)listArmor[this.currentArmor]).armorScript.ProtectionAscension.ascensionType = ascensionType;

			RefreshArmorAscension();
		}
	}

	/// <summary>
	/// Each refresh first rewrites the gold label, so a purchase shows as soon as its tab is
	/// redrawn.
	/// </summary>
	private void RefreshWeaponUpgrade(){
		RefreshGold();

		obj_weaponUpgrade.RefreshDisplay(listWeapon[this.currentWeapon]);
		obj_itemLargeIcon.obj_picture.ShowItem(currentPictureType, listWeapon[this.currentWeapon].name);
		obj_subMenu.UpdateSubMenu(currentWeapon, listWeapon.Length, currentPictureType, listWeaponName);
	}

	private void RefreshWeaponAscension(){
		RefreshGold();

        BaseWeapon currentWeapon = ((ItemInfoWeapon)listWeapon[this.currentWeapon]).weaponScript;
		obj_weaponAscension.RefreshDisplay(currentWeapon.Ascension.ascensionType);
		// The two CalculatePower overloads supply the figures that SetPower shows as the current
		// and after values.
		string actualPower = currentWeapon.CalculatePower(true).ToString() ;
		string afterPower = currentWeapon.CalculatePower(currentWeapon.level, true).ToString();

		obj_weaponAscension.SetPower(actualPower, afterPower);

		obj_itemLargeIcon.obj_picture.ShowItem(currentPictureType, listWeapon[this.currentWeapon].name);
		obj_subMenu.UpdateSubMenu(this.currentWeapon, listWeapon.Length, currentPictureType, listWeaponName);
	}

	private void RefreshArmorAscension(){
		RefreshGold();

        // This local BaseArmor hides the currentArmor index field, so the index is read through
        // this.currentArmor.
        BaseArmor currentArmor = ((ItemInfoArmor)listArmor[this.currentArmor]).armorScript;
		obj_armorAscension.RefreshDisplay(currentArmor.ProtectionAscension.ascensionType);

		obj_itemLargeIcon.obj_picture.ShowItem(currentPictureType, listArmor[this.currentArmor].name);
		obj_subMenu.UpdateSubMenu(this.currentArmor, listArmor.Length, currentPictureType, listArmorName);
	}

	/// <summary>
	/// Equips whichever weapon is selected on leaving, even if nothing was bought, then returns to
	/// the shrine menu.
	/// </summary>
	private void OnBack(CEvent e) {
		Singletons.inventory.EquipWeapon( ((ItemInfoWeapon)listWeapon[this.currentWeapon]).indexInArray, true);
		Singletons.menu.ShowShrineMenu();
	}

	/// <summary>
	/// Deducts the cost and returns true when the player can pay. A cost equal to the balance
	/// passes, so a cost of 100 against 100 gold leaves 0. Otherwise it shows the not-enough-money
	/// popup and returns false without touching the gold.
	/// </summary>
	private bool ValidateTransaction(int cost){
		if(cost <= Singletons.inventory.currentMoney){
			Singletons.inventory.RemoveMoney(cost);
			return true;
		}
		else{
			Singletons.menu.ShowCancelPopup(Localization.Localize(LOCALIZATION_SECTION, "notEnoughMoneyPopupTitle"), Localization.Localize(LOCALIZATION_SECTION,"notEnoughMoneyPopupContent"));
		}

		return false;
	}

	/// <summary>
	/// Reads the inventory balance at call time and must be called again to show any later change.
	/// </summary>
	private void RefreshGold(){
		int gold = Singletons.inventory.currentMoney;
		GetTXT("mc_gold.txt_label").text = gold.ToString();
	}
}
