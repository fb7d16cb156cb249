/*
 * Six-page how-to-play prompt loaded from a SWF symbol. The left and right arrows change
 * currentIndex, and that index drives the page dots, which arrows are shown and listened to, the
 * container frame and the localized subtitle. The constructor fills every page's texts once, puts
 * the illustrations on their mobile frames, opens on page 0 and logs a page view. Closing the
 * prompt returns to the pause menu.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;

public class HowToMobileDisplay : BUFContainer
{
    /// <summary>
    /// Localization section used for every key in this prompt.
    /// </summary>
    private const string LOCALIZATION_SECTION = "HowToPlay";

    private AnimatedButton btn_close;
    private AnimatedButton btn_left;
    private AnimatedButton btn_right;

    private InventoryDots obj_indicator;

    private TextField txt_subtitle;

    private int currentIndex;
    /// <summary>
    /// Page count: indexes run from 0 to 5, frames from 1 to 6, and there is one subtitle case per
    /// page.
    /// </summary>
    private int maxIndex = 6;

    public HowToMobileDisplay() : base("60-Swf/GameRegister.swf:prompt_HowToPlay", false)
    {
        AudioController.Play("OpeningMenu");

        InitButtons();
        InitLabels();
        InitImages();

        // The dots are built with maxIndex, so there is exactly one dot per page.
        obj_indicator = new InventoryDots((MovieClip)childMovieClip["obj_pageIndication"], maxIndex);
        obj_indicator.ShowSelected(0);

        // Must run after InitButtons, because it reads the arrow buttons and attaches their
        // listeners.
        UpdateArrowVisual();
        UpdatePanelVisual();

        AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pageHowToPlay, string.Empty);
    }

    private void InitButtons()
    {
        btn_close = GetButton("btn_close");
        btn_close.setSound("Browsing");
        btn_close.setSound("Browsing");

        btn_left = GetButton("btn_left");
        btn_left.setSound("Browsing");
        btn_right = GetButton("btn_right");
        btn_right.setSound("Browsing");

        // Only the close listener is attached here; UpdateArrowVisual attaches the arrow
        // listeners, depending on the page.
        btn_close.display.addEventListener(MouseEvent.CLICK, onClose);
    }

    private void InitLabels()
    {
        // title
        GetTXT("mc_title.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_title");

        // subtitle
        txt_subtitle = GetTXT("mc_subtitle.txt_label");
        // Page 0 subtitle; UpdatePanelVisual sets the same key again from the constructor.
        txt_subtitle.text = Localization.Localize(LOCALIZATION_SECTION, "mc_subtitleAttack");

        //iphone
        GetTXT("mc_textAttack1.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textAttack1Unity");
        GetTXT("mc_textAttack2.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textAttack2Unity");
        GetTXT("mc_textSpinner1.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textSpinner1Unity");
        GetTXT("mc_textSpinner2.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textSpinner2Unity");
        GetTXT("mc_textStormAttack1.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textStormAttack1Unity");
        GetTXT("mc_textInventory1.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textInventory1Unity");

        //computer
        GetTXT("mc_textStormAttack2.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textStormAttack2");
        GetTXT("mc_textShrine1.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textShrine1");
        GetTXT("mc_textShrine2.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textShrine2");
        GetTXT("mc_textInventory2.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_textInventory2");

        //loot
        GetTXT("mc_lifePotion.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_lifePotion");
        GetTXT("mc_lifePotionDesc.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_lifePotionDesc");
        GetTXT("mc_lifeUpgrade.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_lifeUpgrade");
        GetTXT("mc_stormToken.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_stormToken");
        GetTXT("mc_stormTokenDesc.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_stormTokenDesc");
        GetTXT("mc_treasure.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_treasure");
    }

    private void InitImages()
    {
        // Moves each illustration to its frame labelled "mobile".
        GetMC("mc_attack").gotoAndStop("mobile");
        GetMC("mc_spinner").gotoAndStop("mobile");
        GetMC("mc_spinnerAttack").gotoAndStop("mobile");
        GetMC("mc_stormAttack").gotoAndStop("mobile");
        GetMC("mc_inventory").gotoAndStop("mobile");
    }

    private void onClose(CEvent e)
    {
        // The pause menu is shown before this prompt closes itself.
        Singletons.menu.ShowPauseMenu();
        Close();
    }

    private void onLeft(CEvent e)
    {
        // Keeps the index from going below 0, even though the left arrow is already hidden on the
        // first page.
        if (currentIndex > 0)
        {
            currentIndex--;
            obj_indicator.ShowSelected(currentIndex);
            UpdateArrowVisual();
            UpdatePanelVisual();
        }
    }

    private void onRight(CEvent e)
    {
        // For example, from index 4 this moves to 5, the last page, and UpdateArrowVisual then
        // hides the right arrow.
        if (currentIndex < maxIndex - 1)
        {
            currentIndex++;
            obj_indicator.ShowSelected(currentIndex);
            UpdateArrowVisual();
            UpdatePanelVisual();
        }
    }

    private void UpdateArrowVisual()
    {
        // With a single page, both arrows are hidden.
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
                // An arrow on an edge page is hidden and its click listener removed; the listener
                // is attached only while the arrow is shown.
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
        // Timeline frames are 1-based, so index 0 shows frame 1.
        gotoAndStop(currentIndex + 1);

        // An index with no matching case leaves the subtitle unchanged.
        switch (currentIndex)
        {
            case 0:
                txt_subtitle.text = Localization.Localize(LOCALIZATION_SECTION, "mc_subtitleAttack");
                break;
            case 1:
                txt_subtitle.text = Localization.Localize(LOCALIZATION_SECTION, "mc_subtitleSpinner");
                break;
            case 2:
                txt_subtitle.text = Localization.Localize(LOCALIZATION_SECTION, "mc_subtitleStormAttack");
                break;
            case 3:
                txt_subtitle.text = Localization.Localize(LOCALIZATION_SECTION, "mc_subtitleShrineOfPeace");
                break;
            case 4:
                txt_subtitle.text = Localization.Localize(LOCALIZATION_SECTION, "mc_subtitleInventory");
                break;
            case 5:
                txt_subtitle.text = Localization.Localize(LOCALIZATION_SECTION, "mc_subtitleLoot");
                break;
        }
    }
}
