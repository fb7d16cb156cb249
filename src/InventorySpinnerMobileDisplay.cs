/*
 * Paged spinner inventory: the unlocked spinners are shown four per page across four panel slots,
 * with left and right arrows and page dots to move between pages. The page count comes from the
 * spinner list. Each page change updates the dots, the arrow visibility and the four panels, in
 * that order. Equipping from any panel raises its event, and the screen then refreshes all four
 * panels so that only the equipped spinner's button is locked. Close detaches those event handlers
 * before the base close.
 */
using pumpkin.events;
using pumpkin.display;
using UnityEngine;

public class InventorySpinnerMobileDisplay : BUFContainer
{
	private AnimatedButton btn_close;
	private AnimatedButton btn_back;
	private AnimatedButton btn_left;
	private AnimatedButton btn_right;
	
	private InventoryDots dots;
	private InventorySpinnerPanel obj_item1;
	private InventorySpinnerPanel obj_item2;
	private InventorySpinnerPanel obj_item3;
	private InventorySpinnerPanel obj_item4;
	
	private int currentIndex;
	private ItemInfo[] listSpinner;
	
	/// <summary>
	/// Holds the page count; the constructor replaces the initial 4.
	/// </summary>
	private int maxIndex = 4;

	public InventorySpinnerMobileDisplay() : base("60-Swf/GameUI.swf:prompt_InventorySpinner", false)
	{
		InitButtons();
		InitLabels();

		obj_item1 = new InventorySpinnerPanel((MovieClip)childMovieClip["obj_item1"]);
		obj_item2 = new InventorySpinnerPanel((MovieClip)childMovieClip["obj_item2"]);
		obj_item3 = new InventorySpinnerPanel((MovieClip)childMovieClip["obj_item3"]);
		obj_item4 = new InventorySpinnerPanel((MovieClip)childMovieClip["obj_item4"]);

		InitEvents();
		
		listSpinner = Singletons.inventory.GetUnlockedSpinner();
		// The page count is the spinner count divided by four, rounded up: 9 spinners give 3
		// pages, and 8 give 2.
		maxIndex = Mathf.CeilToInt((float)listSpinner.Length / 4f);

		dots = new InventoryDots((MovieClip)childMovieClip["obj_pageIndication"], maxIndex);
		dots.ShowSelected(0);

		UpdateArrowVisual();
		UpdatePanelVisual();
	}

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
		
		btn_close.display.addEventListener(MouseEvent.CLICK, onClose);
		btn_back.display.addEventListener(MouseEvent.CLICK, onBack);
	}
	
	private void InitLabels()
	{
		GetTXT("mc_money.txt_label").text = Singletons.inventory.currentMoney.ToString();
		GetTXT("mc_money.txt_label").colorTransform = Color.black;
	}

	private void InitEvents()
	{
		obj_item1.OnEquipingHandler += refreshButton;
		obj_item2.OnEquipingHandler += refreshButton;
		obj_item3.OnEquipingHandler += refreshButton;
		obj_item4.OnEquipingHandler += refreshButton;
	}
	
	private void refreshButton()
	{
		obj_item1.RefreshButtonState();
		obj_item2.RefreshButtonState();
		obj_item3.RefreshButtonState();
		obj_item4.RefreshButtonState();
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

	private void onLeft(CEvent e)
	{
		if (currentIndex > 0)
		{
			currentIndex--;
			dots.ShowSelected(currentIndex);
			UpdateArrowVisual();
			UpdatePanelVisual();
		}
	}
	
	private void onRight(CEvent e)
	{
		if (currentIndex < maxIndex - 1)
		{
			currentIndex++;
			dots.ShowSelected(currentIndex);
			UpdateArrowVisual();
			UpdatePanelVisual();
		}
	}

	private void UpdateArrowVisual()
	{
		// With a single page both arrows are hidden. Otherwise the left arrow appears only after
		// the first page and the right arrow only before the last, and each arrow gains or loses
		// its click listener along with its visibility.
		if (maxIndex == 1)
		{
			btn_left.display.visible = false;
			btn_right.display.visible = false;
		}
		else
		{
			if (currentIndex == 0)
			{
				btn_left.display.visible = false;
				btn_left.display.removeEventListener(MouseEvent.CLICK, onLeft);
			}
			else
			{
				btn_left.display.visible = true;
				btn_left.display.addEventListener(MouseEvent.CLICK, onLeft);
			}
		
			if (currentIndex == maxIndex - 1)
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
		// Slot k on page p shows list entry p*4+k, or is hidden when that index is past the end.
		// With 9 spinners, page 2 fills slot 1 with entry 8 and hides slots 2 to 4.
		if (currentIndex * 4 < listSpinner.Length)
		{
			obj_item1.ChangeVisual((ItemInfoSpinner)listSpinner[currentIndex * 4]);
		}
		else
		{
			obj_item1.HideVisual();
		}
		
		if (currentIndex * 4 + 1 < listSpinner.Length)
		{
			obj_item2.ChangeVisual((ItemInfoSpinner)listSpinner[currentIndex * 4 + 1]);
		}
		else
		{
			obj_item2.HideVisual();
		}
		
		if (currentIndex * 4 + 2 < listSpinner.Length)
		{
			obj_item3.ChangeVisual((ItemInfoSpinner)listSpinner[currentIndex * 4 + 2]);
		}
		else
		{
			obj_item3.HideVisual();
		}
		
		if (currentIndex * 4 + 3 < listSpinner.Length)
		{
			obj_item4.ChangeVisual((ItemInfoSpinner)listSpinner[currentIndex * 4 + 3]);
		}
		else
		{
			obj_item4.HideVisual();
		}
	}

	/// <summary>
	/// Unsubscribing the four equip handlers before closing keeps refreshButton from being reached
	/// through the panels once the screen is gone.
	/// </summary>
	private void Close()
	{
		obj_item1.OnEquipingHandler -= refreshButton;
		obj_item2.OnEquipingHandler -= refreshButton;
		obj_item3.OnEquipingHandler -= refreshButton;
		obj_item4.OnEquipingHandler -= refreshButton;
		base.Close();
	}

}
