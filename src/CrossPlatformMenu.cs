/*
 * Opens each game menu and popup when other code asks for it, building the mobile version of each
 * menu interface and calling its Init, sometimes with game state such as max health or current
 * money. Some menus are built once and kept, so later calls run Init again on the same object;
 * others are rebuilt on every call. Opening the pause menu or the main inventory also pauses the
 * game first. As a MonoBehaviour it sets up a UserInputHelper on the overlay stage in Start, with
 * mouse activation turned off, and feeds it input every frame in Update.
 */
using pumpkin.events;
using pumpkin.display;
using pumpkin.ui;
using pumpkin.text;
using UnityEngine;

public class CrossPlatformMenu : MonoBehaviour
{
    /// <summary>
    /// For hud, shrine, upgrade, store, start, promocode and warrior, a value already set here is
    /// reused instead of building a new mobile menu. The other fields are overwritten on every Show
    /// call, so they refer only to the latest menu.
    /// </summary>
    public IHud 								hud;
    public IShrineMenu							shrine;
    public IUpgrade								upgrade;
    public IStore 								store;
    public IPause 								pause;
    public IOptions 							options;
    public IInventory 							inventory;
    public IInventoryArmor 						inventoryArmor;
    public IInventorySpinner 					inventorySpinner;
    public IInventoryWeapon 					inventoryWeapon;
    public IStartMenu							start;
    public IGenericPopup 						genericPopup;
    public IWarrior			 					warrior;
    public ITutorialSpinnerMenu			        tutorialSpinnerMenu;
    public IPromocode			 				promocode;
    public IHowTo				 				howToPlay;
	public ILogin								login;
	public IRegister							register;
	public IEnd									end;

    /// <summary>
    /// Created in InitMenuManager and polled in Update, so it stays null until InitMenuManager has
    /// run.
    /// </summary>
    private UserInputHelper input;

    /// <summary>
    /// Unity runs Start before this behaviour's first Update, so the input helper exists by the
    /// time Update polls it.
    /// </summary>
    void Start()
    {
        InitMenuManager();
    }

    /// <summary>
    /// Public and repeatable: each call replaces the input helper with a new one on the same stage.
    /// </summary>
    public void InitMenuManager()
    {
        input = new UserInputHelper(MovieClipOverlayCameraBehaviour.instance.stage);
        // Don't allow the user to auto-activate MC's with the press of a key or mouse click.
        MovieClipOverlayCameraBehaviour.instance.enableMouse = false;
        MovieClipOverlayCameraBehaviour.instance.enableMouseOver = false;
    }

    /// <summary>
    /// The start menu is built once and kept; Init runs again on every call.
    /// </summary>
    public void ShowStartMenu(bool _alreadyLogin)
    {
        if (start == null)
        {
            start = new StartMenuMobile();
        }

        if (start != null)
        {
            start.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current Start menu platform because the setting is unknown.");
        }
    }

    /// <summary>
    /// The HUD is built with max health and then given the same amount as health. The (int) cast
    /// drops any fractional part. The message and tutorial managers are told afterwards, once the
    /// HUD is set up.
    /// </summary>
    public void ShowHudMenu()
    {
        if (hud == null)
        {
            hud = new HudMobile();
        }

        if (hud != null)
        {
		    hud.Init((int)Singletons.player.maxHealth, false);
            hud.AddHealth((int)Singletons.player.maxHealth);
			Singletons.messageManager.OnHudShow();
			Singletons.tutorialManager.OnHudShow();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current HUD menu platform because the setting is unknown.");
        }
    }

    public void ShowShrineMenu()
    {
        if (shrine == null)
        {
            shrine = new ShrineMenuMobile();
        }

        if (shrine != null)
        {
            shrine.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current shrine menu platform because the setting is unknown.");
        }
    }

    /// <summary>
    /// InitUpgradeMenu runs first, so the upgrade menu exists and has had Init called again before
    /// each page is shown.
    /// </summary>
    public void ShowWeaponUpgrade()
    {
        InitUpgradeMenu();
        upgrade.ShowWeaponUpgrade();
    }

    public void ShowWeaponAscension()
    {
        InitUpgradeMenu();
        upgrade.ShowWeaponAscension();
    }

    public void ShowArmorAscension()
    {
        InitUpgradeMenu();
        upgrade.ShowArmorAscension();
    }
    /// <summary>
    /// Shared by the three upgrade entry points. The menu object is kept, but Init runs on every
    /// call.
    /// </summary>
    private void InitUpgradeMenu()
    {
        if (upgrade == null)
        {
            upgrade = new UpgradeMobile();
        }

        if (upgrade != null)
        {
            upgrade.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current upgrade menu platform because the setting is unknown.");
        }
    }

    /// <summary>
    /// The store receives the money amount read at this moment; this method passes no later
    /// changes.
    /// </summary>
    public void ShowStoreMenu()
    {
        if (store == null)
        {
            store = new StoreMobile();
        }

        if (store != null)
        {
            store.Init(Singletons.inventory.currentMoney);
        }
        else
        {
            Debug.LogWarning("Couldn't set the current pause menu platform because the setting is unknown.");
        }
    }

    public void ShowPromocodeMenu(bool isInGame)
    {
        if (promocode == null)
        {
            promocode = new PromocodeMobile();
        }

        if (promocode != null)
        {
            promocode.Init(isInGame);
        }
        else
        {
            Debug.LogWarning("Couldn't set the current promocode menu platform because the setting is unknown.");
        }
    }

    /// <summary>
    /// The start and shrine entry points share one warrior menu object and differ only in the flag
    /// passed to Init: true here, false from the shrine.
    /// </summary>
    public void ShowWarriorMenuStart()
    {
        if (warrior == null)
        {
            warrior = new WarriorMobile();
        }

        if (warrior != null)
        {
            warrior.Init(true);
        }
        else
        {
            Debug.LogWarning("Couldn't set the current warrior menu platform because the setting is unknown.");
        }
    }

    public void ShowWarriorMenuShrine()
    {
        if (warrior == null)
        {
            warrior = new WarriorMobile();
        }

        if (warrior != null)
        {
            warrior.Init(false);
        }
        else
        {
            Debug.LogWarning("Couldn't set the current warrior menu platform because the setting is unknown.");
        }
    }

    /// <summary>
    /// A new pause menu is built on every call, and the game is paused before that menu's Init
    /// runs.
    /// </summary>
    public void ShowPauseMenu()
    {
        pause = new PauseMobile();
        Singletons.gameManager.Pause();

        if (pause != null)
        {
            pause.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    /// <summary>
    /// Unlike pause and the main inventory, opening options does not pause the game.
    /// </summary>
    public void ShowOptionsMenu()
    {
        options = new OptionsMobile();

        if (options != null)
        {
            options.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    /// <summary>
    /// The main inventory pauses the game like the pause menu. The armor, spinner and weapon
    /// inventories below do not.
    /// </summary>
    public void ShowInventoryMenu()
    {
        inventory = new InventoryMobile();
        Singletons.gameManager.Pause();

        if (inventory != null)
        {
            inventory.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    public void ShowInventoryArmorMenu()
    {
        inventoryArmor = new InventoryArmorMobile();

        if (inventoryArmor != null)
        {
            inventoryArmor.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    public void ShowInventorySpinnerMenu()
    {
        inventorySpinner = new InventorySpinnerMobile();

        if (inventorySpinner != null)
        {
            inventorySpinner.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    public void ShowInventoryWeaponMenu()
    {
        inventoryWeapon = new InventoryWeaponMobile();

        if (inventoryWeapon != null)
        {
            inventoryWeapon.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    public void ShowTutorialSpinner()
    {
        tutorialSpinnerMenu = new TutorialSpinnerMenuMobile();

        if (tutorialSpinnerMenu != null)
        {
            tutorialSpinnerMenu.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    public void ShowHowToPlay()
    {
        howToPlay = new HowToMobile();

        if (howToPlay != null)
        {
            howToPlay.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }
	
    public void ShowLogin()
    {
        login = new LoginMobile();

        if (login != null)
        {
            login.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }
	
    public void ShowRegister()
    {
        register = new RegisterMobile();

        if (register != null)
        {
            register.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }
	
    public void ShowEnd()
    {
        end = new EndMobile();

        if (end != null)
        {
            end.Init();
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    /// <summary>
    /// Callbacks are passed by name as strings, together with an optional instance object.
    /// genericPopup is replaced on every call and the yes/no popup shares it, so it holds only the
    /// most recent popup.
    /// </summary>
    public void ShowCancelPopup(string title, string content, string onCancelCallback = null, object instance = null)
    {
        genericPopup = new GenericPopupMobile();

        if (genericPopup != null)
        {
            genericPopup.ShowCancelPopup(title, content, onCancelCallback, instance);
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    public void ShowYesNoPopup(string title, string content, string onYesCallback = null, string onNoCallback = null, object instance = null)
    {
        genericPopup = new GenericPopupMobile();

        if (genericPopup != null)
        {
            genericPopup.ShowYesNoPopup(title, content, onYesCallback, onNoCallback, instance);
        }
        else
        {
            Debug.LogWarning("Couldn't set the current menu platform because the setting is unknown.");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame on the helper created in InitMenuManager.
        input.handleUserInput();
    }

}
