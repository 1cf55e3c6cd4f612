/*
 * Switches between three menu panels according to the static currentMenu, which keeps its value
 * across scene loads. The static Load methods set the panel and the target scene, then go through
 * the LoadingScreen scene. When this manager starts, it begins the music loop and shows the stored
 * panel. The instance methods change panels within the scene and set the GameManager flags canPlay
 * and fromSubMenu.
 */
using UnityEngine;

public class MenuManager : GameManager
{
    public enum Menus
    {
        MainMenu,
        SubMenu,
        ParentMenu
    }

    public GameObject mainMenu;
    public GameObject subMenu;
    public GameObject parentMenu;
    /// <summary>
    /// Static, so a value set before a scene change is what SetMenu shows when the new scene's
    /// manager starts.
    /// </summary>
    public static Menus currentMenu = Menus.MainMenu;

    public USSequencer sequence;
    public AudioSource audioSource;
    public Sounds sounds;
    public MainMenu mMenu;

    public static MenuManager Singleton;

    void OnEnable()
    {
        // Keeps the first enabled manager. SubMenuItem and ParentPopup reach it through this
        // field.
        if (Singleton == null)
        {
            Singleton = this;
        }
    }

    void OnDisable()
    {
        if (Singleton == this)
        {
            Singleton = null;
        }
    }

    void Start()
    {
        canPlay = true;
        // Runs the looping music on audioSource as a coroutine owned by this manager.
        StartCoroutine(sounds.Loop(audioSource, 4.61f, 36.92f));
        SetMenu();
    }

    public void PlayIntro()
    {
        // Clears fromSubMenu and blocks play until the intro sequence has finished.
        fromSubMenu = false;
        canPlay = false;
        sequence.Play();
    }

    public void SetMainMenu()
    {
        currentMenu = Menus.MainMenu;
        // "menu" is the level name that SubMenuItem treats as a return to the main menu.
        SubMenuScroll.currentLevel = "menu";
        canPlay = true;
        mMenu.ResetButtons();
        SetMenu();
    }

    public void SetSubMenu()
    {
        currentMenu = Menus.SubMenu;
        SetMenu();
    }

    public void SetParentMenu()
    {
        currentMenu = Menus.ParentMenu;
        canPlay = false;
        SetMenu();
    }

    public static void LoadMainMenu()
    {
        currentMenu = Menus.MainMenu;
        // The UsLatinAmerican territory uses "MainMenu". Every other territory uses "UKMainMenu".
        LoadingScreen.loadLevel = Translator.currentTerritory == Translator.Territory.UsLatinAmerican ? "MainMenu" : "UKMainMenu";
        Application.LoadLevel("LoadingScreen");
    }

    public static void LoadSubMenu()
    {
        currentMenu = Menus.SubMenu;
        LoadingScreen.loadLevel = Translator.currentTerritory == Translator.Territory.UsLatinAmerican ? "MainMenu" : "UKMainMenu";
        Application.LoadLevel("LoadingScreen");
    }

    public void LoadBasketGame()
    {
        // The basket game follows the same rule: "basket_game" for UsLatinAmerican,
        // "uk_basket_game" otherwise.
        LoadingScreen.loadLevel = Translator.currentTerritory == Translator.Territory.UsLatinAmerican ? "basket_game" : "uk_basket_game";
        Application.LoadLevel("LoadingScreen");
    }

    /// <summary>
    /// Sets the menu to the current menu enum
    /// </summary>
    void SetMenu()
    {
        if (currentMenu == Menus.MainMenu)
        {
            mainMenu.SetActive(true);
            subMenu.SetActive(false);
            parentMenu.SetActive(false);
        }
        else if (currentMenu == Menus.SubMenu)
        {
            mainMenu.SetActive(false);
            subMenu.SetActive(true);
            parentMenu.SetActive(false);
        }
        else if (currentMenu == Menus.ParentMenu)
        {
            mainMenu.SetActive(false);
            subMenu.SetActive(false);
            parentMenu.SetActive(true);
        }
    }
}
