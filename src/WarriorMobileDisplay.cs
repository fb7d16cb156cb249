/*
 * Runs the warrior selection screen: it loads the warrior list from the inventory, browses it with
 * a sub-menu and shows each entry in a picture and an info panel. listWarrior, listWarriorName,
 * listWeaponName and listSpinnerName are parallel arrays indexed by currentWarrior, which NextItem
 * and PreviousItem step before ShowWarrior redraws. Choosing a warrior in the panel writes it to
 * the inventory and closes the screen. The back button detaches the handlers and returns to the
 * start or shrine menu depending on isFromStart, which SetData sets after construction.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;

public class WarriorMobileDisplay : BUFContainer {

    public const string LOCALIZATION_SECTION = "WarriorSelection";

	private SubMenu subMenu;
	private PictureItem pictureItem;
	private AnimatedButton btn_back;

	private ItemInfo[] listWarrior;
	private string[] listWarriorName;
	private string[] listWeaponName;
	private string[] listSpinnerName;
	private int currentWarrior;
	private int equipedWarrior;
	private bool isFromStart;
	
	private WarriorInfoPanel obj_panelBeywarrior;

	public WarriorMobileDisplay():base("60-Swf/GameUI.swf:view_WarriorSelection", false) {
		AudioController.Play("OpeningMenu");
		InitButtons();
		InitText();

		// GetWarrior also reports the current warrior's index through the out parameter, so the
		// screen opens on it.
		listWarrior = Singletons.inventory.GetWarrior(out currentWarrior);
		listWarriorName = new string[listWarrior.Length];
		for(int o = 0; o < listWarrior.Length; o++) {
			listWarriorName[o] = listWarrior[o].name;
		}

		listWeaponName = Singletons.inventory.GetCurrentWeaponsEquippedByBeywarrior();
		listSpinnerName = Singletons.inventory.GetCurrentSpinnersEquippedByBeywarrior();
		// This stays fixed while browsing so the panel can mark which listed warrior is the
		// equipped one.
		equipedWarrior = currentWarrior;

		subMenu = new SubMenu((MovieClip)childMovieClip["obj_subMenu"]);
		obj_panelBeywarrior = new WarriorInfoPanel((MovieClip)childMovieClip["obj_panelBeywarrior"], isFromStart);
		pictureItem = new PictureItem((MovieClip)childMovieClip["obj_itemPicture"]);

		subMenu.OnNextItemHandler += NextItem;
		subMenu.OnPreviousItemHandler += PreviousItem;

		obj_panelBeywarrior.OnBeywarriorSelectedHandler += BeywarriorSelection;

		ShowWarrior();
		AnalyticManager.PageView (AnalyticManager.sectionGame, AnalyticManager.pageChangeWarrior, listWarriorName[currentWarrior]);
	}

	override public void SetData( params object[] objects) {
		// The first argument must be a bool; an empty array or another type throws.
		InitBack((bool)objects[0]);
	}

	private void InitButtons() {
		btn_back = GetButton("btn_back");
		btn_back.display.addEventListener(MouseEvent.CLICK, onBack);
	}	

	private void InitText() {
		GetTXT("mc_back.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_back");
		GetTXT("mc_title.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_title");
	}

	private void onBack(CEvent e) {
		// Detaching the handlers stops the sub-menu and panel from calling back into this screen
		// after it is left.
		subMenu.OnNextItemHandler -= NextItem;
		subMenu.OnPreviousItemHandler -= PreviousItem;
		obj_panelBeywarrior.OnBeywarriorSelectedHandler -= BeywarriorSelection;

		if(isFromStart) {
			Singletons.menu.ShowStartMenu(false);
		} else {
			Singletons.menu.ShowShrineMenu();
		}
	}

	private void BeywarriorSelection() {
		// The inventory is addressed by the entry's indexInArray, not by its position in
		// listWarrior.
		Singletons.inventory.ChangeCurrentBeywarrior(listWarrior[currentWarrior].indexInArray);
		Close();

		if(isFromStart) {
			Debug.Log("TODO");
		} else {
			Singletons.menu.ShowHudMenu();
			Singletons.player.GiveControl();
		}
	}

	private void PreviousItem() {
		currentWarrior--;
		ShowWarrior();
	}

	private void InitBack(bool _isFromStart) {
		isFromStart = _isFromStart;
		// the panel is built before SetData gives isFromStart
		if(isFromStart) {
			GetMC("obj_panelBeywarrior").getChildByName<MovieClip>("btn_startGame").getChildByName<pumpkin.text.TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_startGame");
		}
	}

	private void ShowWarrior() {
		subMenu.UpdateSubMenu(currentWarrior, listWarrior.Length, PictureItemType.beywarrior, listWarriorName);

		// The same indexInArray picks this warrior's spinner info, whose storm attack type the
		// panel shows.
		ItemInfoSpinner infoSpinner = (ItemInfoSpinner)Singletons.inventory.listSpinnerInfo[listWarrior[currentWarrior].indexInArray];

		obj_panelBeywarrior.ChangeWarrior(listWarrior[currentWarrior].name,
										  listWeaponName[currentWarrior],
										  listSpinnerName[currentWarrior],
										  listWarrior[currentWarrior].isUnlocked,
										  equipedWarrior == currentWarrior,
										  string.Empty,
										  infoSpinner.spinnerScript.stormAttack.stormAttackType
		                                  );

        pictureItem.ShowItem(PictureItemType.beywarrior, listWarrior[currentWarrior].name, false);
	}


	private void NextItem() {
		currentWarrior++;
		ShowWarrior();
	}
}
