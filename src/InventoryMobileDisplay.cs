/*
 * Main inventory screen showing the current weapon and armor pictures, the player's money, and
 * buttons that lead to the weapon and armor screens. Opening it stops the inventory tutorial
 * feedback, plays the menu sound and records a page view. Each navigation button opens its target
 * menu before closing this screen, and the close button resumes the game.
 */
using pumpkin.events;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;

public class InventoryMobileDisplay : BUFContainer
{
	private const string LOCALIZATION_SECTION = "Inventory";
	
	private AnimatedButton btn_weapons;
	private AnimatedButton btn_armors;
	private AnimatedButton btn_close;

	private PictureItem itemWeapon;
	private PictureItem itemArmor;
	private string armorName;

	public InventoryMobileDisplay() : base("60-Swf/GameUI.swf:prompt_Inventory", false)
	{
		Singletons.tutorialManager.StopFeedback(TutorialManager.FeedbackType.INVENTORY);

		AudioController.Play("OpeningMenu");

		InitButtons();
		InitLabels();

		itemWeapon = new PictureItem(GetMC("obj_itemWeapon"));
		itemWeapon.ShowItem(PictureItemType.weapon, Singletons.inventory.GetCurrentWeapon().name, false);

		itemArmor = new PictureItem(GetMC("obj_itemArmor"));
		// The armor picture name gets an "Ebonite" suffix only when a save game exists and its
		// equipped warrior config has the ebonite flag set. With no save game, the normal armor
		// picture is shown.
		armorName = Singletons.inventory.GetCurrentArmor().name;

		// adding 'Ebonite' if eboniteArmor equipped
		if (Singletons.userManager.saveGame != null)
		{
			int configIndex = Singletons.inventory.FindBeywarriorConfigIndex(Singletons.userManager.saveGame.equippedBeyWarriorConfigId);
			if (Singletons.userManager.saveGame.beyWarriorConfigs[configIndex].eboniteArmorEquipped)
			{
				armorName += "Ebonite";
			}
		}
		itemArmor.ShowItem(PictureItemType.armor, armorName, false);

		AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pageInventory, string.Empty);
	}

	private void InitButtons()
	{
		btn_weapons = GetButton("btn_weapons");
		btn_weapons.setSound("Browsing");
		btn_armors = GetButton("btn_armors");
		btn_armors.setSound("Browsing");
		btn_close = GetButton("btn_close");
		btn_close.setSound("Browsing");
		
		btn_weapons.display.addEventListener(MouseEvent.CLICK, onWeapon);
		btn_weapons.txt_label.colorTransform = Color.black;
		btn_armors.display.addEventListener(MouseEvent.CLICK, onArmor);
		btn_armors.txt_label.colorTransform = Color.black;
		btn_close.display.addEventListener(MouseEvent.CLICK, onClose);
	}
	
	private void InitLabels()
	{
		GetTXT("btn_weapons.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_weapons");
		GetTXT("btn_armors.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_armors");
		
		GetTXT("mc_inventory.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_inventory");
		// Money is written as plain integer text and tinted black like the title.
		GetTXT("mc_money.txt_label").text = Singletons.inventory.currentMoney.ToString();
		GetTXT("mc_money.txt_label").colorTransform = Color.black;
		GetTXT("mc_inventory.txt_label").colorTransform = Color.black;
	}

	/// <summary>
	/// Each navigation handler asks the menu to show the next screen first and then closes this
	/// one.
	/// </summary>
	private void onWeapon(CEvent e)
	{
		Singletons.menu.ShowInventoryWeaponMenu();
		Close();
	}
	
	private void onArmor(CEvent e)
	{
		Singletons.menu.ShowInventoryArmorMenu();
		Close();
	}
	
	private void onClose(CEvent e)
	{
		Singletons.gameManager.Resume();
		Close();
	}
}
