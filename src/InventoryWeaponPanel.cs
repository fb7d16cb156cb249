/*
 * One weapon card in the inventory prompt that fills its clips from a weapon's info, or dims and
 * hides them when its slot is empty. ChangeVisual stores the weapon so that RefreshButtonState can
 * lock the equip button when that weapon is already equipped. Clicking equip records an analytics
 * event, equips the weapon and raises OnEquipingHandler so the owner can refresh every card.
 */
using System;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class InventoryWeaponPanel : BUFAsset
{
	#region Events
	public delegate void OnEquiping();
	/// <summary>
	/// Raised after this card equips its weapon; the weapon prompt subscribes to it and
	/// unsubscribes on close.
	/// </summary>
	public event OnEquiping OnEquipingHandler;
	#endregion
	
	#region Attributes
	private PictureItem obj_item;
	private AnimatedButton btn_equip;

	private MovieClip mc_name;
	private MovieClip mc_power;
	private MovieClip mc_powerBase;
	private MovieClip mc_powerBonus;

	private WeaponUpgradeTokens obj_upgradeToken;
	private AscencionIcon obj_ascencion;
	
	/// <summary>
	/// Weapon last passed to ChangeVisual; it is compared with the equipped weapon and read by
	/// onEquip.
	/// </summary>
	private ItemInfoWeapon _currentItemInfo;
	#endregion
	
	#region Constructor
	public InventoryWeaponPanel(MovieClip _display) : base(_display)
	{
		this.mc_name = _display.getChildByName<MovieClip>("mc_name");
		this.mc_power = _display.getChildByName<MovieClip>("mc_power");
		this.mc_powerBase = _display.getChildByName<MovieClip>("mc_powerBase");
		this.mc_powerBonus = _display.getChildByName<MovieClip>("mc_powerBonus");
		
		btn_equip = new AnimatedButton(_display.getChildByName<MovieClip>("btn_equip"));
		btn_equip.setSound("Equip");
		
		this.obj_item = new PictureItem(_display.getChildByName<MovieClip>("obj_item"));
		this.obj_upgradeToken = new WeaponUpgradeTokens(_display.getChildByName<MovieClip>("obj_upgradeToken"));
		this.obj_ascencion = new AscencionIcon(_display.getChildByName<MovieClip>("obj_ascencion"));
		
		// Holds the card's own timeline on its current frame.
		display.stop();
		
		mc_power.getChildByName<TextField>("txt_label").text = Localization.Localize("WeaponUpgrade", "mc_powerLabel");
		btn_equip.display.getChildByName<MovieClip>("mc_label").getChildByName<TextField>("txt_label").text = Localization.Localize("Inventory_Weapon", "btn_equip");
	}
	#endregion
	
	#region Public
	public void ChangeVisual(ItemInfoWeapon _itemInfo)
	{
		// Undoes any earlier HideVisual, because paging can move the same card between empty and
		// filled slots.
		ShowVisual();
		
		int normalPower = _itemInfo.weaponScript.CalculatePower(_itemInfo.weaponScript.level);
		int ascensionPower = _itemInfo.weaponScript.CalculatePower(_itemInfo.weaponScript.Ascension);
		
		mc_name.getChildByName<TextField>("txt_label").text = Localization.Localize("Weapon", _itemInfo.name);
		obj_item.ShowItem(PictureItemType.weapon, _itemInfo.name, false);
		obj_upgradeToken.SetLevel(_itemInfo.weaponScript.level);
		
		mc_powerBase.getChildByName<TextField>("txt_label").text = _itemInfo.weaponScript.CalculatePower(_itemInfo.weaponScript.level).ToString();
		
		TextField txtBonus = mc_powerBonus.getChildByName<TextField>("txt_label");
		// The bonus is the ascension power minus the level power and is shown only when positive;
		// for example, 150 and 120 give +30, while equal powers leave the field blank.
		txtBonus.text = ascensionPower - normalPower > 0 ? "+" +(ascensionPower - normalPower).ToString() : String.Empty;
		
		obj_ascencion.ChangeAscencion(_itemInfo.weaponScript.Ascension.ascensionType);
		
		// Stored before the refresh, which compares it with the equipped weapon.
		_currentItemInfo = _itemInfo;
		RefreshButtonState();
	}
	
	public void HideVisual()
	{
		// Empty slots stay drawn at 70% alpha with all their content hidden.
		display.colorTransform = new Color(1, 1, 1, 0.7f);
		
		obj_item.mc_item.visible = false;
		btn_equip.display.visible = false;
		mc_name.visible = false;
		mc_powerBase.visible = false;
		mc_powerBonus.visible = false;
		
		obj_upgradeToken.display.visible = false;
		obj_ascencion.display.visible = false;
		mc_power.visible = false;
	}
	
	public void ShowVisual()
	{
		display.colorTransform = new Color(1, 1, 1, 1);
		
		obj_item.mc_item.visible = true;
		btn_equip.display.visible = true;
		mc_name.visible = true;
		mc_powerBase.visible = true;
		mc_powerBonus.visible = true;
		
		obj_upgradeToken.display.visible = true;
		obj_ascencion.display.visible = true;
		mc_power.visible = true;
	}
	
	public void RefreshButtonState()
	{
		// Reference comparison: the card holding the equipped weapon gets a locked button with no
		// click listener, and any other card gets a normal clickable one.
		if(_currentItemInfo == Singletons.inventory.GetCurrentWeapon())
		{
			btn_equip.setLocked();
			btn_equip.display.removeEventListener(MouseEvent.CLICK, onEquip);
		}
		else
		{
			btn_equip.setNormal();
			btn_equip.display.addEventListener(MouseEvent.CLICK, onEquip);
		}
	}
	#endregion
	
	#region Buttons
	private void onEquip(CEvent e)
	{
		AnalyticManager.Interaction(AnalyticManager.linkidItemEquipped, AnalyticManager.sectionGame, _currentItemInfo.name);
		// Equips by the weapon's position in the inventory array; the event then lets the owner
		// refresh all cards.
		Singletons.inventory.EquipWeapon(_currentItemInfo.indexInArray, true);
		OnEquipingHandler();
	}
	#endregion
}
