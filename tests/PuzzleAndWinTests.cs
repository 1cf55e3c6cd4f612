/*
 * Drives the puzzle and win-screen levels with scripted drags, clicks and waits. It then checks
 * slot state, piece positions, printed sound and animation lines, and the win menu's fields. The
 * shared Start helper loads puzzle_game with play turned off and then calls PuzzleGame.StartGame,
 * so every test except the first begins in a running game. Timings are bracketed by two waits, one
 * just short of the expected moment and one just past it. GameManager and MenuManager values are
 * set before each level load because they are static and keep their values between tests.
 */
using UnityEngine;
using Xunit;

public class PuzzleAndWinTests
{
    static void Start()
    {
        // Cleared before loading so that a value left by an earlier test cannot decide whether
        // pieces can be grabbed.
        GameManager.canPlay = false;
        Play.Level("puzzle_game");
        Play.Do("wait 0.02", "call PuzzleGame StartGame");
    }

    [Fact]
    public void PieceLocksOnItsOwnSlotOnceTheGameStartsAndSlidesAwayFromAnother()
    {
        GameManager.canPlay = false;
        Play.Level("puzzle_game");
        Play.Do("wait 0.02");
        // Dragged before StartGame, the piece must not lock, even onto its own slot.
        Play.Drag(Play.Position("Piece1"), Play.Position("Slot1"));
        Assert.False(Play.Get<PuzzleDrop>("Slot1").isFull);
        Play.Do("call PuzzleGame StartGame");
        Play.Drag(Play.Position("Piece1"), Play.Position("Slot1"));
        PuzzlePiece piece = Play.Get<PuzzlePiece>("Piece1");
        Assert.True(Play.Get<PuzzleDrop>("Slot1").isFull);
        // Locking snaps the piece exactly onto the slot's position and turns grabbing off.
        Assert.Equal(GameObject.Find("Slot1").transform.position, piece.transform.position);
        Assert.False(piece.canGrab);
        Assert.True(Play.Printed("Piece1 plays piece_drop") && Play.Printed("Piece1 plays sparkle"));
        // The puff is checked only after a short wait, and it is printed by a spawned Puff clone
        // rather than by the piece.
        Play.Do("wait 0.04");
        Assert.True(Play.Printed("[audio] Puff(Clone) plays puff"));

        // Slot3 sits at (-1.5, -0.5), so Piece2 let go there slides out to (-3.5, -2.5).
        Play.Drag(Play.Position("Piece2"), Play.Position("Slot3"));
        Assert.False(Play.Get<PuzzleDrop>("Slot3").isFull);
        Assert.True(Play.Printed("Piece2 plays piece_wrong"));
        Play.Do("wait 2");
        Vector3 end = Play.Get<Transform>("Piece2").position;
        // The bounds stop 0.1 short of the slot and include the target, so the piece must have
        // left Slot3 without overshooting (-3.5, -2.5).
        Assert.True(end.x < -1.6f && end.x >= -3.5f && end.y < -0.6f && end.y >= -2.5f);
        // One correct piece out of four must not set off the win fanfare.
        Assert.False(Play.Printed("[audio] Fanfare"));
    }

    [Fact]
    public void PieceMovedFromAnotherSlotOntoItsOwnLocks()
    {
        Start();
        // The pointer crosses Slot2 before it is released over Slot1, so the lock must follow
        // where the piece is let go, not the first slot it passed over.
        Play.Do(Pointer.At("press", Play.Position("Piece1")), Pointer.At("move", Play.Position("Slot2")), Pointer.At("move", Play.Position("Slot1")), "release");
        Assert.True(Play.Get<PuzzleDrop>("Slot1").isFull);
    }

    [Fact]
    public void FullPuzzleWinsFlipsToReplayAndReplayStartsAgain()
    {
        Start();
        // Piece4's starting position is saved so the test can check that Reset puts it back.
        Vector3 start = GameObject.Find("Piece4").transform.position;
        for (int i = 1; i <= 4; i++) Play.Drag(Play.Position("Piece" + i), Play.Position("Slot" + i));
        Play.Do("wait 0.02");
        WinMenu win = Play.Get<WinMenu>("WinMenu");
        Assert.True(GameObject.Find("WinLabel") != null);
        Assert.Contains(win.winLabel.text, win.winSayings);
        Assert.True(win.vo.isPlaying && win.fanFare.isPlaying && win.applause.isPlaying);
        // The voice clip shares the index of the chosen saying: if the label shows winSayings[2],
        // vo plays sounds[2].
        Assert.Equal(win.sounds[System.Array.IndexOf(win.winSayings, win.winLabel.text)], win.vo.clip);
        // With the 0.02 s wait before it, the splash is still idle at 3.92 s and is playing by
        // 4.12 s.
        Play.Do("wait 3.9");
        Assert.False(win.winSplash.isPlaying);
        Play.Do("wait 0.2");
        Assert.True(win.winSplash.isPlaying);
        Play.Do("call WinMenu FinishFlipGraphic");
        Assert.True(GameObject.Find("ReplayButton") != null);
        // By this point 6.12 s have passed since the win, which is beyond the five seconds after
        // which grocery_game's win screen leaves, yet no level load is printed.
        Play.Do("wait 2");
        Assert.False(Play.Printed("[level] loading LoadingScreen"));

        // Reset must empty the slots, return the pieces to their starting positions, make them
        // grabbable again and remove WinTween; solving the puzzle a second time shows the label
        // again.
        Play.Do("call WinMenu Reset", "wait 0.02");
        Assert.False(Play.Get<PuzzleDrop>("Slot4").isFull);
        Assert.Equal(start, GameObject.Find("Piece4").transform.position);
        Assert.True(Play.Get<PuzzlePiece>("Piece4").canGrab);
        Assert.True(GameObject.Find("WinTween") == null);
        for (int i = 1; i <= 4; i++) Play.Drag(Play.Position("Piece" + i), Play.Position("Slot" + i));
        Play.Do("wait 0.02");
        Assert.True(win.winLabel.enabled);
    }

    [Theory]
    [InlineData(true, "MainMenu")]
    [InlineData(false, "sandwich_game")]
    public void WinScreenLeavesAfterFiveSecondsForTheSubMenuOrTheNextLevel(bool fromSubMenu, string level)
    {
        // fromSubMenu chooses both the next level and the final menu: true loads MainMenu and
        // switches to SubMenu, while false loads sandwich_game and keeps MainMenu.
        GameManager.fromSubMenu = fromSubMenu;
        MenuManager.currentMenu = MenuManager.Menus.MainMenu;
        Play.Level("grocery_game");
        Play.Do("wait 0.02", "call WinMenu WinGame");
        Assert.True(Play.Printed("[tween] WinTween plays forward"));
        Assert.True(Play.Printed("[anim] WinAnimation plays win_screen01"));
        // WinGame runs at 0.02 s, so the load must arrive between 4.9 and 5.1 s after it.
        Play.Do("wait 4.9");
        Assert.False(Play.Printed("[level] loading LoadingScreen"));
        Play.Do("wait 0.2");
        Assert.True(Play.Printed("[level] loading LoadingScreen"));
        Assert.Equal(level, LoadingScreen.loadLevel);
        Assert.Equal(fromSubMenu ? MenuManager.Menus.SubMenu : MenuManager.Menus.MainMenu, MenuManager.currentMenu);
    }

    [Fact]
    public void TestWinShowsWithoutLeavingAndResetHidesIt()
    {
        Play.Level("grocery_game");
        Play.Do("wait 0.02");
        WinMenu win = Play.Get<WinMenu>("WinMenu");
        bool reset = false;
        WinMenu.ResetGame handler = () => reset = true;
        // OnReset is a static event, so the handler is removed again before the asserts so that
        // later tests do not fire it.
        WinMenu.OnReset += handler;
        // Setting testWin alone brings up the win screen. After six seconds, past the five-second
        // leave seen with WinGame, the renderer is on and applause has played, but no level loads.
        win.testWin = true;
        Play.Do("wait 6");
        Assert.True(win.boneAnimation.mRenderer.enabled);
        Assert.True(Play.Printed("[audio] Applause plays applause"));
        Assert.False(Play.Printed("[level] loading LoadingScreen"));
        Play.Do("call WinMenu Reset");
        WinMenu.OnReset -= handler;
        Assert.True(reset);
        Assert.False(win.boneAnimation.mRenderer.enabled);
        Assert.True(GameObject.Find("WinTween") == null);
    }
}
