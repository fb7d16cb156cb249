/*
 * Paged weapon inventory prompt that lists the unlocked weapons four at a time in fixed panels.
 * The constructor sets up buttons and labels, wraps the four panel clips, subscribes to their
 * equip events, then reads the unlocked weapons and derives the page count. Arrow clicks move
 * currentIndex, which drives the dot indicator, arrow visibility and which weapons the panels
 * show. Equipping in any panel refreshes every panel's button, and both exits unsubscribe those
 * handlers before the base close.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

public class InventoryWeaponMobileDisplay : BUFContainer
{
	#region Constant
	public const string LOCALIZATION_SECTION = "Inventory_Weapon";
	#endregion
	
	#region Attributes
	private AnimatedButton btn_close;
	private AnimatedButton btn_back;
	private AnimatedButton btn_left;
	private AnimatedButton btn_right;
	private InventoryDots dots;
	private InventoryWeaponPanel obj_item1;
	private InventoryWeaponPanel obj_item2;
	private InventoryWeaponPanel obj_item3;
	private InventoryWeaponPanel obj_item4;
	/// <summary>
	/// Zero-based page being shown; the arrow checks keep it between 0 and maxIndex - 1.
	/// </summary>
	private int currentIndex;
	private ItemInfo[] listWeapon;
	/// <summary>
	/// Page count; the constructor replaces the initial 4 with the unlocked weapon count divided by
	/// four, rounded up.
	/// </summary>
	private int maxIndex = 4;
	#endregion

	#region Constructor
	public InventoryWeaponMobileDisplay() : base("60-Swf/GameUI.swf:prompt_InventoryWeapon", false)
	{
		AudioController.Play("OpeningMenu");
		InitButtons();
		InitLabels();
		
		obj_item1 = new InventoryWeaponPanel(childMovieClip["obj_item1"] as MovieClip);
		obj_item2 = new InventoryWeaponPanel(childMovieClip["obj_item2"] as MovieClip);
		obj_item3 = new InventoryWeaponPanel(childMovieClip["obj_item3"] as MovieClip);
		obj_item4 = new InventoryWeaponPanel(childMovieClip["obj_item4"] as MovieClip);
		
		// Must come after the panels are created, since it subscribes to their events.
		InitEvents();
		
		listWeapon = Singletons.inventory.GetUnlockedWeapon();
		// For example, 9 weapons give ceil(2.25) = 3 pages, and 8 give exactly 2.
		maxIndex = Mathf.CeilToInt(listWeapon.Length / 4.0f);
		dots = new InventoryDots(childMovieClip["obj_pageIndication"] as MovieClip, maxIndex);
		dots.ShowSelected(0);
		UpdateArrowVisual();
		UpdatePanelVisual();
	}
	#endregion
	
	#region Init
	private void InitButtons()
	{
		btn_close = GetButton("btn_close");
		btn_close.setSound("Browsing");
		
		btn_back = GetButton("btn_back");
		btn_back.setSound("Browsing");
		
		btn_left = GetButton("btn_left");
		btn_left.setSound("Browsing");
		
		btn_right = GetButton("btn_right");
		btn_right.setSound("Browsing");
		
		//events
		btn_close.display.addEventListener(MouseEvent.CLICK, onClose);
		btn_back.display.addEventListener(MouseEvent.CLICK, onBack);
	}
	
	private void InitLabels()
	{
		GetTXT("mc_weapon.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_weapon");
		// Shows the player's current money, drawn in black.
		GetTXT("mc_money.txt_label").text = Singletons.inventory.currentMoney.ToString();
		GetTXT("mc_money.txt_label").colorTransform = Color.black;
    	GetTXT("mc_back.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_back");
	}
	
	private void InitEvents()
	{
		obj_item1.OnEquipingHandler += refreshButton;
		obj_item2.OnEquipingHandler += refreshButton;
		obj_item3.OnEquipingHandler += refreshButton;
		obj_item4.OnEquipingHandler += refreshButton;
	}
	#endregion
	
	#region Buttons Events
	/// <summary>
	/// Equipping from one panel changes which weapon is current, so all four panels recheck: the
	/// newly equipped one locks and the previously equipped one unlocks.
	/// </summary>
	private void refreshButton()
	{
		obj_item1.RefreshButtonState();
		obj_item2.RefreshButtonState();
		obj_item3.RefreshButtonState();
		obj_item4.RefreshButtonState();
	}
	
	private void onClose(CEvent e)
	{
		// Closing resumes the game, while going back reopens the inventory menu instead.
		Singletons.gameManager.Resume();
		
		Close();
	}

	private void onBack(CEvent e)
	{
		Singletons.menu.ShowInventoryMenu();
		
		Close();
	}
	
	private void onLeft(CEvent e)
	{
		if(currentIndex > 0)
		{
			currentIndex--;
			dots.ShowSelected(currentIndex);
			UpdateArrowVisual();
			UpdatePanelVisual();
		}
	}
	
	private void onRight(CEvent e)
	{
		if(currentIndex < maxIndex - 1)
		{
			currentIndex++;
			dots.ShowSelected(currentIndex);
			UpdateArrowVisual();
			UpdatePanelVisual();
		}
	}
	#endregion
	
	#region Visual
	private void UpdateArrowVisual()
	{
		// With a single page both arrows stay hidden; otherwise each arrow is shown and listens
		// for clicks only when a page exists in its direction.
		if(maxIndex == 1)
		{
			btn_left.display.visible = false;
			btn_right.display.visible = false;
		}
		else
		{
			if(currentIndex == 0)
			{
				btn_left.display.visible = false;
				btn_left.display.removeEventListener(MouseEvent.CLICK, onLeft);
			}
			else
			{
				btn_left.display.visible = true;
				btn_left.display.addEventListener(MouseEvent.CLICK, onLeft);
			}
			
			if(currentIndex == maxIndex - 1)
			{
				btn_right.display.visible = false;
				btn_right.display.removeEventListener(MouseEvent.CLICK, onRight);
			}
			else
			{
				btn_right.display.visible = true;
				btn_right.display.addEventListener(MouseEvent.CLICK, onRight);
			}
		}	
	}
	
	private void UpdatePanelVisual()
	{
		// Page p shows weapons 4p to 4p + 3; for example, with 6 weapons page 1 fills the first
		// two panels with entries 4 and 5 and dims the other two.
		if(currentIndex * 4 < listWeapon.Length)
			obj_item1.ChangeVisual((ItemInfoWeapon)listWeapon[currentIndex * 4]);
		else
			obj_item1.HideVisual();
			
		if(currentIndex * 4 + 1 < listWeapon.Length)
			obj_item2.ChangeVisual((ItemInfoWeapon)listWeapon[currentIndex * 4 + 1]);
		else
			obj_item2.HideVisual();
			
		if(currentIndex * 4 + 2 < listWeapon.Length)
			obj_item3.ChangeVisual((ItemInfoWeapon)listWeapon[currentIndex * 4 + 2]);
		else
			obj_item3.HideVisual();
			
		if(currentIndex * 4 + 3 < listWeapon.Length)
			obj_item4.ChangeVisual((ItemInfoWeapon)listWeapon[currentIndex * 4 + 3]);
		else
			obj_item4.HideVisual();
	}
	#endregion
	
	#region Clean
	private void Close()
	{
		// Detaches the equip handlers so the panels no longer call back into this prompt once it
		// has closed.
		obj_item1.OnEquipingHandler -= refreshButton;
		obj_item2.OnEquipingHandler -= refreshButton;
		obj_item3.OnEquipingHandler -= refreshButton;
		obj_item4.OnEquipingHandler -= refreshButton;
		
		base.Close();
	}
	#endregion
}
