/*
 * One spinner slot on the spinner inventory page: it shows the spinner's name, picture and storm
 * attack icon, with an equip button labelled from the weapon inventory's localization section.
 * ChangeVisual fills the slot and refreshes the button. HideVisual dims the slot and hides every
 * part, including the button, for slots past the end of the list. Clicking equip tells the
 * inventory to equip the spinner by its array index, then raises OnEquipingHandler so the owning
 * screen can refresh all slots.
 */
using pumpkin.events;
using pumpkin.text;
using pumpkin.display;
using UnityEngine;

public class InventorySpinnerPanel : BUFAsset
{
	private PictureItem obj_item;
	private AnimatedButton btn_equip;
	private MovieClip mc_name;
	private MovieClip mc_firstName;
	private MovieClip mc_secondName;
	private MovieClip mc_firstValue;
	private MovieClip mc_secondValue;
	private StormIcon obj_stormAttack;

	private ItemInfoSpinner _currentItemInfo;

	public InventorySpinnerPanel(MovieClip _display) : base(_display)
	{
		mc_name = _display.getChildByName<MovieClip>("mc_name");
		mc_firstName = _display.getChildByName<MovieClip>("mc_firstName");
		mc_secondName = _display.getChildByName<MovieClip>("mc_secondName");
		mc_firstValue = _display.getChildByName<MovieClip>("mc_firstValue");
		mc_secondValue = _display.getChildByName<MovieClip>("mc_secondValue");
		btn_equip = new AnimatedButton(_display.getChildByName<MovieClip>("btn_equip"));
		btn_equip.setSound("Equip");
		obj_item = new PictureItem(_display.getChildByName<MovieClip>("obj_item"));
		obj_stormAttack = new StormIcon(_display.getChildByName<MovieClip>("obj_stormAttack"));

		display.stop();
		btn_equip.display.getChildByName<MovieClip>("mc_label").getChildByName<TextField>("txt_label").text = Localization.Localize("Inventory_Weapon", "btn_equip");
	}
	
	public event OnEquiping OnEquipingHandler;
	
	public delegate void OnEquiping();

	public void ChangeVisual(ItemInfoSpinner _itemInfo)
	{
		ShowVisual();
		mc_name.getChildByName<TextField>("txt_label").text = _itemInfo.name;
		obj_item.ShowItem(PictureItemType.spinner, _itemInfo.name, false);
		// The storm icon frame is chosen from the spinner script's storm attack type.
		obj_stormAttack.ChangeStorm(_itemInfo.spinnerScript.stormAttack.stormAttackType);
		_currentItemInfo = _itemInfo;
		RefreshButtonState();
	}
	
	public void HideVisual()
	{
		display.colorTransform = new Color(1f, 1f, 1f, 0.7f);
		obj_item.mc_item.visible = false;
		btn_equip.display.visible = false;
		mc_name.visible = false;
		mc_firstName.visible = false;
		mc_secondName.visible = false;
		mc_firstValue.visible = false;
		mc_secondValue.visible = false;
		obj_stormAttack.display.visible = false;
	}
	
	public void ShowVisual()
	{
		display.colorTransform = new Color(1f, 1f, 1f, 1f);
		obj_item.mc_item.visible = true;
		btn_equip.display.visible = true;
		mc_name.visible = true;
		mc_firstName.visible = true;
		mc_secondName.visible = true;
		mc_firstValue.visible = true;
		mc_secondValue.visible = true;
		obj_stormAttack.display.visible = true;
	}
	
	public void RefreshButtonState()
	{
		// The button is locked when this slot's spinner equals the spinner the inventory reports
		// as current.
		if (_currentItemInfo == Singletons.inventory.GetCurrentSpinner())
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

	private void onEquip(CEvent e)
	{
		// Equipping happens before the event fires, so the screen's refresh sees the new current
		// spinner.
		Singletons.inventory.EquipSpinner(_currentItemInfo.indexInArray);
		OnEquipingHandler();
	}

}
