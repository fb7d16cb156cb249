/*
 * Armor screen that lets the player switch the current armor between its normal and ebonite sets.
 * The constructor reads the ebonite flags from the current armor, picks the timeline frame, wraps
 * the two panel clips and subscribes to their equip events. Each equip handler then updates the
 * save game, the armor item, the player and the web service, and swaps which panel's button is
 * locked. Close resumes the game, and back returns to the main inventory menu.
 */
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;

public class InventoryArmorMobileDisplay : BUFContainer
{
	public const string LOCALIZATION_SECTION = "Inventory_Armor";
	
	private AnimatedButton btn_close;
	private AnimatedButton btn_back;

	private InventoryArmorPanel		obj_normalArmor;
	private InventoryEboniteArmorPanel	obj_eboniteArmor;
	
	private int currentIndex;
	private bool eboniteArmorUnlocked;
	private bool eboniteArmorEquiped;
	private ItemInfo[] listArmor;

	public InventoryArmorMobileDisplay() : base("60-Swf/GameUI.swf:prompt_InventoryArmor", false)
	{
		InitButtons();
		InitLabels();

		// Both flags come from the current armor's item info. If ebonite is not unlocked, the
		// timeline stays on its current frame instead of going to the "two" frame.
		eboniteArmorUnlocked = (Singletons.inventory.GetCurrentArmor() as ItemInfoArmor).isEboniteUnlocked;
		eboniteArmorEquiped = (Singletons.inventory.GetCurrentArmor() as ItemInfoArmor).isEboniteEquiped;
		if (eboniteArmorUnlocked)
		{
			gotoAndStop("two");
		}
		else
		{
			stop();
		}

		obj_normalArmor = new InventoryArmorPanel((MovieClip)childMovieClip["obj_baseArmor"]);
		obj_normalArmor.OnEquipingHandler += EquipNormalArmor;
		obj_eboniteArmor = new InventoryEboniteArmorPanel((MovieClip)childMovieClip["obj_eboniteArmor"]);
		obj_eboniteArmor.OnEquipingHandler += EquipEboniteArmor;

		listArmor = Singletons.inventory.GetUnlockedArmor();

		UpdatePanelVisual();
	}

	private void InitButtons()
	{
		btn_close = GetButton("btn_close");
		btn_close.setSound("Browsing");
		btn_back = GetButton("btn_back");
		btn_back.setSound("Browsing");
		
		btn_close.display.addEventListener(MouseEvent.CLICK, onClose);
		btn_back.display.addEventListener(MouseEvent.CLICK, onBack);
	}
	
	private void InitLabels()
	{
		GetTXT("mc_armors.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_armors");
		GetTXT("mc_money.txt_label").text = Singletons.inventory.currentMoney.ToString();
		GetTXT("mc_money.txt_label").colorTransform = Color.black;
		GetTXT("mc_back.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_back");
	}

	private void UpdatePanelVisual()
	{
		// The current bey warrior is passed as the name source, so both panels show the warrior's
		// name. Exactly one panel is marked equipped, and eboniteArmorEquiped decides which.
		obj_normalArmor.ChangeVisual(Singletons.inventory.GetCurrentBeyWarrior(), Singletons.inventory.GetCurrentArmor() as ItemInfoArmor, !eboniteArmorEquiped);
		obj_eboniteArmor.ChangeVisual(Singletons.inventory.GetCurrentBeyWarrior(), Singletons.inventory.GetCurrentArmor() as ItemInfoArmor, eboniteArmorEquiped);
	}

	private void EquipNormalArmor()
	{
		// The equipped warrior config in the save game is updated only when a save game exists.
		// The item flag, the player's armor set and the web service call run either way.
		if (Singletons.userManager.saveGame != null)
		{
			int configIndex = Singletons.inventory.FindBeywarriorConfigIndex(Singletons.userManager.saveGame.equippedBeyWarriorConfigId);
			Singletons.userManager.saveGame.beyWarriorConfigs[configIndex].eboniteArmorEquipped = false;
		}
		
		(Singletons.inventory.GetCurrentArmor() as ItemInfoArmor).isEboniteEquiped = false;
		Singletons.player.ChangeArmorSet(false);
		// Locking this panel's button and unlocking the other leaves only the set that is not
		// equipped selectable.
		obj_normalArmor.RefreshButtonState(true);
		obj_eboniteArmor.RefreshButtonState(false);

		Singletons.inventoryWebService.EquipArmorWebservice(false, Singletons.inventory.GetCurrentBeyWarrior().componentId);
	}

	private void EquipEboniteArmor()
	{
		if (Singletons.userManager.saveGame != null)
		{
			int configIndex = Singletons.inventory.FindBeywarriorConfigIndex(Singletons.userManager.saveGame.equippedBeyWarriorConfigId);
			Singletons.userManager.saveGame.beyWarriorConfigs[configIndex].eboniteArmorEquipped = true;
		}
		
		(Singletons.inventory.GetCurrentArmor() as ItemInfoArmor).isEboniteEquiped = true;
		Singletons.player.ChangeArmorSet(true);
		obj_normalArmor.RefreshButtonState(false);
		obj_eboniteArmor.RefreshButtonState(true);

		Singletons.inventoryWebService.EquipArmorWebservice(true, Singletons.inventory.GetCurrentBeyWarrior().componentId);
	}
	
	private void onClose(CEvent e)
	{
		Singletons.gameManager.Resume();
		Close();
	}

	private void onBack(CEvent e)
	{
		Singletons.menu.ShowInventoryMenu();
		Close();
	}
}
