/*
 * Builds the shrine screen from a SWF symbol, plays the menu sound, wires four animated buttons to
 * menu changes and fills in localized labels. Movement input is switched off while the screen is
 * open. Only the continue button returns control to the player and turns movement back on. A
 * tutorial clip drawn over the upgrade button stays hidden unless the ascension mechanic is
 * unlocked and its tutorial has not played yet.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

public class ShrineMobileDisplay : BUFContainer
{
    private const string LOCALIZATION_SECTION = "Shrine";

    private AnimatedButton btn_continue;
    private AnimatedButton btn_store;
    private AnimatedButton btn_upgrade;
    private MovieClip btn_upgradeTutorial;
    private AnimatedButton btn_warrior;

    public ShrineMobileDisplay() : base("60-Swf/GameUI.swf:view_Shrine")
    {
        AudioController.Play("OpeningMenu");

        btn_continue = GetButton("btn_continue");
        btn_continue.setSound("Browsing");
        btn_store = GetButton("btn_store");
        btn_store.setSound("Browsing");
        btn_upgrade = GetButton("btn_upgrade");
        btn_upgrade.setSound("Browsing");
        btn_warrior = GetButton("btn_warrior");
        btn_warrior.setSound("Browsing");

        btn_upgradeTutorial = this.getChildByName<MovieClip>("btn_upgradeTutorial");
        // The tutorial clip is only for display: neither it nor its children take mouse input.
        btn_upgradeTutorial.mouseChildrenEnabled = false;
        btn_upgradeTutorial.mouseEnabled = false;

        // InitButtons hides the tutorial clip, so InitTutorial has to run after it for the clip to
        // become visible.
        InitButtons();
        InitLabels();

        if (!Singletons.tutorialManager.tutorialAscencionPlayed &&
            Singletons.inventory.ascensionMecanicUnlocked)
        {
            InitTutorial();
        }

        AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pageSaved, UnityEngine.Application.loadedLevelName);

        // Movement stays off until onContinue turns it back on; the store, upgrade and warrior
        // handlers leave it off.
        Singletons.input.moveInput.ActivateControle(false);
    }

    private void InitButtons()
    {
        btn_continue.display.addEventListener(MouseEvent.CLICK, onContinue);
        btn_store.display.addEventListener(MouseEvent.CLICK, onStore);
        btn_upgrade.display.addEventListener(MouseEvent.CLICK, onUpgrade);
        btn_warrior.display.addEventListener(MouseEvent.CLICK, onBeywarrior);
        btn_upgradeTutorial.visible = false;
    }

    private void InitLabels()
    {
        GetTXT("mc_gold.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_gold");
        GetTXT("mc_saved.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_saved");
        GetTXT("btn_continue.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_continue");
        GetTXT("btn_store.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_store");
        GetTXT("btn_upgrade.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_upgrade");
        GetTXT("btn_warrior.mc_label.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_warrior");

        // The tutorial clip has its own copy of the upgrade label, reached through its nested
        // mc_button and mc_label clips, so it needs the same localized text.
        this.getChildByName<MovieClip>("btn_upgradeTutorial").getChildByName<MovieClip>("mc_button").getChildByName<MovieClip>("mc_label").getChildByName<TextField>("txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "btn_upgrade");

        GetTXT("btn_continue.mc_label.txt_label").colorTransform = new UnityEngine.Color(0, 0, 0);
    }

    private void InitTutorial()
    {
        btn_upgradeTutorial.visible = true;
        btn_upgradeTutorial.play();
    }

    /// <summary>
    /// Goes back to the HUD and restores player control and movement input, undoing what the
    /// constructor switched off.
    /// </summary>
    private void onContinue(CEvent e)
    {
        Singletons.menu.ShowHudMenu();
        Singletons.player.GiveControl();
        Singletons.input.moveInput.ActivateControle(true);
    }

    private void onStore(CEvent e)
    {
        Singletons.menu.ShowStoreMenu();
    }

    private void onUpgrade(CEvent e)
    {
        Singletons.menu.ShowWeaponUpgrade();
    }

    private void onBeywarrior(CEvent e)
    {
        Singletons.menu.ShowWarriorMenuShrine();
    }
}
