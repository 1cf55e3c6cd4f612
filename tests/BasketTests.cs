/*
 * Plays the basket level through the Play driver and checks its rules by loading, timed waits,
 * named triggers and calls, drags between world points, and the printed log of audio and
 * animation. Start loads the level, fires Egbert's three EmptyFruit events that throw the fruit,
 * and waits 5.1 seconds for them to land before any test plays. Input stays locked
 * (GameManager.canPlay false) until StartGame runs, and again after each score until Mo is back to
 * idle, so the tests fire those triggers between drags. The cases cover dealing, throwing and
 * freezing, a right and a wrong basket, and a full win followed by a reset.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BasketTests
{
    static PickFruitManager Start()
    {
        Play.Level("basket_game");
        Play.Do("wait 0.02", "trigger Egbert EmptyFruit1", "trigger Egbert EmptyFruit2", "trigger Egbert EmptyFruit3", "wait 5.1");
        return PickFruitManager.Singleton;
    }

    [Fact]
    public void BasketsGetDistinctFruitByTheColourRule()
    {
        Play.Level("basket_game");
        Play.Do("wait 0.02");
        // Three baskets with three different fruit names; banana or orange never shares a round
        // with lemon or mango, and each of the nine fruit carries its own basket's fruit name.
        List<string> fruit = PickFruitManager.Singleton.baskets.ConvertAll(x => x.fruitName);
        Assert.Equal(3, new HashSet<string>(fruit).Count);
        bool orangeYellow = fruit.Contains("banana") || fruit.Contains("orange");
        bool lemonMango = fruit.Contains("lemon") || fruit.Contains("mango");
        Assert.False(orangeYellow && lemonMango);
        Assert.Equal(9, PickFruitManager.Singleton.pickFruits.Count);
        Assert.All(PickFruitManager.Singleton.pickFruits, x => Assert.Equal(x.basket.fruitName, x.fruitName));
    }

    [Fact]
    public void FruitIsThrownFrozenAndScoredInItsOwnBasket()
    {
        PickFruitManager manager = Start();
        Bounds bounds = manager.fruitBounds.bounds;
        // Before StartGame every fruit lies within the horizontal span of fruitBounds and no lower
        // than y -3, held with mass 100 and a trigger collider; StartGame drops the mass to 1, as
        // checked on the first fruit.
        Assert.All(manager.pickFruits, x =>
        {
            Assert.InRange(x.transform.position.x, bounds.min.x, bounds.max.x);
            Assert.InRange(x.transform.position.y, -3f, bounds.max.y);
            Assert.Equal(100f, x.rigidbody2D.mass);
            Assert.True(x.collider2D.isTrigger);
        });
        // Each fruit lands at its own random height, none held at the top of the bounds.
        Assert.Equal(9, new HashSet<float>(manager.pickFruits.ConvertAll(x => x.transform.position.y)).Count);
        // Input opens only after StartGame has run and one frame has passed.
        Assert.False(GameManager.canPlay);
        Play.Do("call PickFruitManager StartGame", "wait 0.02");
        Assert.True(GameManager.canPlay);
        Assert.Equal(1f, manager.pickFruits[0].rigidbody2D.mass);

        PickFruit fruit = manager.pickFruits[0];
        // A correct drop has Poppy name the fruit, stops the opening sequence, fills the basket to
        // state 1 with the "<fruit>_fill_state1" sprite and takes the fruit out of pickFruits (9
        // to 8); it then plays the congratulation sound and Alma's sad-to-win animation while
        // input is locked.
        Play.Drag(fruit.transform.position, fruit.basket.BasketPosition());
        Assert.True(Play.Printed("[audio] Poppy plays poppy_" + fruit.fruitName));
        Assert.False(manager.openingSequence.IsPlaying);
        Assert.Equal(1, fruit.basket.state);
        Assert.True(fruit.basket.fruitFillRenderer.enabled);
        Assert.Equal(fruit.fruitName + "_fill_state1", fruit.basket.fruitFillRenderer.sprite.name);
        Assert.Equal(8, manager.pickFruits.Count);
        Assert.True(Play.Printed("plays basket_congrats"));
        Assert.True(manager.almaCharacter.boneAnimation.IsPlaying("alma_fruitstand_sad_toWin01"));
        Assert.False(GameManager.canPlay);
        // Mo's talking clip is the Spanish word from Translator, and the ToIdle trigger 1.6
        // seconds later gives input back.
        Play.Do("trigger Mo ToTalking");
        Assert.Equal(Translator.GetSpanishFromEnglish(fruit.fruitName), manager.moCharacter.audio.clip.name);
        Play.Do("wait 1.6", "trigger Mo ToIdle");
        Assert.True(GameManager.canPlay);
    }

    [Fact]
    public void FruitOnAnotherBasketSoundsWrongAndSlidesDown()
    {
        PickFruitManager manager = Start();
        Play.Do("call PickFruitManager StartGame");
        PickFruit fruit = manager.pickFruits[0];
        // A scene may have no opening sequence; the tap still has Poppy name the fruit.
        manager.openingSequence = null;
        // Dropping on any other basket still names the fruit, but it plays the wrong sound and
        // keeps the fruit in play; 1.1 seconds later the fruit has slid to y -4.5, and no basket
        // has gained a state.
        Play.Drag(fruit.transform.position, manager.baskets.Find(x => x != fruit.basket).BasketPosition());
        Assert.True(Play.Printed("[audio] Poppy plays poppy_" + fruit.fruitName));
        Assert.True(Play.Printed("plays basket_wrong"));
        Assert.Equal(9, manager.pickFruits.Count);
        Play.Do("wait 1.1");
        // Precision 2 compares both values rounded to two decimals.
        Assert.Equal(-4.5f, fruit.transform.position.y, 2);
        Assert.All(manager.baskets, x => Assert.Equal(0, x.state));
    }

    [Fact]
    public void FullBasketsWinAndTheResetDealsANewRound()
    {
        PickFruitManager manager = Start();
        Play.Do("call PickFruitManager StartGame");
        // Nine right drops fill every basket; from the second drop on, Mo's ToIdle trigger first
        // reopens the input that the previous score locked.
        for (int i = 0; i < 9; i++)
        {
            if (i > 0) Play.Do("trigger Mo ToIdle");
            // Of fruits lying on one another, a press takes the one made last.
            PickFruit fruit = manager.pickFruits[manager.pickFruits.Count - 1];
            Play.Drag(fruit.transform.position, fruit.basket.BasketPosition());
        }
        Assert.All(manager.baskets, x => Assert.True(x.isFull));
        // One frame after the last score come the win animations, the WinLabel object and the
        // fanfare; Alma plays the same sad-to-win animation that a single score starts.
        Play.Do("wait 0.02");
        Assert.True(manager.poppyCharacter.boneAnimation.IsPlaying("poppy_fruitstand_win01"));
        Assert.True(manager.moCharacter.boneAnimation.IsPlaying("mo_fruitstand_win01"));
        Assert.True(manager.almaCharacter.boneAnimation.IsPlaying("alma_fruitstand_sad_toWin01"));
        Assert.True(GameObject.Find("WinLabel") != null);
        Assert.True(Play.Printed("[audio] Fanfare plays fanfare"));

        // WinMenu.Reset deals nine fresh fruit into pickFruits and empties every basket within one
        // frame.
        Play.Do("call WinMenu Reset", "wait 0.02");
        Assert.Equal(9, manager.pickFruits.Count);
        Assert.All(manager.baskets, x => Assert.False(x.isFull));
    }
}
