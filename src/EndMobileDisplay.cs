/*
 * Builds the end screen from the view_EndScreen symbol, plays the menu sound and victory music,
 * wires the new-game and main-menu buttons, and fills every label from the EndScreen localization
 * section. Choosing a new game first sends a shrine update. A registered player then asks the user
 * manager to start a new game plus and waits for its reply; otherwise the game starts locally.
 * Both paths load Level_01. Main menu calls the game manager's quit.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;

public class EndMobileDisplay : BUFContainer
{

    /// <summary>
    /// Every text on this screen is looked up in this section, under keys that match the button and
    /// clip names.
    /// </summary>
    private const string        LOCALIZATION_SECTION                     = "EndScreen";

    private AnimatedButton      btn_newGame;
    private AnimatedButton      btn_mainMenu;

    private TextField  txt_congratulations;
    private TextField  txt_endText;
    private TextField  txt_replay;

    public EndMobileDisplay() : base("60-Swf/GameStart.swf:view_EndScreen", false)
    {
        AudioController.Play("OpeningMenu");
        AudioController.PlayMusic("Victory");
        
        btn_newGame = GetButton("btn_newGame");
        btn_newGame.setSound("Browsing");
        btn_mainMenu = GetButton("btn_mainMenu");
        btn_mainMenu.setSound("Browsing");

        txt_congratulations = GetTXT("mc_congratulations.txt_label");
        txt_endText = GetTXT("mc_endText.txt_label");
        txt_replay = GetTXT("mc_replay.txt_label");

        // Listeners //

        btn_newGame.display.addEventListener(MouseEvent.CLICK, OnNewGameClick);
        btn_mainMenu.display.addEventListener(MouseEvent.CLICK, OnMainMenuClick);

        // Languages

        btn_newGame.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_newGame");
        btn_mainMenu.txt_label.text = Localization.Localize(LOCALIZATION_SECTION, "btn_mainMenu");

        txt_congratulations.text = Localization.Localize(LOCALIZATION_SECTION, "mc_congratulations");
        txt_endText.text = Localization.Localize(LOCALIZATION_SECTION, "mc_endText");
        txt_replay.text = Localization.Localize(LOCALIZATION_SECTION, "mc_replay");
    }

    public void OnNewGameClick(CEvent e)
    {
        // Sent before either branch, so it goes out whether or not the player is registered.
        Singletons.shrineManager.SendShrineUpdate(1);

        // If register
        if (Singletons.gameManager.isRegister)
        {
            Singletons.userManager.StartNewGamePlus(OnNewGamePlusStarted);
        }

        // Else
        else
        {
            Singletons.gameManager.StartNewGamePlus();
            Singletons.levelManager.LoadLevelString("Level_01");
        }
    }

    public void OnNewGamePlusStarted(WebServiceInfo info)
    {
        // The saved checkpoint is emptied before Level_01 loads. Only the registered path does
        // this; the local path in OnNewGameClick loads the level without touching it.
        Singletons.userManager.saveGame.lastCheckPoint = string.Empty;
        Singletons.levelManager.LoadLevelString("Level_01");
    }

    private void OnMainMenuClick(CEvent e)
    {
        Singletons.gameManager.QuitGame();
    }
}
