/*
 * Exercises the sandwich level: taking food from spawners, dropping it on the stack, the five-item
 * limit, ChefZuzu's category button, wrapping and winning, and items that are let go off the stack
 * fading away. Start loads sandwich_game, starts it and returns SandwichManager.Singleton, whose
 * sandwich list and sandwichTop the tests read. Stack drags a food to the fixed stack point, fires
 * Mo's talking trigger and waits, which gives play back before the next drag. Sprite names and
 * printed sound lines show which bread, filling, category and voice line the game chose.
 */
using SmoothMoves;
using UnityEngine;
using Xunit;

public class SandwichTests
{
    static SandwichManager Start()
    {
        Play.Level("sandwich_game");
        Play.Do("wait 0.02", "call SandwichManager StartGame");
        return SandwichManager.Singleton;
    }

    /// <summary>Takes an item from a spawner and lets it go on the stack; Mo names it.</summary>
    static SandwichItem Stack(string food)
    {
        // Play.Drag returns the object picked up at the spawner, which here is the new
        // SandwichItem.
        SandwichItem item = (SandwichItem)Play.Drag(Play.Position("Spawn_" + food), stack);
        // canPlay stays false after a drop until Mo's ToTalking trigger has fired and about 1.6 s
        // have passed; without this wait the next drag would be blocked.
        Play.Do("trigger Mo ToTalking", "wait 1.6");
        return item;
    }

    /// <summary>
    /// The bread's bottom sits at y -2.5, so with a stacking distance of 0.2 the filling at index i
    /// sits at -2.5 + 0.2i.
    /// </summary>
    static readonly Vector3 stack = new Vector3(-1, -2.5f, 0);

    [Fact]
    public void BreadIsTheBottomAndFillingsStackWithMoNamingEach()
    {
        SandwichManager manager = Start();
        Play.Do(Pointer.At("press", Play.Position("Spawn_roll")));
        Assert.True(Play.Printed("[audio] Poppy plays poppy_roll"));
        // Pressing the spawner already plays Poppy's line for the roll, while the sequencer stays
        // idle.
        Assert.False(manager.sequencer.IsPlaying);
        Play.Do("move -1 -2.5", "wait 0.04", "release");
        Assert.False(GameManager.canPlay);
        Play.Do("trigger Mo ToTalking");
        Assert.True(Play.Printed("[audio] Mo plays mo_panecillo"));
        Play.Do("wait 1.6");
        Assert.True(GameManager.canPlay);
        // The roll becomes sandwich[0] with its bottom sprite, and its top is shown separately on
        // sandwichTop.
        Assert.Equal("roll_bottom", manager.sandwich[0].spriteRenderer.sprite.name);
        Assert.Equal("roll_top_up", manager.sandwichTop.spriteRenderer.sprite.name);
        Assert.True(Play.Get<BoneAnimation>("ChefZuzu").IsPlaying("zuzu_sandwich_idle_to_holding01"));
        // ChefZuzu moves to his holding animation, his held texture changes from bread to ham, and
        // ZuzuButton appears.
        Assert.Equal("holding_ham01", Play.Get<BoneAnimation>("ChefZuzu").swappedTextures["holding_bread01"]);
        Assert.True(GameObject.Find("ZuzuButton") != null);

        // A second bread replaces the first instead of stacking: the list stays at one item, now
        // wheat, with wheat_top above it.
        SandwichItem wheat = Stack("wheat");
        Assert.Single(manager.sandwich);
        Assert.Same(wheat, manager.sandwich[0]);
        Assert.Equal("wheat_top", manager.sandwichTop.spriteRenderer.sprite.name);

        SandwichItem ham = Stack("ham");
        Assert.Equal(2, manager.sandwich.Count);
        // A filling sits stackingDistance times its index above the bread.
        Assert.Equal(-2.3f, ham.transform.position.y, 3);
        Assert.Equal(-2.1f, Stack("chicken").transform.position.y, 3);
        Assert.Equal("ham_slice", ham.spriteRenderer.sprite.name);
    }

    [Fact]
    public void StackKeepsAtMostMaxSandwichItemsDroppingTheFirstFilling()
    {
        SandwichManager manager = Start();
        Stack("wheat");
        SandwichItem first = Stack("ham");
        // Alternating chicken and roastbeef gives six items in all: wheat, ham and four fillings,
        // which is one over the limit of five.
        for (int i = 0; i < 4; i++) Stack(i % 2 == 0 ? "chicken" : "roastbeef");
        Assert.Equal(5, manager.sandwich.Count);
        // Unity's overloaded == reports a destroyed object as null, so this shows that ham, the
        // first filling, was destroyed while the bread stayed.
        Assert.True(first == null);
        Assert.Equal("wheat", manager.sandwich[0].foodName);
        for (int i = 1; i < manager.sandwich.Count; i++)
        {
            // The remaining fillings move down to close the gap, from index 1 at -2.3 with
            // sortingOrder 11 up to index 4 at -1.7 with sortingOrder 14.
            Assert.Equal(-2.5f + 0.2f * i, manager.sandwich[i].transform.position.y, 3);
            Assert.Equal(10 + i, manager.sandwich[i].spriteRenderer.sortingOrder);
        }
    }

    [Fact]
    public void ZuzuButtonGoesThroughTheCategoriesThenWrapsAndWins()
    {
        SandwichManager manager = Start();
        Stack("wheat");
        Stack("ham");
        Play.Do("click ZuzuButton");
        // Each click advances currentCategory; the first click sets it to 1, which shows Cheese
        // and hides Ham.
        Assert.Equal(1, manager.currentCategory);
        Assert.True(GameObject.Find("Cheese") != null && GameObject.Find("Ham") == null);
        Assert.False(GameManager.canPlay);
        // Play stays off until ChefZuzu's ToIdleTalk trigger plays his line and 1.6 s pass, and
        // the button then stays hidden until the next item is stacked.
        Play.Do("trigger ChefZuzu ToIdleTalk");
        Assert.True(Play.Printed("[audio] ChefZuzu plays zuzu_sandwich_ham"));
        Play.Do("wait 1.6");
        Assert.True(GameManager.canPlay);
        Assert.True(GameObject.Find("ZuzuButton") == null);

        Stack("swiss");
        Play.Do("click ZuzuButton", "trigger ChefZuzu ToIdleTalk", "wait 1.6");
        Assert.True(Play.Printed("[audio] ChefZuzu plays zuzu_sandwich_cheese"));
        Assert.True(GameObject.Find("Lettuce") != null);
        Stack("pickle");
        Assert.False(Play.Printed("[audio] Fanfare"));
        // Once the last category has been reached, the next click wraps the sandwich instead. The
        // top keeps wheat_top, the wrapping sound and animation start within 1.2 s, and the
        // fanfare and Mo's win follow by 2.5 s.
        Play.Do("click ZuzuButton", "wait 1.2");
        Assert.Equal("wheat_top", manager.sandwichTop.spriteRenderer.sprite.name);
        Assert.True(Play.Printed("plays sandwich_wrapping"));
        Assert.True(Play.Get<BoneAnimation>("ChefZuzu").IsPlaying("zuzu_sandwich_wrap01"));
        Play.Do("wait 1.3");
        Assert.True(Play.Printed("[audio] Fanfare plays fanfare"));
        Assert.True(Play.Get<BoneAnimation>("Mo").IsPlaying("mo_sandwich_win01"));
    }

    [Fact]
    public void ItemLetGoOffTheStackDisappears()
    {
        SandwichManager manager = Start();
        // Let go at (0, 3), away from the stack, the roll is hidden within about 1 s and destroyed
        // by 2 s, and it never enters the sandwich list.
        SandwichItem item = (SandwichItem)Play.Drag(Play.Position("Spawn_roll"), new Vector3(0, 3, 0));
        Play.Do("wait 1.02");
        Assert.False(item.spriteRenderer.enabled);
        Play.Do("wait 1");
        Assert.True(item == null);
        Assert.Empty(manager.sandwich);
    }

    [Fact]
    public void FadingItemTouchedAgainStopsFadingAndCanBeStacked()
    {
        SandwichManager manager = Start();
        SandwichItem item = (SandwichItem)Play.Drag(Play.Position("Spawn_roll"), new Vector3(0, 3, 0));
        Play.Do("wait 0.5");
        // Grabbed again halfway through its fade and dropped on the stack, the roll keeps its
        // renderer on and becomes the bread.
        Play.Drag(new Vector3(0, 3, 0), stack);
        Play.Do("trigger Mo ToTalking", "wait 2");
        Assert.True(item.spriteRenderer.enabled);
        Assert.Same(item, manager.sandwich[0]);
    }

    [Fact]
    public void BagOfAPastCheckoutTakesNoZuzuButtonClick()
    {
        // checkout_game is loaded and run before the sandwich level, and the later ZuzuButton
        // click must not print Bag Press.
        Play.Level("checkout_game");
        Play.Do("wait 0.02");
        Start();
        Stack("wheat");
        Play.Do("click ZuzuButton");
        Assert.False(Play.Printed("Bag Press"));
    }
}
