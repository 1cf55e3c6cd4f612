/*
 * Exercises the main menu scene: music looping, panel switching, character and Egbert animations,
 * the parent gate and its links, the sub-menu carousel and the loading screen. The helpers set the
 * static MenuManager.currentMenu, and for the sub-menu SubMenuScroll.currentLevel, before loading
 * the scene, because those statics decide which panel and which carousel item it opens on. The UK
 * territory loads UKMainMenu and its levels carry a "uk_" prefix. Panels are checked with
 * GameObject.Find, which finds only active objects, and behaviour through GameManager.canPlay and
 * log lines.
 */
using SmoothMoves;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The US territory loads "MainMenu" and any other loads "UKMainMenu"; the territory is also
    /// passed on to the harness.
    /// </summary>
    static void MainMenu(Translator.Territory territory = Translator.Territory.UsLatinAmerican)
    {
        MenuManager.currentMenu = MenuManager.Menus.MainMenu;
        Play.Level(territory == Translator.Territory.UsLatinAmerican ? "MainMenu" : "UKMainMenu", territory);
        Play.Do("wait 0.02");
    }

    [Fact]
    public void MenuLoopsTheMusicAndSwitchesPanels()
    {
        MainMenu();
        AudioSource music = Play.Get<AudioSource>("MenuManager");
        Assert.True(music.isPlaying);
        // Setting the music to 36.95 s sends it back to about 4.6 s within one frame, so the menu
        // music repeats a section of the clip rather than restarting from zero.
        music.time = 36.95f;
        Play.Do("wait 0.02");
        Assert.InRange(music.time, 4.61f, 4.7f);

        Play.Do("call MenuManager SetSubMenu");
        Assert.True(GameObject.Find("SubPanel") != null && GameObject.Find("MainPanel") == null);
        // The parent panel blocks play, and returning to the main menu re-enables it and resets
        // currentLevel to "menu".
        Play.Do("call MenuManager SetParentMenu");
        Assert.False(GameManager.canPlay);
        Assert.True(GameObject.Find("ParentPanel") != null && GameObject.Find("SubPanel") == null);
        SubMenuScroll.currentLevel = "sandwich_game";
        Play.Do("call MenuManager SetMainMenu");
        Assert.Equal("menu", SubMenuScroll.currentLevel);
        Assert.True(GameManager.canPlay);
        Assert.True(GameObject.Find("MainPanel") != null && GameObject.Find("ParentPanel") == null);

        // PlayIntro blocks play while the intro sequence runs.
        Play.Do("call MenuManager PlayIntro");
        Assert.False(GameManager.canPlay);
        Assert.True(Play.Get<USSequencer>("IntroSequence").IsPlaying);
    }

    [Theory]
    [InlineData(Translator.Territory.UsLatinAmerican, "basket_game")]
    [InlineData(Translator.Territory.UkCastillian, "uk_basket_game")]
    public void BasketGameGoesThroughTheLoadingScreen(Translator.Territory territory, string level)
    {
        MainMenu(territory);
        // The basket game is not loaded directly: loadLevel is set to the territory's level and
        // LoadingScreen is loaded instead.
        Play.Do("call MenuManager LoadBasketGame", "wait 0.02");
        Assert.Equal(level, LoadingScreen.loadLevel);
        Assert.True(Play.Printed("[level] loading LoadingScreen"));
    }

    [Fact]
    public void CharactersSpeakTheirLinesAndSayHelloWhenTouched()
    {
        MainMenu();
        BoneAnimation mo = Play.Get<BoneAnimation>("Mo");
        // Mo starts with the toTalking animation, switches to talking with the mo_menu_line2 clip
        // when ToTalking fires, and is turning back to idle 2.1 s later.
        Play.Do("call Mo SpeakLine2");
        Assert.True(mo.IsPlaying("mo_menu_idle_toTalking01"));
        Play.Do("trigger Mo ToTalking");
        Assert.True(mo.IsPlaying("mo_menu_talking01"));
        Assert.Equal("mo_menu_line2", Play.Get<AudioSource>("Mo").clip.name);
        Play.Do("wait 2.1");
        Assert.True(mo.IsPlaying("mo_menu_talking_toIdle01"));

        // From the turn-idle pose Poppy talks at once.
        Play.Get<BoneAnimation>("Poppy").Play("poppy_menu_turn_idle01");
        Play.Do("call Poppy SpeakLine3");
        Assert.True(Play.Get<BoneAnimation>("Poppy").IsPlaying("poppy_menu_talking01"));
        Play.Do("wait 2.1");
        // After talking, Poppy returns to the turn-idle pose she started from.
        Assert.True(Play.Get<BoneAnimation>("Poppy").IsPlaying("poppy_menu_turn_idle01"));

        Play.Do("call Alma SpeakLetsGo", "wait 0.5");
        Assert.Equal("alma_menu_letsGo", Play.Get<AudioSource>("Alma").clip.name);

        Play.Do("wait 2", "click Mo");
        Assert.True(Play.Printed("[audio] Mo plays mo_menu_hello"));
        // DisableCharacters stops a touch from playing Alma's hello, and PlayIntro followed by
        // SetMainMenu restores it.
        Play.Do("wait 2", "call MainMenu DisableCharacters", "click Alma");
        Assert.False(Play.Printed("Alma plays alma_menu_hello"));
        Play.Do("call MenuManager PlayIntro", "call MenuManager SetMainMenu", "click Alma");
        Assert.True(Play.Printed("Alma plays alma_menu_hello"));
    }

    [Fact]
    public void EgbertPopsUpReactsToHisTriggersAndLaughsWhenTouched()
    {
        MainMenu();
        EgbertMenu egbert = Play.Get<EgbertMenu>("Egbert");
        // Egbert starts hidden and is visible by 4.1 s.
        Assert.False(egbert.meshRenderer.enabled);
        Play.Do("wait 4.1");
        Assert.True(egbert.meshRenderer.enabled);
        Play.Do("trigger Egbert StartBush");
        Assert.True(egbert.boneAnimation.IsPlaying("egbert_menu_behind_bush_idle01"));
        Vector3 at = egbert.transform.position;
        // After 1.1 s, a press and release at Egbert's position plays the bush touch animation and
        // his laugh.
        Play.Do("wait 1.1", "press " + at.x + " " + at.y, "release");
        Assert.True(egbert.boneAnimation.IsPlaying("egbert_behind_bush_touch01"));
        Assert.True(Play.Printed("Egbert plays egbert_laugh"));
        Play.Do("trigger Egbert StartTree");
        Assert.True(egbert.boneAnimation.IsPlaying("egbert_menu_behind_tree_idle01"));
        Play.Do("trigger Egbert Hide", "wait 0.02");
        Assert.False(egbert.meshRenderer.enabled);
    }

    [Fact]
    public void ParentGateOpensOnATwoTouchSwipeAndClosesOnOneTouch()
    {
        MainMenu();
        Play.Do("click ParentButton");
        Assert.False(Play.Get<UIButton>("PlayButton").isEnabled);
        Assert.False(GameManager.canPlay);
        Assert.True(GameObject.Find("ParentPopup") != null);
        // "swipe 4" leaves the popup open and "swipe 6" passes the gate, which opens the parent
        // panel and allows play again.
        Play.Do("swipe 4");
        Assert.True(GameObject.Find("ParentPopup") != null);
        Play.Do("swipe 6");
        Assert.True(GameObject.Find("ParentPopup") == null);
        Assert.True(GameObject.Find("ParentPanel") != null);
        Assert.True(GameManager.canPlay);

        // A single press and release dismisses the popup, stays on the main panel and re-enables
        // the Play button.
        Play.Do("call MenuManager SetMainMenu", "click ParentButton", "press 0 0", "release");
        Assert.True(GameObject.Find("ParentPopup") == null);
        Assert.True(GameObject.Find("MainPanel") != null);
        Assert.True(Play.Get<UIButton>("PlayButton").isEnabled);
    }

    [Theory]
    [InlineData(Translator.Territory.UsLatinAmerican, "poppycatus")]
    [InlineData(Translator.Territory.UkCastillian, "poppycatgb")]
    public void ParentLinksOpenTheirUrls(Translator.Territory territory, string store)
    {
        MainMenu(territory);
        Play.Do("call MenuManager SetParentMenu");
        // Eight handlers are called, but only seven print an http link, because Rate opens the
        // rating prompt instead.
        foreach (string link in new[] { "Cosmic", "Facebook", "Gift", "Mom", "Privacy", "Support", "Twitter", "Rate" })
            Play.Do("call ParentPanel " + link + "Pressed");
        string[] urls = Play.Output.ToString().Split('\n');
        Assert.Equal(7, System.Array.FindAll(urls, x => x.StartsWith("[url] http")).Length);
        // Every shared link carries the store id chosen by the territory.
        Assert.Contains(urls, x => x.StartsWith("[url] http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID_") && x.Contains("id%3Dcom.examplestudio." + store));
        Assert.Contains(urls, x => x == "[url] http://play.google.com/apps/details?id=com.examplestudio." + store);
        Assert.Contains(urls, x => x.StartsWith("[url] http://twitter.com/intent/tweet?text=") && x.Contains(store));
        Assert.True(Play.Printed("[rate] the rating prompt opened"));
    }

    /// <summary>
    /// Opens the scene on the sub-menu with the given last level, then waits 1.5 s for the carousel
    /// to settle.
    /// </summary>
    static void SubMenu(string lastLevel)
    {
        MenuManager.currentMenu = MenuManager.Menus.SubMenu;
        SubMenuScroll.currentLevel = lastLevel;
        Play.Level("MainMenu");
        Play.Do("wait 1.5");
    }

    [Fact]
    public void SubMenuOpensOnTheLastLevelAndLoadsTheCentredOne()
    {
        SubMenu("uk_grocery_game");
        // "uk_grocery_game" centres the grocery item: the target x of -400 is panel 2 at 200 units
        // per panel, matching the level list used further down.
        Assert.Equal(-400f, Play.Get<SpringPanel>("SubMenuScroll").target.x);
        // Only the centred item is enabled; the others are turned away and ignore clicks.
        Assert.True(Play.Get<SubMenuItem>("Item_grocery_game").enabled);
        Assert.False(Play.Get<SubMenuItem>("Item_basket_game").enabled);
        Assert.True(Play.Get<Transform>("Item_basket_game").rotation.eulerAngles.y > 1f);
        Play.Do("click Item_basket_game");
        Assert.True(Play.Printed("Item_basket_game takes no click"));

        // Clicking the centred item lights the bulb, and the load starts between 0.9 and 1.1 s
        // later through LoadingScreen, with fromSubMenu set.
        Play.Do("click Item_grocery_game");
        Assert.Equal("bulb_on", Play.Get<SpriteRenderer>("LightBulb").sprite.name);
        Play.Do("wait 0.9");
        Assert.False(Play.Printed("[level] loading LoadingScreen"));
        Play.Do("wait 0.2");
        Assert.True(Play.Printed("[level] loading LoadingScreen"));
        Assert.Equal("grocery_game", LoadingScreen.loadLevel);
        Assert.True(GameManager.fromSubMenu);
    }

    [Fact]
    public void SubMenuMenuItemReturnsToTheMainMenu()
    {
        SubMenu("menu");
        Play.Do("click Item_menu", "wait 1.1");
        Assert.True(GameObject.Find("MainPanel") != null);
        Assert.True(GameObject.Find("SubPanel") == null);
    }

    [Fact]
    public void RandomClickTurnsToAnotherPanelAndGoesToItsLevel()
    {
        SubMenu("basket_game");
        // Seed 1 draws the basket's own panel first, so the draw has to be made again.
        UnityEngine.Random.seed = 1;
        Play.Do("call SubMenuScroll RandomClick");
        float target = Play.Get<SpringPanel>("SubMenuScroll").target.x;
        // -200 is the basket's own panel, so the random turn must have moved to a different one.
        Assert.NotEqual(-200f, target);
        Play.Do("wait 3");
        // The panel index is -target / 200; for example, -600 gives index 3, "sandwich_game".
        // Either the load line or a no-such-level line counts, since the chosen level may not be
        // in the build.
        string level = new[] { "menu", "basket_game", "grocery_game", "sandwich_game", "checkout_game", "picnic_game", "puzzle_game" }[(int)(-target / 200)];
        Assert.True(Play.Printed("[level] loading " + level) || Play.Printed("no level named " + level));
    }

    [Fact]
    public void LightStrandAlternatesAndRedButtonLightsWhilePressed()
    {
        SubMenu("menu");
        SpriteRenderer strand = Play.Get<SpriteRenderer>("LightStrand");
        string first = strand.sprite.name;
        // The strand switches sprite every second and is back to the first one after two seconds,
        // so it alternates between two sprites.
        Play.Do("wait 1");
        Assert.NotEqual(first, strand.sprite.name);
        Play.Do("wait 1");
        Assert.Equal(first, strand.sprite.name);

        Play.Do("call RedButton OnPress true");
        Assert.Equal("red_button_on", Play.Get<SpriteRenderer>("RedButton").sprite.name);
        Play.Do("call RedButton OnPress false");
        Assert.Equal("red_button_off", Play.Get<SpriteRenderer>("RedButton").sprite.name);
    }

    [Fact]
    public void LoadingScreenLoadsItsLevelOrFallsBackToTheMainMenuAndRemovesItself()
    {
        MenuManager.currentMenu = MenuManager.Menus.MainMenu;
        LoadingScreen.loadLevel = "UKMainMenu";
        Play.Level("LoadingScreen");
        Play.Do("wait 0.06");
        // The chosen level is loaded additively, after which the loading screen removes itself and
        // the menu's manager is present.
        Assert.True(Play.Printed("[level] loading additively UKMainMenu"));
        Assert.True(GameObject.Find("LoadingScreen") == null);
        Assert.True(GameObject.Find("MenuManager") != null);

        // An unknown level name makes the loading screen load MainMenu normally instead.
        LoadingScreen.loadLevel = "no_such_level";
        Play.Level("LoadingScreen");
        Play.Do("wait 0.06");
        Assert.True(Play.Printed("[level] loading MainMenu"));
        Assert.True(GameObject.Find("LoadingScreen") == null);
    }
}
