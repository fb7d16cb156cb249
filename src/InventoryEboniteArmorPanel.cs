/*
 * Panel for the ebonite armor set in the armor screen, built like the normal armor panel but
 * without an ascension icon. Its picture and its analytics label use the current armor's name with
 * "Ebonite" appended, so an armor named X appears as XEbonite. ChangeVisual fills it,
 * RefreshButtonState locks the equip button while ebonite is equipped, and a click raises
 * OnEquipingHandler for the owning screen.
 */
using pumpkin.events;
using pumpkin.text;
using pumpkin.display;
using UnityEngine;

public class InventoryEboniteArmorPanel : BUFAsset
{
	private PictureItem obj_item;
	private MovieClip mc_name;
	private MovieClip mc_eboniteArmor;
	
	private ItemInfoArmor _currentItemInfo;
	private AnimatedButton btn_equip;

	public InventoryEboniteArmorPanel(MovieClip _display) : base(_display)
	{
		mc_name = _display.getChildByName<MovieClip>("mc_name");
		mc_eboniteArmor = _display.getChildByName<MovieClip>("mc_eboniteArmor");
		obj_item = new PictureItem(_display.getChildByName<MovieClip>("obj_item"));

		display.stop();
		btn_equip = new AnimatedButton(display.getChildByName<MovieClip>("btn_equip"));
		btn_equip.txt_label.text = Localization.Localize(InventoryArmorMobileDisplay.LOCALIZATION_SECTION, "btn_equip");
		btn_equip.display.addEventListener(MouseEvent.CLICK, onEquip);
		
		mc_eboniteArmor.getChildByName<TextField>("txt_label").text = Localization.Localize(InventoryArmorMobileDisplay.LOCALIZATION_SECTION, "mc_eboniteArmor");
	}
	
	public event OnEquiping OnEquipingHandler;
	
	public delegate void OnEquiping();
	
	public void ChangeVisual(ItemInfo _itemInfo, ItemInfoArmor _itemInfoArmor, bool _isEquiped)
	{
		ShowVisual();
		mc_name.getChildByName<TextField>("txt_label").text = _itemInfo.name;
		// The "Ebonite" suffix selects the ebonite picture. The main inventory screen builds the
		// same name when the ebonite set is equipped.
		obj_item.ShowItem(PictureItemType.armor, Singletons.inventory.GetCurrentArmor().name + "Ebonite", _isEquiped);
		_currentItemInfo = _itemInfoArmor;
		RefreshButtonState(_isEquiped);
	}
	
	public void HideVisual()
	{
		display.colorTransform = new Color(1f, 1f, 1f, 0.7f);
		obj_item.mc_item.visible = false;
		mc_name.visible = false;
		mc_eboniteArmor.visible = false;
	}
	
	public void ShowVisual()
	{
		display.colorTransform = new Color(1f, 1f, 1f, 1f);
		obj_item.mc_item.visible = true;
		mc_name.visible = true;
		mc_eboniteArmor.visible = true;
	}
	
	/// <summary>
	/// While equipped, the button is locked and its click listener removed. Otherwise it is set
	/// back to normal and the listener is added.
	/// </summary>
	public void RefreshButtonState(bool _isEquiped)
	{
		if (_isEquiped)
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
		AnalyticManager.Interaction(AnalyticManager.linkidItemEquipped, AnalyticManager.sectionGame, _currentItemInfo.name + "Ebonite");
		OnEquipingHandler();
	}
}
