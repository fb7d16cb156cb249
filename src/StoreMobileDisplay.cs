/*
 * Weapon shop screen built from a SWF symbol. The constructor loads the buyable weapons, starts at
 * the middle one, and wires the SubMenu next and previous events to step through them. ShowWeapon
 * redraws the title, description, cost, picture and buy button state for the current index.
 * SetData delivers the money to display. BuyItem checks the player's money, deducts the cost, and
 * then either requests a rift key from the web service or marks the weapon unlocked and records
 * the purchase. Any other outcome shows a not-enough-money popup.
 */
using pumpkin.text;
using pumpkin.display;
using pumpkin.events;
using pumpkin.geom;
using pumpkin.utils;
using pumpkin.tweens;
using pumpkin.motionPaths;
using pumpkin.filters;

using UnityEngine;

public class StoreMobileDisplay : BUFContainer
{
	private static readonly string LOCALIZATION_SECTION = "Store";
	
	private ItemInfo[] listWeapon;
	private string[] listWeaponName;
	private int currentWeapon;
	
	private SubMenu subMenu;
	private PictureItem pictureItem;
	private PictureItemType currentPage;
	
	private AnimatedButton btn_weapons;
	private AnimatedButton btn_back;
	private AnimatedButton btn_buy;
	
	public StoreMobileDisplay():base("60-Swf/GameUI.swf:view_Shop")
	{
		AudioController.Play("OpeningMenu");

		InitButtons();
		InitText();

		listWeapon = Singletons.inventory.GetBuyableWeapon();
		listWeaponName = new string[listWeapon.Length];
		for(int i = 0; i < listWeapon.Length; i++)
			listWeaponName[i] = listWeapon[i].name;
		// The division is already an integer division, so the index is the middle rounded down.
		// For example, 5 weapons give index 2 and 4 weapons also give index 2. The list needs at
		// least one entry, because the current item is read right away.
		currentWeapon = Mathf.RoundToInt(listWeapon.Length/2);
		
		currentPage = PictureItemType.weapon;
		subMenu = new SubMenu((MovieClip)childMovieClip["obj_subMenu"]);
		pictureItem = new PictureItem((MovieClip)childMovieClip["mc_picture"]);
		subMenu.OnNextItemHandler += NextItem;
		subMenu.OnPreviousItemHandler += PreviousItem;
		
		ShowWeapon();
		
		// Logs a store page view tagged with the name of the starting weapon.
		AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pageStore, listWeapon[currentWeapon].name);
	}
	
	/// <summary>
	/// Expects objects[0] to be a boxed int holding the money amount.
	/// </summary>
	public override void SetData(params object[] objects)
	{
		InitMoney((int)objects[0]);
	}
	
	
	
	#region INIT
	private void InitButtons()
	{
		GetTXT("btn_buy.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_buy");
		GetTXT("mc_tabWeapons.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_tabWeapons");
		GetTXT("mc_back.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_back");
		GetTXT("mc_shopTitle.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_shopTitle");
		GetTXT("mc_shopSubTitle.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_shopSubTitle");
		
		btn_weapons = GetButton("btn_weapons");
		btn_weapons.display.addEventListener(MouseEvent.CLICK, ClickTabWeapons);
		btn_weapons.setSound("Browsing");
		btn_back = GetButton("btn_back");
		btn_back.display.addEventListener(MouseEvent.CLICK, PreviousMenu);
		btn_back.setSound("Browsing");
		btn_buy = GetButton("btn_buy");
		btn_buy.setSound("Purchasing");
	}
	
	private void InitText()
	{
		// Makes the tab label clips mouse-disabled so they don't take mouse events themselves.
		GetMC("mc_tabWeapons").mouseEnabled = false;
		GetMC("mc_tabSpinners").mouseEnabled = false;
	}
	#endregion

	/// <summary>
	/// Unsubscribes from the SubMenu before switching to the shrine menu, so later SubMenu events
	/// no longer step this display.
	/// </summary>
	private void PreviousMenu(CEvent e)
	{
		subMenu.OnNextItemHandler -= NextItem;
		subMenu.OnPreviousItemHandler -= PreviousItem;
		
		Singletons.menu.ShowShrineMenu();
	}
	
	public void InitMoney(int _money)
	{
		GetTXT("mc_money.txt_label").text = _money.ToString();
	}
	
	private void BuyItem(CEvent e)
	{
		// Removed first so a repeated click can't start a second purchase. Every path except an
		// ordinary unlock adds the listener back. After an ordinary unlock, ShowWeapon sees the
		// unlocked item and leaves the listener off.
		btn_buy.display.removeEventListener(MouseEvent.CLICK, BuyItem);
		
		bool isSucceed = false;
		
		if(currentPage == PictureItemType.weapon)
		{
			// Uses >=, so exact money is enough: with 100 money and a cost of 100 the purchase
			// goes through and leaves 0.
			if(Singletons.inventory.currentMoney >= listWeapon[currentWeapon].cost)
			{							
				AnalyticManager.Interaction(AnalyticManager.linkidItemBought, AnalyticManager.sectionGame, listWeapon[currentWeapon].name);
				
				isSucceed = true;
				
				Singletons.inventory.RemoveMoney(listWeapon[currentWeapon].cost);
				InitMoney((int)Singletons.inventory.currentMoney);
				// Rift keys are never marked unlocked, so the button stays live and they can be
				// bought again. The key itself arrives later through OnPurchaseRiftKey.
				if(((ItemInfoWeapon)listWeapon[currentWeapon]).isRiftKey)
				{
					Singletons.inventoryWebService.PurchaseRiftKey(OnPurchaseRiftKey);
					btn_buy.display.addEventListener(MouseEvent.CLICK, BuyItem);
				}
				else
				{
					listWeapon[currentWeapon].isUnlocked = true;
					Singletons.inventoryWebService.PurchaseComponent(listWeapon[currentWeapon].componentId);
					ShowWeapon();
				}		
			}
		}
		
		// Reached when the page isn't the weapon page or the money is short.
		if(!isSucceed)
		{
			Singletons.menu.ShowCancelPopup(Localization.Localize(LOCALIZATION_SECTION, "notEnoughMoneyPopupTitle"), Localization.Localize(LOCALIZATION_SECTION, "notEnoughMoneyPopupContent"));	
			btn_buy.display.addEventListener(MouseEvent.CLICK, BuyItem);
		}

	}
	
	/// <summary>
	/// Logs the returned key and adds it to the inventory as a secret key.
	/// </summary>
	private void OnPurchaseRiftKey(PurchaseRiftKeyResponse response)
	{
		Debug.Log(response.riftKey);
		Singletons.inventory.AddSecretKey(response.riftKey);
	}
	
	#region items pages
	/// <summary>
	/// Acts only on the weapon page: it steps the index back by one and redraws.
	/// </summary>
	private void PreviousItem()
	{
		if(currentPage == PictureItemType.weapon)
		{
			currentWeapon --;
			ShowWeapon();
		}
	}
	
	private void ClickTabWeapons(CEvent e)
	{
		// Moves the container to its "weapon" frame label before redrawing.
		gotoAndStop("weapon");
		currentPage = PictureItemType.weapon;
		ShowWeapon();
	}
	#endregion
	
	#region Show Weapon
	private void ShowWeapon()
	{
		// Sends the current index, the item count, the page and the names so the SubMenu can
		// update itself.
		subMenu.UpdateSubMenu(currentWeapon, listWeapon.Length, currentPage, listWeaponName);
		
		// The title is localized from the "Weapon" section using the item name as key, while the
		// description is shown as stored.
		GetTXT("mc_productTitle.txt_label").text = Localization.Localize("Weapon", listWeapon[currentWeapon].name);
		GetTXT("mc_productDesc.txt_label").text = listWeapon[currentWeapon].description;
		GetTXT("mc_cost.txt_label").text = listWeapon[currentWeapon].cost.ToString();
		
		pictureItem.ShowItem(currentPage, listWeapon[currentWeapon].name);
		
		// Owned items lock the buy button and detach BuyItem. Unowned items enable the button and
		// attach BuyItem.
		if(listWeapon[currentWeapon].isUnlocked)
		{
			GetButton("btn_buy").setLocked();
			btn_buy.display.removeEventListener(MouseEvent.CLICK, BuyItem);
		}
		else
		{
			GetButton("btn_buy").setNormal();
			btn_buy.display.addEventListener(MouseEvent.CLICK, BuyItem);
		}	
	}
	#endregion
	
	
	/// <summary>
	/// Acts only on the weapon page: it steps the index forward by one and redraws.
	/// </summary>
	private void NextItem()
	{
		if(currentPage == PictureItemType.weapon)
		{
			currentWeapon ++;
			ShowWeapon();
		}
	}
	
}
