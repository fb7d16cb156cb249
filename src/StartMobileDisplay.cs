/*
 * Drives the start screen, a SWF view whose timeline frames (start game, continue, new game plus,
 * confirmation) decide which buttons appear. It opens on the start-game frame, where new game asks
 * to try the game offline. Login or register subscribes to static login handlers, and once a login
 * arrives the screen moves to the continue or the new-game-plus frame, depending on whether the
 * save is finished. Actions that wipe or start a game pass through the confirmation frame, where
 * confirmationStatus picks which yes/no handlers to attach. LoadLevel then chooses the scene from
 * the login state, the cheat flag and the saved checkpoint.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

public class StartMobileDisplay : BUFContainer
{
    private const string LOCALIZATION_SECTION = "StartScreen";
    /// <summary>
    /// The next four constants are timeline frame labels; gotoAndStop on one of them switches the
    /// visible button layout.
    /// </summary>
    private const string START_GAME_LABEL = "startGame";
    private const string CONTINUE_GAME_LABEL = "continue";
    private const string CONTINUE_NEW_GAME_PLUS_LABEL = "continueNewGamePlus";
    private const string CONFIRMATION_LABEL = "confirmation";
    /// <summary>
    /// Possible values of confirmationStatus; ShowConfirmationLabel switches on them to decide
    /// which yes/no handlers to attach.
    /// </summary>
    private const string STATUS_NEW_GAME = "newGame";
    private const string STATUS_NEW_GAME_PLUS = "newGamePlus";
    private const string STATUS_TRY_GAME = "tryGame";

    private AnimatedButton btn_newGame;
    private AnimatedButton btn_newGamePlus;
    private AnimatedButton btn_continue;
    private AnimatedButton btn_options;
    private AnimatedButton btn_redeemCode;
    private AnimatedButton btn_login;
    private AnimatedButton btn_register;
    private AnimatedButton btn_yes;
    private AnimatedButton btn_no;
    private AnimatedButton btn_privacyPolicy;

    private TextField txt_confirmation;
    private MovieClip mc_warriorName;
    private MovieClip mc_gameDescription;
    /// <summary>
    /// Set by a click handler just before ShowConfirmationLabel. Any value other than the three
    /// status constants leaves the yes and no buttons with no handlers.
    /// </summary>
    private string confirmationStatus;
    /// <summary>
    /// Set to true when registration opens, then reset to isLogin when the register view closes.
    /// While it is true, ShowContinueGame hides the continue button and OnNewGameClick loads the
    /// level without asking for confirmation.
    /// </summary>
    private bool isFromRegister = false;
    /// <summary>
    /// Set to true by ReceiveLogin or by a successful website login. LoadLevel and
    /// OnRedeemCodeClick branch on it.
    /// </summary>
    private bool isLogin = false;

    public StartMobileDisplay() : base("60-Swf/GameStart.swf:view_StartScreen")
    {
        AudioController.Play("OpeningMenu");
        AudioController.PlayMusic("Intro");

        // Each button is looked up by its child name and given the same browsing sound.
        btn_newGame = GetButton("btn_newGame");
        btn_newGame.setSound("Browsing");
        btn_newGamePlus = GetButton("btn_newGamePlus");
        btn_newGamePlus.setSound("Browsing");
        btn_continue = GetButton("btn_continue");
        btn_continue.setSound("Browsing");
        btn_options = GetButton("btn_options");
        btn_options.setSound("Browsing");
        btn_redeemCode = GetButton("btn_redeemCode");
        btn_redeemCode.setSound("Browsing");
        btn_login = GetButton("btn_login");
        btn_login.setSound("Browsing");
        btn_register = GetButton("btn_register");
        btn_register.setSound("Browsing");
        btn_yes = GetButton("btn_yes");
        btn_yes.setSound("Browsing");
        btn_no = GetButton("btn_no");
        btn_no.setSound("Browsing");
        btn_privacyPolicy = GetButton("btn_privacyPolicy");
        btn_privacyPolicy.setSound("Browsing");

        // Looked up once here because the confirmation text and the two clips are used later by
        // handlers and by ShowContinueGame.
        txt_confirmation = GetTXT("mc_confirmation.txt_label");
        mc_warriorName = GetMC("mc_warriorName");
        mc_gameDescription = GetMC("mc_gameDescription");

        // Only buttons with a fixed action are wired here. The new game, continue, yes and no
        // listeners depend on the current frame and are swapped by the Show methods.
        btn_login.display.addEventListener(MouseEvent.CLICK, OnLoginClick);
        btn_newGamePlus.display.addEventListener(MouseEvent.CLICK, OnNewGamePlusClick);
        btn_options.display.addEventListener(MouseEvent.CLICK, OnOptionClick);
        btn_redeemCode.display.addEventListener(MouseEvent.CLICK, OnRedeemCodeClick);
        btn_register.display.addEventListener(MouseEvent.CLICK, OnRegisterClick);
        btn_privacyPolicy.display.visible = false;

        // Whatever the previous line set, the privacy button ends up visible and opens the privacy
        // popup when clicked.
        btn_privacyPolicy.display.visible = true;
        btn_privacyPolicy.display.addEventListener(MouseEvent.CLICK, OnPrivacyClick);

        // Starts on the start-game frame with the new-game button wired to the try-game
        // confirmation.
        ShowStartGame(false);

        AnalyticManager.PageView(AnalyticManager.sectionHome, AnalyticManager.pageHomeMenu, string.Empty);
        InitLabel();
    }

    public void InitLabel()
    {
        // Fills every button label from the StartScreen section. ReceiveLoginWebSite calls this
        // again after a website login reply.
        btn_newGame.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_newGame");
        btn_newGamePlus.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_newGamePlus");
        btn_continue.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_continue");
        btn_options.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_options");
        btn_redeemCode.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_redeemCode");
        btn_login.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_login");
        btn_register.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_register");
        btn_no.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_no");
        btn_yes.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_yes");

        GetTXT("mc_guestOffline.txt_label").text = Localization.Localize(LOCALIZATION_SECTION, "mc_guestOffline");
    }

    public override void Dispose()
    {
        // Clears the register flag before the base class disposes the view.
        isFromRegister = false;
        base.Dispose();
    }

    /// <summary>
    /// Removes OnNewGameClick before adding OnTryGameClick so the new-game button never has both
    /// handlers when coming back from the continue frames.
    /// </summary>
    private void ShowStartGame(bool _overrideWeb)
    {
        this.gotoAndStop(START_GAME_LABEL);

        btn_newGame.display.removeEventListener(MouseEvent.CLICK, OnNewGameClick);
        btn_newGame.display.addEventListener(MouseEvent.CLICK, OnTryGameClick);
    }

    /// <summary>
    /// Hides the warrior name and description clips. The continue button is shown and wired only
    /// when the player did not come from registration.
    /// </summary>
    private void ShowContinueGame()
    {
        this.gotoAndStop(CONTINUE_GAME_LABEL);
        mc_warriorName.visible = false;
        mc_gameDescription.visible = false;

        if(isFromRegister)
        {
            btn_continue.display.visible = false;
            btn_continue.display.removeEventListener(MouseEvent.CLICK, OnContinueClick);
        }
        else
        {
            btn_continue.display.visible = true;
            btn_continue.display.addEventListener(MouseEvent.CLICK, OnContinueClick);
        }

        // On this frame new game means starting over, so the try-game handler is replaced by the
        // delete-confirmation handler.
        btn_newGame.display.removeEventListener(MouseEvent.CLICK, OnTryGameClick);
        btn_newGame.display.addEventListener(MouseEvent.CLICK, OnNewGameClick);
    }

    private void ShowContinueNewGamePlus()
    {
        // Same handler swap as ShowContinueGame, but the continue button is left untouched on this
        // frame.
        this.gotoAndStop(CONTINUE_NEW_GAME_PLUS_LABEL);
        btn_newGame.display.removeEventListener(MouseEvent.CLICK, OnTryGameClick);
        btn_newGame.display.addEventListener(MouseEvent.CLICK, OnNewGameClick);
    }

    private void ShowConfirmationLabel()
    {
        // Every call adds a new yes/no pair, so each confirmation path that leaves this frame has
        // to remove the pair it was given.
        this.gotoAndStop(CONFIRMATION_LABEL);

        switch (confirmationStatus)
        {
            case STATUS_NEW_GAME:
                btn_yes.display.addEventListener(MouseEvent.CLICK, OnYesNewGame);
                btn_no.display.addEventListener(MouseEvent.CLICK, OnNoNewGame);
                break;

            case STATUS_NEW_GAME_PLUS:
                btn_yes.display.addEventListener(MouseEvent.CLICK, OnYesNewGamePlus);
                btn_no.display.addEventListener(MouseEvent.CLICK, OnNoNewGamePlus);
                break;

            case STATUS_TRY_GAME:
                btn_yes.display.addEventListener(MouseEvent.CLICK, OnYesTryGame);
                btn_no.display.addEventListener(MouseEvent.CLICK, OnNoTryGame);
                break;

            // An unknown status shows the frame with no actions on yes or no.
            default:
                break;
        }
    }

    /// <summary>
    /// Subscribes before showing the login view so that a login raised from that view reaches
    /// ReceiveLogin, and so that its closing can be detected.
    /// </summary>
    private void OnLoginClick(CEvent e)
    {
        LoginMobileDisplay.OnLoginHandler += ReceiveLogin;
        OnClosingHandler += OnCloseLogin;
        Singletons.menu.ShowLogin();
    }

    /// <summary>
    /// The closing event fires for any BUFContainer, so handlers are removed only when the view
    /// that closes is the current login instance.
    /// </summary>
    private void OnCloseLogin(BUFContainer view)
    {
        ILogin login = Singletons.menu.login;

        if (login != null && ReferenceEquals(view, (login as LoginMobile).loginIntancied))
        {
            LoginMobileDisplay.OnLoginHandler -= ReceiveLogin;
            OnClosingHandler -= OnCloseLogin;
        }
    }

    /// <summary>
    /// The register view can also raise a login. isFromRegister is set after ShowRegister and stays
    /// true until the matching close resets it.
    /// </summary>
    private void OnRegisterClick(CEvent e)
    {
        RegisterMobileDisplay.OnLoginHandler += ReceiveLogin;
        BUFContainer.OnClosingHandler += OnCloseRegister;
        Singletons.menu.ShowRegister();
        isFromRegister = true;
    }

    private void OnCloseRegister(BUFContainer view)
    {
        IRegister register = Singletons.menu.register;

        if (register != null && ReferenceEquals(view, (register as RegisterMobile).registerIntancied))
        {
            RegisterMobileDisplay.OnLoginHandler -= ReceiveLogin;
            OnClosingHandler -= OnCloseRegister;
            // Keeps the register flag only if a login happened. For example, closing without
            // logging in leaves isLogin false, which clears the flag and brings back the normal
            // continue and confirmation behaviour.
            isFromRegister = isLogin;
        }
    }

    /// <summary>
    /// Uses the offline confirmation text; the yes handler then starts the game without touching
    /// the save.
    /// </summary>
    private void OnTryGameClick(CEvent e)
    {
        txt_confirmation.text = Localization.Localize(LOCALIZATION_SECTION, "confirmationOffline");
        confirmationStatus = STATUS_TRY_GAME;
        ShowConfirmationLabel();
    }

    /// <summary>
    /// A player who has just registered has no save to lose, so the level loads straight away;
    /// otherwise a delete warning asks for confirmation.
    /// </summary>
    private void OnNewGameClick(CEvent e)
    {
        if (isFromRegister)
        {
            LoadLevel();
        }
        else
        {
            txt_confirmation.text = Localization.Localize(LOCALIZATION_SECTION, "confirmationDelete");
            confirmationStatus = STATUS_NEW_GAME;
            ShowConfirmationLabel();
        }
    }

    private void OnNewGamePlusClick(CEvent e)
    {
        txt_confirmation.text = Localization.Localize(LOCALIZATION_SECTION, "confirmationDelete");
        confirmationStatus = STATUS_NEW_GAME_PLUS;
        ShowConfirmationLabel();
    }

    /// <summary>
    /// Subscribes to the website login reply before loading, so a later reply still updates this
    /// screen.
    /// </summary>
    private void OnContinueClick(CEvent e)
    {
        UserManager.OnWebSiteLoginHandler += ReceiveLoginWebSite;
        LoadLevel();
    }

    private void OnPrivacyClick(CEvent e)
    {
        // The popup is given the names of the two public methods below as strings, along with this
        // instance, so those method names must stay as they are.
        Singletons.menu.ShowYesNoPopup(Localization.Localize(LOCALIZATION_SECTION, "btn_privacyPolicy"), Localization.Localize(LOCALIZATION_SECTION, "message_privacyPolicy"), "OnYesPrivatePolicy", "OnNoPrivatePolicy", this);
    }

    [UnityEngine.NotRenamed]
    public void OnYesPrivatePolicy()
    {
        // Opens the privacy page in the system browser through Application.OpenURL.
        Application.OpenURL("http://www.privacy-portal.example/app_privacy.cfm");
    }

    /// <summary>
    /// Declining needs no action; the method only has to exist under the name passed to the popup.
    /// </summary>
    [UnityEngine.NotRenamed]
    public void OnNoPrivatePolicy()
    {
    }

    /// <summary>
    /// Used only on the try-game path: it ignores login and checkpoint, and loads
    /// GameRoot.SceneToLoad by name when cheats are on, otherwise Level_01 with a page view.
    /// </summary>
    private void StartGame()
    {
        if (Singletons.gameManager.cheatActivated)
        {
            Singletons.levelManager.LoadLevelString(GameRoot.SceneToLoad);
        }
        else
        {
            Singletons.levelManager.LoadLevel(LevelManager.Scene.Level_01);
            AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pagePlay, "Level_01");
        }
    }

    private void OnOptionClick(CEvent e)
    {
        Singletons.menu.ShowOptionsMenu();
    }

    /// <summary>
    /// Promo codes are offered only after a login; otherwise a cancel popup shows the offline
    /// message with no callbacks.
    /// </summary>
    private void OnRedeemCodeClick(CEvent e)
    {
        if (isLogin)
        {
            Singletons.menu.ShowPromocodeMenu(false);
        }
        else
        {
            Singletons.menu.ShowCancelPopup(string.Empty, Localization.Localize(LOCALIZATION_SECTION, "promocodeOffline"), null, null);
        }

    }

    /// <summary>
    /// Removes both confirmation listeners before the asynchronous start, so further clicks on yes
    /// or no do nothing; OnNewGameStarted runs when the user manager reports back.
    /// </summary>
    private void OnYesNewGame(CEvent e)
    {
        btn_yes.display.removeEventListener(MouseEvent.CLICK, OnYesNewGame);
        btn_no.display.removeEventListener(MouseEvent.CLICK, OnNoNewGame);
        Singletons.userManager.StartNewGame(OnNewGameStarted);
    }

    /// <summary>
    /// The reply info is not read here; the handler only listens for the website login and loads
    /// the level.
    /// </summary>
    private void OnNewGameStarted(WebServiceInfo _info)
    {
        UserManager.OnWebSiteLoginHandler += ReceiveLoginWebSite;
        LoadLevel();
    }

    /// <summary>
    /// Removes this confirmation's pair, then returns to the continue frame, which rewires the
    /// new-game button.
    /// </summary>
    private void OnNoNewGame(CEvent e)
    {
        btn_yes.display.removeEventListener(MouseEvent.CLICK, OnYesNewGame);
        btn_no.display.removeEventListener(MouseEvent.CLICK, OnNoNewGame);
        ShowContinueGame();
    }

    private void OnYesNewGamePlus(CEvent e)
    {
        btn_yes.display.removeEventListener(MouseEvent.CLICK, OnYesNewGamePlus);
        btn_no.display.removeEventListener(MouseEvent.CLICK, OnNoNewGamePlus);
        Singletons.userManager.StartNewGamePlus(OnNewGamePlusStarted);
    }

    /// <summary>
    /// Clearing the checkpoint makes LoadLevel take the Level_01 branch when the player is logged
    /// in and cheats are off.
    /// </summary>
    private void OnNewGamePlusStarted(WebServiceInfo _info)
    {
        Singletons.userManager.saveGame.lastCheckPoint = string.Empty;
        UserManager.OnWebSiteLoginHandler += ReceiveLoginWebSite;
        LoadLevel();
    }

    /// <summary>
    /// Removes this confirmation's pair and returns to the new-game-plus frame.
    /// </summary>
    private void OnNoNewGamePlus(CEvent e)
    {
        btn_yes.display.removeEventListener(MouseEvent.CLICK, OnYesNewGamePlus);
        btn_no.display.removeEventListener(MouseEvent.CLICK, OnNoNewGamePlus);
        ShowContinueNewGamePlus();
    }

    private void OnYesTryGame(CEvent e)
    {
        StartGame();
    }

    /// <summary>
    /// Removes the try-game pair and returns to the start frame, where new game again leads to the
    /// try-game confirmation.
    /// </summary>
    private void OnNoTryGame(CEvent e)
    {
        btn_yes.display.removeEventListener(MouseEvent.CLICK, OnYesTryGame);
        btn_no.display.removeEventListener(MouseEvent.CLICK, OnNoTryGame);
        ShowStartGame(true);
    }

    /// <summary>
    /// Unsubscribes from all three login sources first, so one login is handled only once,
    /// whichever view raised it. The finished flag of the save then picks the next frame.
    /// </summary>
    private void ReceiveLogin()
    {
        UserManager.OnWebSiteLoginHandler -= ReceiveLoginWebSite;
        RegisterMobileDisplay.OnLoginHandler -= ReceiveLogin;
        LoginMobileDisplay.OnLoginHandler -= ReceiveLogin;

        isLogin = true;

        if (Singletons.userManager.saveGame.finishedGame)
        {
            ShowContinueNewGamePlus();
        }
        else
        {
            ShowContinueGame();
        }
    }

    /// <summary>
    /// Refreshes labels and hides the website waiter whatever the result, then unsubscribes before
    /// branching.
    /// </summary>
    private void ReceiveLoginWebSite(bool _isLogin)
    {
        InitLabel();
        Singletons.waitingManager.HideWaiter("WaitWebSite", "LEVEL_LOADING");
        UserManager.OnWebSiteLoginHandler -= ReceiveLoginWebSite;

        if (_isLogin)
        {
            isLogin = true;

            if (Singletons.userManager.saveGame.finishedGame)
            {
                ShowContinueNewGamePlus();
            }
            else
            {
                ShowContinueGame();
            }
        }
        else
        {
            // A failed website login re-subscribes so a later reply is still received, and puts
            // the start-game frame and try-game wiring back, the same as ShowStartGame.
            UserManager.OnWebSiteLoginHandler += ReceiveLoginWebSite;
            this.gotoAndStop(START_GAME_LABEL);

            btn_newGame.display.removeEventListener(MouseEvent.CLICK, OnNewGameClick);
            btn_newGame.display.addEventListener(MouseEvent.CLICK, OnTryGameClick);
        }
    }

    /// <summary>
    /// Chooses the scene. Logged in: the cheat scene, or Level_01 when there is no checkpoint, or
    /// the level number stored in the checkpoint. Not logged in: always Level_01 by name.
    /// </summary>
    private void LoadLevel()
    {
        if (isLogin)
        {
            if (Singletons.gameManager.cheatActivated)
            {
                Singletons.levelManager.LoadLevelString(GameRoot.SceneToLoad);
            }
            else
            {
                if (Singletons.userManager.saveGame.lastCheckPoint == string.Empty)
                {
                    Singletons.levelManager.LoadLevel(LevelManager.Scene.Level_01);
                    AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pagePlay, "Level_01");
                }
                else
                {
                    // The checkpoint's level number is the text before the first dash. For
                    // example, "3-2" gives "3", so level 3 loads and the page view reads
                    // "Level_03". A prefix that is not a number makes Convert.ToInt32 throw.
                    string level = Singletons.userManager.saveGame.lastCheckPoint.Split('-')[0];
                    Singletons.levelManager.LoadeLevelWithNumber(System.Convert.ToInt32(level));
                    AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pagePlay, "Level_0" + level);
                }
            }
        }
        else
        {
            // Without a login, the checkpoint and the cheat flag are both ignored.
            Singletons.levelManager.LoadLevelString("Level_01");
            AnalyticManager.PageView(AnalyticManager.sectionGame, AnalyticManager.pagePlay, "Level_01");
        }
    }
}
