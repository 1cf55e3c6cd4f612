/*
 * Plays the checkout level through the Play driver: five foods sit in a cart, a drag drops one on
 * the conveyor belt, the owl scans it, the screen shows it, Mo says its Spanish name, and five
 * scans win. Start loads the level, plays the opening events by hand and calls StartGame. Cart
 * collects the foods on hand, and Scan waits out one full cycle of belt, owl grab and Mo's line
 * before the next drag. Other tests check that the owl takes one item at a time, Poppy's second
 * line, items let go off the belt, and foods spawned by tapping the cart.
 */
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;
using Xunit;

public class CheckoutTests
{
    static CheckoutManager Start()
    {
        Play.Level("checkout_game");
        // The opening sequence's events: Mo's line, then the game starts.
        Play.Do("wait 0.02", "call Mo SayLine1", "wait 2.1", "call CheckoutManager StartGame");
        return CheckoutManager.Singleton;
    }

    /// <summary>
    /// Lists every active object tagged Food in Engine.objects order, oldest first, so the last
    /// entry is the newest food.
    /// </summary>
    static List<CheckoutItem> Cart()
    {
        List<CheckoutItem> items = new List<CheckoutItem>();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Food")) items.Add(go.GetComponent<CheckoutItem>());
        return items;
    }

    /// <summary>
    /// The world point on the conveyor belt where every drag drops its item.
    /// </summary>
    static readonly Vector3 belt = new Vector3(1, 0, 0);

    /// <summary>
    /// One scan cycle: 1.6 seconds for the item to ride to the owl, the owl's Grab and ToIdle
    /// events, then Mo's 1.6-second line and his return to idle.
    /// </summary>
    static void Scan()
    {
        Play.Do("wait 1.6", "trigger Owl Grab", "trigger Owl ToIdle", "trigger Mo ToTalking", "wait 1.6", "trigger Mo ToIdle");
    }

    [Fact]
    public void CartHoldsFiveDistinctFoods()
    {
        Play.Level("checkout_game");
        Play.Do("wait 0.02");
        List<string> foods = Cart().ConvertAll(x => x.foodName);
        Assert.Equal(5, foods.Count);
        Assert.Equal(5, new HashSet<string>(foods).Count);
        Assert.All(Cart(), x => Assert.Equal(x.foodName, x.spriteRenderer.sprite.name));
    }

    [Fact]
    public void ItemOnTheBeltIsScannedShownAndNamedInSpanish()
    {
        CheckoutManager manager = Start();
        // The sequence is started by hand so the test can see the first belt drop stop it.
        manager.sequence.Play();
        // Drag returns the component picked up at the press point, here the first food in the
        // cart; the drop has Poppy name it and puts it on the belt's move list.
        CheckoutItem item = (CheckoutItem)Play.Drag(Cart()[0].transform.position, belt);
        Assert.True(Play.Printed("[audio] PoppyCat_Checkout plays poppy_" + item.foodName));
        Assert.False(manager.sequence.IsPlaying);
        Assert.Contains(item, ConveyorBelt.Singleton.moveItems);
        Play.Do("wait 1.6");
        // With precision 0 both values are rounded to whole numbers; after 1.6 seconds x rounds to
        // 4, the owl refuses pickups, and it plays its scanning animation.
        Assert.Equal(4f, item.transform.position.x, 0);
        Assert.False(OwlCheckout.canPickup);
        Assert.True(Play.Get<BoneAnimation>("Owl").IsPlaying("owl_checkout_scanning01"));

        // Grab destroys the item, so the Unity-style == null holds one frame later, yet the C#
        // object and its foodName stay readable; the screen shows the food's pixel sprite for one
        // second and then the checkout text.
        Play.Do("trigger Owl Grab", "wait 0.02");
        Assert.True(item == null);
        Assert.Equal("pixel_" + item.foodName, Play.Get<SpriteRenderer>("Screen").sprite.name);
        Play.Do("wait 1");
        Assert.Equal("text_checkout", Play.Get<SpriteRenderer>("Screen").sprite.name);
        Play.Do("trigger Mo ToTalking");
        Assert.True(Play.Printed("[audio] Mo plays mo_" + Translator.GetSpanishFromEnglish(item.foodName)));
    }

    [Fact]
    public void OwlScansOneItemAtATime()
    {
        Start();
        Play.Drag(Cart()[0].transform.position, belt);
        Play.Do("wait 1.6");
        CheckoutItem second = (CheckoutItem)Play.Drag(Cart()[0].transform.position, belt);
        Play.Do("wait 1");
        // The second item halts at x 1 while the owl holds the first, through Grab and one more
        // second, and moves on only after Mo's line ends and he is back to idle.
        Assert.Equal(1f, second.transform.position.x, 2);
        Play.Do("trigger Owl Grab", "wait 1");
        Assert.Equal(1f, second.transform.position.x, 2);
        Play.Do("trigger Mo ToTalking", "wait 1.6", "trigger Mo ToIdle", "wait 0.5");
        Assert.True(second.transform.position.x > 1.5f);
    }

    [Fact]
    public void FifthScoreWinsAndTheBagGoesOnTheCart()
    {
        Start();
        for (int i = 0; i < 5; i++)
        {
            Assert.False(Play.Printed("[audio] Fanfare plays fanfare"));
            Assert.False(Play.Get<SpriteRenderer>("BagFront").enabled);
            Play.Drag(Cart()[0].transform.position, belt);
            Scan();
        }
        Assert.True(Play.Printed("[audio] Fanfare plays fanfare"));
        Assert.True(Play.Printed("[anim] PoppyCat_Checkout plays poppy_checkout_win01"));
        Assert.True(Play.Printed("[anim] Mo plays mo_checkout_win01"));
        Assert.True(GameObject.Find("PauseMenu") == null);
        Assert.True(Play.Get<SpriteRenderer>("BagFront").enabled);
        Play.Do("click Bag");
        Assert.Same(GameObject.Find("cart foreground").transform, GameObject.Find("Bag").transform.parent);
    }

    [Fact]
    public void PoppySaysHerSecondLineAndGoesBackToIdleOnce()
    {
        Play.Level("checkout_game");
        Play.Do("wait 0.02", "call PoppyCat_Checkout SayLine2", "wait 2.1");
        Assert.True(Play.Printed("[audio] PoppyCat_Checkout plays poppy_checkout_line2"));
        Play.Do("call PoppyCat_Checkout UKSayLine2", "trigger PoppyCat_Checkout ToTalking", "wait 2.1");
        // Splitting the output on the idle-return animation name gives 3 pieces only when the name
        // appears exactly twice: once after SayLine2, and once after UKSayLine2 with its ToTalking
        // trigger.
        Assert.Equal(3, Play.Output.ToString().Split("plays poppy_checkout_talking_toIdle01").Length);
    }

    [Fact]
    public void ItemLeftIdleGoesBackToTheCartWithAPuff()
    {
        Start();
        Play.Do(Pointer.At("press", Cart()[0].transform.position));
        CheckoutItem item = (CheckoutItem)CheckoutManager.Singleton.touchControl.currentItem;
        // Home is read while the item is still in the cart, as the cart's position plus the item's
        // start offset.
        Vector3 home = item.cartParent.position + item.foodStartPosition;
        // Released at (-2, 3), off the belt, the item stays there for 1.9 seconds, then within 0.2
        // more seconds is back home, with a cloned Puff playing its sound.
        Play.Do("move -2 3", "release", "wait 1.9");
        Assert.Equal(3f, item.transform.position.y, 2);
        Play.Do("wait 0.2");
        Assert.Equal(home, item.transform.position);
        Assert.True(Play.Printed("[audio] Puff(Clone) plays puff"));
    }

    [Fact]
    public void CartTapsSpawnTheFoodsInTurn()
    {
        CheckoutManager manager = Start();
        List<string> spawned = new List<string>();
        // Each press at (-6, -3) spawns exactly one more Food object, which is the last in
        // creation order. For the first twelve taps, tap n (from 0) spawns foodItems[n + 1], so
        // the first tap gives foodItems[1]; taps 12 to 14 then give apple, banana and coconut.
        for (int i = 0; i < 15; i++)
        {
            int before = GameObject.FindGameObjectsWithTag("Food").Length;
            // The cart's left edge, clear of the items spawned on its centre.
            Play.Do("press -6 -3", "release");
            GameObject[] food = GameObject.FindGameObjectsWithTag("Food");
            Assert.Equal(before + 1, food.Length);
            spawned.Add(food[food.Length - 1].GetComponent<CheckoutItem>().foodName);
        }
        Assert.Equal(new List<string>(manager.foodItems).GetRange(1, 12), spawned.GetRange(0, 12));
        Assert.Equal(new[] { "apple", "banana", "coconut" }, spawned.GetRange(12, 3));
    }
}
