/*
 * Shows one Beywarrior's details, with start, redeem-code and where-to-buy buttons. The
 * constructor wires the buttons and labels. ChangeWarrior then fills in each warrior's name,
 * weapon, spinner and storm attack, or jumps to the promo-code frame for locked warriors. The
 * start button raises OnBeywarriorSelectedHandler for the owner to handle, and selectedLocked
 * tracks whether that button is currently locked for the current warrior.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

public class WarriorInfoPanel : BUFAsset{
    public delegate void OnBeywarriorSelect();
    public event OnBeywarriorSelect OnBeywarriorSelectedHandler;

    private TextField txt_beywarriorName;
    private PictureItem obj_weapon;
    private AscencionIcon obj_ascencion;
    private StormIcon obj_stormAttack;
    private TextField txt_weapon;
    private PictureItem obj_spinner;
    private TextField txt_spinner;
    private AnimatedButton btn_startGame;
    private TextField txt_description;
    private AnimatedButton btn_redeemCode;
    private AnimatedButton btn_whereBuy;
    /// <summary>
    /// True while the start button is locked because the warrior shown is the current one. It keeps
    /// the click listener from being removed or added twice.
    /// </summary>
    private bool selectedLocked;

    /// <summary>
    /// _isFromStart only chooses the start button's caption.
    /// </summary>
    public WarriorInfoPanel(MovieClip _display, bool _isFromStart) : base(_display)
    {
        btn_startGame = new AnimatedButton(_display.getChildByName<MovieClip>("btn_startGame"));
        btn_redeemCode = new AnimatedButton(_display.getChildByName<MovieClip>("btn_redeemCode"));
        btn_whereBuy = new AnimatedButton(_display.getChildByName<MovieClip>("btn_whereBuy"));

        // Each label clip is looked up before its text field is read, so a missing clip leaves
        // that field null instead of throwing here.
        if(display.getChildByName<MovieClip>("mc_beywarrior") != null)
        {
            txt_beywarriorName = display.getChildByName<MovieClip>("mc_beywarrior").getChildByName<TextField>("txt_label");
        }
        if(display.getChildByName<MovieClip>("mc_weapon") != null)
        {
            txt_weapon = display.getChildByName<MovieClip>("mc_weapon").getChildByName<TextField>("txt_label");
        }
        if(display.getChildByName<MovieClip>("mc_spinner") != null)
        {
            txt_spinner = display.getChildByName<MovieClip>("mc_spinner").getChildByName<TextField>("txt_label");
        }
        if(display.getChildByName<MovieClip>("mc_description") != null)
        {
            txt_description = display.getChildByName<MovieClip>("mc_description").getChildByName<TextField>("txt_label");
        }

        obj_weapon = new PictureItem(_display.getChildByName<MovieClip>("obj_weapon"));
        obj_spinner = new PictureItem(_display.getChildByName<MovieClip>("obj_spinner"));
        obj_ascencion = new AscencionIcon(_display.getChildByName<MovieClip>("obj_ascencion"));
        obj_stormAttack = new StormIcon(_display.getChildByName<MovieClip>("obj_stormAttack"));

        InitButtons(_isFromStart);
        InitLabels();
        // Stops the panel's timeline. ChangeWarrior later moves it to the unlocked or promocode
        // frame.
        display.stop();
    }

    private void InitButtons(bool _isFromStart)
    {
        // The start and redeem buttons get black text in all three states, while the where-to-buy
        // button keeps its own colors.
        btn_startGame.SetTextColor(Color.black, Color.black, Color.black);
        btn_startGame.txt_label.colorTransform = Color.black;
        // From the start screen the button reads as start game, otherwise as select.
        if (_isFromStart)
        {
            btn_startGame.txt_label.text = Localization.Localize("WarriorSelection","btn_startGame");
        }
        else
        {
            btn_startGame.txt_label.text = Localization.Localize("WarriorSelection", "btn_select");
        }
        btn_startGame.display.addEventListener(MouseEvent.CLICK, onStartGame);

        btn_redeemCode.display.addEventListener(MouseEvent.CLICK, onRedeemCode);
        btn_redeemCode.SetTextColor(Color.black, Color.black, Color.black);
        btn_redeemCode.txt_label.colorTransform = Color.black;
        btn_redeemCode.txt_label.text = Localization.Localize("WarriorSelection", "btn_redeemCode");

        btn_whereBuy.txt_label.text = Localization.Localize("WarriorSelection", "btn_whereBuy");
        btn_whereBuy.display.addEventListener(MouseEvent.CLICK, onWhereToBuy);
    }


    /// <summary>
    /// Opens the where-to-buy address held by the redeem code manager through Unity's
    /// Application.OpenURL.
    /// </summary>
    private void onWhereToBuy(CEvent e)
    {
        Application.OpenURL(Singletons.redeemCodeManager.whereToBuyUrl);    
    }

    private void onStartGame(CEvent e)
    {
        OnBeywarriorSelectedHandler();
    }

    private void onRedeemCode(CEvent e)
    {
        // Promo codes need a registered user. Otherwise a popup shows the offline message from the
        // StartScreen section.
        if (Singletons.gameManager.isRegister)
        {
            EPrompt.PROMOCODE.Show();
        }
        else
        {
            Singletons.menu.ShowCancelPopup(string.Empty, Localization.Localize("StartScreen", "promocodeOffline"));
        }
    }

    private void InitLabels()
    {
        txt_weapon.text = Localization.Localize("WarriorSelection", "mc_weapon");
        txt_spinner.text = Localization.Localize("WarriorSelection", "mc_spinner");
        txt_description.text = Localization.Localize("WarriorSelection", "mc_redeemDescription");
    }

    /// <summary>
    /// Updates the panel for one warrior, localizing the name from the Beywarrior section in both
    /// the unlocked and locked states.
    /// </summary>
    public void ChangeWarrior(string _warriorName, string _weaponName, string _spinnerName, bool _isUnlocked, bool _isCurrent, string _weaponAscension, StormAttack.StormAttackType _stormAttack)
    {
        txt_beywarriorName.text = Localization.Localize("Beywarrior", _warriorName);

        if (_isUnlocked)
        {
            obj_weapon.ShowItem(PictureItemType.weapon, _weaponName);
            // The spinner picture name is the warrior name plus Spinner, so a warrior named X
            // looks up XSpinner.
            obj_spinner.ShowItem(PictureItemType.spinner, _warriorName + "Spinner");
            obj_stormAttack.ChangeStorm(_stormAttack);
            obj_ascencion.ChangeAscencion(Ascension.ASCENSION_TYPE.NONE);

            display.gotoAndStop("unlocked");

            // Only a change of state touches the button. For example, showing the current warrior
            // locks it, moving to another unlocked warrior restores it, and going back locks it
            // again. Showing the same state twice does nothing.
            if (_isCurrent && !selectedLocked)
            {
                btn_startGame.setLocked();
                btn_startGame.display.removeEventListener(MouseEvent.CLICK, onStartGame);
                selectedLocked = true;
                btn_startGame.txt_label.text = Localization.Localize("WarriorSelection", "btn_selected");
            }
            else if (!_isCurrent && selectedLocked)
            {
                btn_startGame.setNormal();
                btn_startGame.display.addEventListener(MouseEvent.CLICK, onStartGame);
                selectedLocked = false;
                btn_startGame.txt_label.text = Localization.Localize("WarriorSelection", "btn_select");
            }
        }
        else
        {
            // Locked warriors only get the promocode frame, and the start button keeps whatever
            // state it had.
            display.gotoAndStop("promocode");
        }
    }
}
