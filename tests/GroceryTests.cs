/*
 * Drives the grocery level through the Play harness: each test loads the scene, usually starts the
 * game, then drags a vegetable from its stand onto one of four drop slots and checks printed audio
 * lines, animation states and the static GameManager.canPlay flag. Each slot carries the food name
 * it accepts, and that name picks the matching stand "Stand_<food>". Timed waits step the game
 * forward, so that delayed effects such as item removal, Mo's speech and the wrong-item slide and
 * fade can be checked just before and just after they happen.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GroceryTests
{
    /// <summary>
    /// Loads the level, lets one 0.02 s wait pass, then calls StartGame and returns the
    /// GroceryManager object. The layout test loads the level without calling this.
    /// </summary>
    static GroceryManager Start()
    {
        Play.Level("grocery_game");
        Play.Do("wait 0.02", "call GroceryManager StartGame");
        return Play.Get<GroceryManager>("GroceryManager");
    }

    /// <summary>
    /// Looks up Slot1 to Slot4 afresh on every call, so index 0 is always Slot1.
    /// </summary>
    static List<DropPoint> Slots()
    {
        List<DropPoint> slots = new List<DropPoint>();
        for (int i = 1; i <= 4; i++) slots.Add(Play.Get<DropPoint>("Slot" + i));
        return slots;
    }

    [Fact]
    public void SlotsShowDistinctVegetableOutlines()
    {
        Play.Level("grocery_game");
        Play.Do("wait 0.02");
        List<string> names = Slots().ConvertAll(x => x.foodName);
        Assert.Equal(4, new HashSet<string>(names).Count);
        // Each slot's outline sprite is named after the food it accepts, and no slot starts
        // filled.
        Assert.All(Slots(), x => Assert.Equal(x.foodName, x.spriteRenderer.sprite.name));
        Assert.All(Slots(), x => Assert.False(x.isFilled));
    }

    [Fact]
    public void VegetableDroppedOnItsSlotFillsItAndMoNamesIt()
    {
        Start();
        DropPoint slot = Slots()[0];
        // Drag returns the object it moved, which here is the FoodItem spawned from the stand.
        FoodItem food = (FoodItem)Play.Drag(Play.Position("Stand_" + slot.foodName), slot.transform.position);
        Assert.True(Play.Printed("[audio] Poppy plays poppy_" + slot.foodName));
        Assert.False(Play.Get<USSequencer>("OpeningSequence").IsPlaying);
        Assert.True(slot.isFilled);
        Assert.Same(food.spriteRenderer.sprite, slot.spriteRenderer.sprite);
        Play.Do("wait 0.02");
        // Unity's overloaded == reports a destroyed object as null, so this shows the dropped item
        // was destroyed within 0.02 s.
        Assert.True(food == null);
        Assert.False(GameManager.canPlay);
        Play.Do("trigger Mo ToTalking");
        // Mo speaks the Spanish name that Translator gives for the current territory.
        Assert.True(Play.Printed("[audio] Mo plays mo_" + Translator.GetSpanishFromEnglish(slot.foodName)));
        // canPlay is still false 1.4 s after the trigger and true by 1.6 s, so the speech ends
        // between those two times.
        Play.Do("wait 1.4");
        Assert.False(GameManager.canPlay);
        Play.Do("wait 0.2");
        Assert.True(GameManager.canPlay);
    }

    [Fact]
    public void TouchingAFilledSlotHasMoNameItAndTheNextStandTapStillSpawns()
    {
        Start();
        DropPoint slot = Slots()[0];
        Play.Drag(Play.Position("Stand_" + slot.foodName), slot.transform.position);
        Play.Do("trigger Mo ToTalking", "wait 1.6");
        // Pressing and releasing on an already filled slot starts Mo's toTalking animation again
        // and blocks play.
        Play.Do(Pointer.At("press", slot.transform.position), "release");
        Assert.False(GameManager.canPlay);
        Assert.True(Play.Get<SmoothMoves.BoneAnimation>("Mo").IsPlaying("mo_findVeggies_idle_toTalking01"));
        Play.Do("trigger Mo ToTalking", "wait 1.6");
        Assert.True(GameManager.canPlay);
        // Once Mo has finished, a press on another stand still spawns an item, which becomes
        // TouchControls' current item.
        Play.Do(Pointer.At("press", Play.Position("Stand_" + Slots()[1].foodName)));
        Assert.IsType<FoodItem>(Play.Get<TouchControls>("GroceryManager").currentItem);
    }

    [Fact]
    public void WrongVegetableSlidesAwayAndDisappears()
    {
        Start();
        DropPoint slot = Slots()[0];
        // Takes the first food in the fixed list that differs from Slot1's food, so the dragged
        // item is always the wrong one.
        string other = System.Array.Find(new[] { "avocado", "broccoli", "carrot", "corn" }, x => x != slot.foodName);
        FoodItem food = (FoodItem)Play.Drag(Play.Position("Stand_" + other), slot.transform.position);
        Assert.False(slot.isFilled);
        Assert.True(Play.Printed("plays food_wrong"));
        Play.Do("wait 1");
        // One second after the drop the item sits 2 units to the right of the slot; the x position
        // is compared to one decimal place.
        Assert.Equal(slot.transform.position.x + 2, food.transform.position.x, 1);
        Assert.True(food.spriteRenderer.enabled);
        // By 2.1 s the sprite is hidden and a sparkle has played, and by 3.1 s the item is
        // destroyed.
        Play.Do("wait 1.1");
        Assert.False(food.spriteRenderer.enabled);
        Assert.True(Play.Printed("plays sparkle"));
        Play.Do("wait 1");
        Assert.True(food == null);
        // No error is printed at any point of the slide, fade and removal.
        Assert.False(Play.Printed("[error]"));

        // Touched mid-slide and dropped wrongly again: only the newer fade runs.
        food = (FoodItem)Play.Drag(Play.Position("Stand_" + other), slot.transform.position);
        Play.Do("wait 0.5");
        Play.Drag(food.transform.position, slot.transform.position);
        // The first drop happened 0.5 + 1.6 = 2.1 s before this check, the time by which a fade
        // had hidden the item above, so a visible sprite here shows the earlier fade did not
        // finish.
        Play.Do("wait 1.6");
        Assert.True(food.spriteRenderer.enabled);
    }

    [Fact]
    public void EverySlotFilledWinsAndNotBefore()
    {
        GroceryManager manager = Start();
        List<DropPoint> slots = Slots();
        for (int i = 0; i < slots.Count; i++)
        {
            // The fanfare is checked before every drop, so it must not sound until the fourth slot
            // is filled.
            Assert.False(Play.Printed("[audio] Fanfare plays fanfare"));
            Play.Drag(Play.Position("Stand_" + slots[i].foodName), slots[i].transform.position);
            Play.Do("trigger Mo ToTalking", "wait 1.6");
        }
        Assert.True(Play.Printed("[audio] Fanfare plays fanfare"));
        Assert.True(Play.Get<SmoothMoves.BoneAnimation>("Poppy").IsPlaying("poppy_findVeggies_win01"));
        Assert.True(Play.Get<SmoothMoves.BoneAnimation>("Mo").IsPlaying("mo_findVeggies_win01"));
        // On the win, the spawn points and the pause menu are gone from the scene.
        Assert.True(GameObject.Find("SpawnPoints") == null);
        Assert.True(GameObject.Find("PauseMenu") == null);
    }
}
