// The levels that the host can build, each as its scene holds it: the splash, the Android
// expansion-file check, the main menu (US and UK), the loading screen; the game levels are in
// the files beside this one.
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;
using static Host.Scene;

namespace Host
{
    public static partial class Levels
    {
        /// <summary>
        /// Program.Start picks one of these two keys as the first level to build.
        /// </summary>
        public const string Splash = "Splash";
        public const string ObbCheck = "ObbCheck";

        /// <summary>
        /// This must run before any level is built. Program.Start calls it first.
        /// </summary>
        public static void Register()
        {
            Engine.levels[Splash] = BuildSplash;
            Engine.levels[ObbCheck] = BuildObbCheck;
            // The two main menus share one builder. Each lambda carries its own prefix into
            // BuildMainMenu.
            Engine.levels["MainMenu"] = () => BuildMainMenu("");
            Engine.levels["UKMainMenu"] = () => BuildMainMenu("uk_");
            Engine.levels["LoadingScreen"] = () => Obj("LoadingScreen").AddComponent<LoadingScreen>();
            RegisterGames();
        }

        static void BuildSplash()
        {
            SplashManager splash = Obj("SplashManager").AddComponent<SplashManager>();
            splash.waitTime = 1f;
            // The splash manager gets two screens, with a waitTime of 1.
            splash.splashScreens = new[] { Obj("SplashScreen1"), Obj("SplashScreen2") };
        }

        static void BuildObbCheck()
        {
            DownloadObbExample check = Obj("DownloadObbExample").AddComponent<DownloadObbExample>();
            GameObject label = Obj("Label");
            check.label = label.AddComponent<UILabel>();
            // The label object is hidden once its UILabel is attached.
            label.SetActive(false);
        }

        /// <summary>The main menu with its three panels; levelPrefix is "uk_" in the UK level.</summary>
        static void BuildMainMenu(string levelPrefix)
        {
            GameObject managerObject = Obj("MenuManager");
            MenuManager manager = managerObject.AddComponent<MenuManager>();
            // The menu music plays through the manager object's own audio source.
            manager.audioSource = Audio(managerObject, Clip("menu_music", 40f));
            manager.sounds = managerObject.AddComponent<Sounds>();
            manager.sequence = Obj("IntroSequence").AddComponent<USSequencer>();

            // The main panel: buttons, the talking characters, Egbert and the parent button.
            manager.mainMenu = Obj("MainPanel");
            MainMenu mainMenu = Obj("MainMenu", manager.mainMenu).AddComponent<MainMenu>();
            manager.mMenu = mainMenu;
            mainMenu.buttons = new List<UIButton>();
            // The buttons go into mainMenu.buttons in this order, so index 0 is Play and index 2
            // is Parent.
            foreach (string name in new[] { "PlayButton", "GamesButton", "ParentButton" })
            {
                GameObject button = Obj(name, manager.mainMenu);
                // Each button also gets a collider. Program.Click refuses clicks when that
                // collider or the button is switched off.
                button.AddComponent<BoxCollider>();
                mainMenu.buttons.Add(button.AddComponent<UIButton>());
            }
            mainMenu.characters = new List<PicnicIntro>();
            string[] names = { "Poppy", "Mo", "Alma" };
            for (int i = 0; i < names.Length; i++)
            {
                // The prefix is made from the lowercased name, such as "poppy_menu". It names both
                // the character's art and its clips.
                string prefix = names[i].ToLower() + "_menu";
                // x = -3 + 3 * i puts Poppy, Mo and Alma at -3, 0 and 3, all at y -2.
                PicnicIntro character = Character<PicnicIntro>(names[i], prefix, manager.mainMenu, -3 + 3 * i, -2);
                // Only the first character, Poppy, gets turnIdle.
                character.turnIdle = i == 0;
                character.line1 = Clip(prefix + "_line1", 2f);
                character.line2 = Clip(prefix + "_line2", 2f);
                character.line3 = Clip(prefix + "_line3", 2f);
                character.line4 = Clip(prefix + "_line4", 2f);
                character.helloClip = Clip(prefix + "_hello", 1f);
                // All three characters share one blink clip, and it has no per-character prefix.
                character.blinkSound = Clip("blink", 0.2f);
                character.letsGoClip = Clip(prefix + "_letsGo", 1.5f);
                mainMenu.characters.Add(character);
            }
            GameObject egbertObject = Obj("Egbert", manager.mainMenu);
            EgbertMenu egbert = egbertObject.AddComponent<EgbertMenu>();
            // Egbert gets a minTime of 2 and a maxTime of 4.
            egbert.minTime = 2f;
            egbert.maxTime = 4f;
            egbert.boneAnimation = egbertObject.AddComponent<BoneAnimation>();
            egbert.meshRenderer = egbertObject.AddComponent<SkinnedMeshRenderer>();
            egbert.popupLeft = Clip("egbert_popup_left");
            egbert.popupRight = Clip("egbert_popup_right");
            egbert.egbertLaugh = Clip("egbert_laugh", 1.5f);
            Audio(egbertObject);
            // Egbert gets a 0.8 by 0.8 box and a Rigidbody2D alongside it.
            egbertObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
            egbertObject.AddComponent<Rigidbody2D>();
            mainMenu.egbert = egbert;

            // The parent gate: its popup under a root of its own, and the parent panel.
            GameObject popupRoot = Obj("ParentPopupRoot");
            ParentPopup popup = Obj("ParentPopup", popupRoot).AddComponent<ParentPopup>();
            // This lookup needs the button loop above to have already made a child named
            // "ParentButton" under MainPanel. If that child were missing, Find would return null
            // and .gameObject would throw.
            ParentButton parentButton = manager.mainMenu.transform.Find("ParentButton").gameObject.AddComponent<ParentButton>();
            parentButton.parentPopup = popupRoot;
            // The parent button is given the same list object as the main menu, not a copy.
            parentButton.buttons = mainMenu.buttons;
            manager.parentMenu = Obj("ParentPanel");
            popup.parentManager = manager.parentMenu.AddComponent<ParentManager>();
            // The popup root is deactivated only after all its wiring is done, so the parent gate
            // starts hidden.
            popupRoot.SetActive(false);

            // The carousel is built last, and the same prefix is passed on to its level names.
            manager.subMenu = BuildSubMenu(levelPrefix);
        }

        /// <summary>The carousel of levels under a UI root that scales its pixels to world units.</summary>
        static GameObject BuildSubMenu(string levelPrefix)
        {
            GameObject panel = Obj("SubPanel");
            // A scale of 2 / 768 turns 768 UI pixels into 2 world units. A 200-pixel cell is
            // therefore about 0.52 units wide.
            panel.transform.localScale = Vector3.one * (2f / 768f);
            GameObject scrollObject = Obj("SubMenuScroll", panel);
            SubMenuScroll scroll = scrollObject.AddComponent<SubMenuScroll>();
            scrollObject.AddComponent<SpringPanel>();
            scrollObject.AddComponent<UIPanel>();
            scroll.scrollView = scrollObject.AddComponent<UIScrollView>();
            Audio(scrollObject);
            scroll.enterClip = Clip("submenu_enter", 0.5f);
            scroll.rotationLimit = 30f;
            scroll.zPositionLimit = 1f;
            scroll.rotationExponent = 2f;
            GameObject grid = Obj("Grid", scrollObject);
            scroll.grid = grid.AddComponent<UIGrid>();
            scroll.grid.cellWidth = 200f;
            // There are seven entries. Entry 0, "menu", is never prefixed.
            string[] levels = { "menu", "basket_game", "grocery_game", "sandwich_game", "checkout_game", "picnic_game", "puzzle_game" };
            scroll.textures = new UITexture[levels.Length];
            for (int i = 0; i < levels.Length; i++)
            {
                // Item i starts at x = 200 * i (0, 200, …, 1200), matching the grid's 200-pixel
                // cellWidth.
                GameObject item = Obj("Item_" + levels[i], grid, 200f * i);
                item.AddComponent<BoxCollider>();
                item.AddComponent<UIButton>();
                // In the UK menu, "basket_game" becomes "uk_basket_game", while "menu" stays
                // "menu".
                item.AddComponent<SubMenuItem>().levelName = i == 0 ? levels[i] : levelPrefix + levels[i];
                item.AddComponent<UIPlaySound>().audioClip = Clip("button_click", 0.3f);
                // scroll.textures is filled in parallel with levels, so texture i belongs to item
                // i.
                scroll.textures[i] = Obj("Texture", item).AddComponent<UITexture>();
            }
            GameObject bulbObject = Obj("LightBulb", panel);
            LightBulb bulb = bulbObject.AddComponent<LightBulb>();
            bulb.spriteRenderer = bulbObject.AddComponent<SpriteRenderer>();
            bulb.onSprite = Blank("bulb_on");
            bulb.offSprite = Blank("bulb_off");
            bulb.glowObject = Obj("Glow", bulbObject);
            GameObject strandObject = Obj("LightStrand", panel);
            ColorLightStrand strand = strandObject.AddComponent<ColorLightStrand>();
            strand.spriteRenderer = strandObject.AddComponent<SpriteRenderer>();
            strand.purpleOn = Blank("lights_purple_on");
            strand.greenOn = Blank("lights_green_on");
            GameObject redObject = Obj("RedButton", panel);
            RedButton red = redObject.AddComponent<RedButton>();
            redObject.AddComponent<BoxCollider>();
            red.spriteRenderer = redObject.AddComponent<SpriteRenderer>();
            red.onSprite = Blank("red_button_on");
            red.offSprite = Blank("red_button_off");
            // The red button starts out showing its off sprite.
            red.spriteRenderer.sprite = red.offSprite;
            return panel;
        }
    }
}
