/*
 * Builds the mobile in-game HUD from a SWF symbol. It wires the on-screen buttons and the spinner
 * toggle to BridgeInputMobile input slots, wraps child clips in StormTokens, HealthBar and
 * MessageBoxContainer, and fills them from Singletons.inventory. The tutorial feedback animations
 * are stopped at startup, played by ShowFeedback and rewound by HideFeedback. Dispose unregisters
 * the same five controls that InitButtons registered and tells the message and tutorial managers
 * that the HUD is hiding.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;

public class HudMobileDisplay : BUFContainer
{
    public StormTokens stormTokens;
    public HealthBar healthBar;
    public TextField txt_gold;
    public MessageBoxContainer obj_messageBoxContainer;
    public MovieClip mc_feedbackAttack;
    public MovieClip mc_feedbackChargedAttack;
    public MovieClip mc_feedbackSpinner;
    public MovieClip mc_feedbackStormAttack;
    public MovieClip mc_feedbackInventory;
    public MovieClip mc_feedbackMove;

    public HudMobileDisplay() : base("60-Swf/GameHUD.swf:view_Hud", false)
    {
        InitButtons();

        // The StormTokens constructor sets capacity to Inventory.stormTokenMax; the upgrade checks
        // below raise it.
        stormTokens = new StormTokens((MovieClip)childMovieClip["obj_stormTokens"]);
        healthBar = new HealthBar((MovieClip)childMovieClip["obj_health"]);
        txt_gold = GetMC("obj_gold").getChildByName<TextField>("txt_label");
        // Gold is read from the inventory once here; later updates go through the public txt_gold
        // field.
        txt_gold.text = Singletons.inventory.currentMoney.ToString();

        obj_messageBoxContainer = new MessageBoxContainer(GetMC("obj_messageBoxContainer"));

        mc_feedbackAttack = GetMC("mc_feedbackAttack");
        mc_feedbackChargedAttack = GetMC("mc_feedbackChargedAttack");
        mc_feedbackSpinner = GetMC("mc_feedbackSpinner");
        mc_feedbackStormAttack = GetMC("mc_feedbackStormAttack");
        mc_feedbackInventory = GetMC("mc_feedbackInventory");
        mc_feedbackMove = GetMC("mc_feedbackMove");

        // Stopped so that no feedback hint plays until ShowFeedback asks for it.
        mc_feedbackAttack.stop();
        mc_feedbackChargedAttack.stop();
        mc_feedbackSpinner.stop();
        mc_feedbackStormAttack.stop();
        mc_feedbackInventory.stop();
        mc_feedbackMove.stop();

        // While the spinner is locked, the storm tokens, the spinner toggle and the storm attack
        // button are all hidden together.
        if (Singletons.inventory.spinnerMecanicUnlocked == false)
        {
            HideSpinnerInfo();
        }

        // For example, stormUpgradeCurrent 2 passes both checks and adds two slots; a value of 3
        // or more still adds only two.
        if (Singletons.inventory.stormUpgradeCurrent >= 1)
        {
            stormTokens.AddTokenUpgrade();
        }

        if (Singletons.inventory.stormUpgradeCurrent >= 2)
        {
            stormTokens.AddTokenUpgrade();
        }


        // Runs after the upgrades, so capacity is already raised. AddToken clamps at capacity, so
        // a larger count cannot light more slots than exist.
        for (int i = 0; i < Singletons.inventory.stormTokenCurrent; i++)
        {
            stormTokens.AddToken();
        }
    }

    /// <summary>
    /// Must unregister the same controls and slots that InitButtons registered.
    /// </summary>
    public override void Dispose()
    {
        GetButton("btn_attack").unregisterToBridge(BridgeInputMobile.BUTTON.ATTACK);
        GetButton("btn_stormAttack").unregisterToBridge(BridgeInputMobile.BUTTON.STORM_ATTACK);
        GetButton("btn_pause").unregisterToBridge(BridgeInputMobile.BUTTON.PAUSE);
        GetButton("btn_inventory").unregisterToBridge(BridgeInputMobile.BUTTON.INVENTORY);
        GetToggle("tgl_spinner").unregisterToBridge(BridgeInputMobile.BUTTON.TRANSFORM);

        Singletons.messageManager.OnHudHide();
        Singletons.tutorialManager.OnHudHide();
    }

    /// <summary>
    /// Maps each control to one BridgeInputMobile.BUTTON slot.
    /// </summary>
    private void InitButtons()
    {
        GetButton("btn_attack").registerToBridge(BridgeInputMobile.BUTTON.ATTACK);
        GetButton("btn_stormAttack").registerToBridge(BridgeInputMobile.BUTTON.STORM_ATTACK);
        GetButton("btn_pause").registerToBridge(BridgeInputMobile.BUTTON.PAUSE);
        GetButton("btn_inventory").registerToBridge(BridgeInputMobile.BUTTON.INVENTORY);
        GetToggle("tgl_spinner").registerToBridge(BridgeInputMobile.BUTTON.TRANSFORM);
    }

    #region HiddingElement

    public void HideSpinnerInfo()
    {
        stormTokens.display.visible = false;

        GetToggle("tgl_spinner").display.visible = false;
        GetButton("btn_stormAttack").display.visible = false;
    }

    public void ShowSpinnerInfo()
    {
        stormTokens.display.visible = true;

        GetToggle("tgl_spinner").display.visible = true;
        GetButton("btn_stormAttack").display.visible = true;
    }

    #endregion

    /// <summary>
    /// _stopGame is passed in as the container's _hideOnClick parameter.
    /// </summary>
    public void ShowMessage(string _xmlNode, string _message, string _picture, bool _stopGame, float _timeDisplay , bool _autoDipose)
    {
        obj_messageBoxContainer.ShowMessage(_xmlNode, _message, _picture, _stopGame, _timeDisplay , _autoDipose);
    }

    public void HideMessage()
    {
        obj_messageBoxContainer.HideMessage();
    }

    /// <summary>
    /// Feedback types without a case leave every animation unchanged.
    /// </summary>
    public void ShowFeedback(TutorialManager.FeedbackType _feedback)
    {
        switch (_feedback)
        {
            case TutorialManager.FeedbackType.ATTACK:
                mc_feedbackAttack.play();
                break;
            case TutorialManager.FeedbackType.CHARGED_ATTACK:
                mc_feedbackChargedAttack.play();
                break;
            case TutorialManager.FeedbackType.TRANSFORMATION:
                mc_feedbackSpinner.play();
                break;
            case TutorialManager.FeedbackType.STORM_ATTACK:
                mc_feedbackStormAttack.play();
                break;
            case TutorialManager.FeedbackType.INVENTORY:
                mc_feedbackInventory.play();
                break;
            case TutorialManager.FeedbackType.MOVE:
                mc_feedbackMove.play();
                break;
        }
    }

    public void HideFeedback(TutorialManager.FeedbackType _feedback)
    {
        switch (_feedback)
        {
            case TutorialManager.FeedbackType.ATTACK:
                // Returns the hint to frame 1 and stops it there, the same state it had after the
                // constructor.
                mc_feedbackAttack.gotoAndStop(1);
                break;
            case TutorialManager.FeedbackType.CHARGED_ATTACK:
                mc_feedbackChargedAttack.gotoAndStop(1);
                break;
            case TutorialManager.FeedbackType.TRANSFORMATION:
                mc_feedbackSpinner.gotoAndStop(1);
                break;
            case TutorialManager.FeedbackType.STORM_ATTACK:
                mc_feedbackStormAttack.gotoAndStop(1);
                break;
            case TutorialManager.FeedbackType.INVENTORY:
                mc_feedbackInventory.gotoAndStop(1);
                break;
            case TutorialManager.FeedbackType.MOVE:
                mc_feedbackMove.gotoAndStop(1);
                break;
        }
    }
}
