// The game levels that the host can build, US and UK ("uk_" names), each with the win screen.
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;
using static Host.Scene;

namespace Host
{
    public static partial class Levels
    {
        /// <summary>
        /// Each game is registered under two keys, the plain name and the same name with "uk_" in
        /// front, and both keys point to the same builder. The builder is therefore not told which
        /// key loaded it. The UK choice of the next level is made from Translator.currentTerritory
        /// in WinScreen.
        /// </summary>
        static void RegisterGames()
        {
            // The empty prefix gives the US keys, such as "basket_game". "uk_" gives the UK keys,
            // such as "uk_basket_game".
            foreach (string prefix in new[] { "", "uk_" })
            {
                Engine.levels[prefix + "basket_game"] = BuildBasketGame;
                Engine.levels[prefix + "grocery_game"] = BuildGroceryGame;
                Engine.levels[prefix + "sandwich_game"] = BuildSandwichGame;
                Engine.levels[prefix + "checkout_game"] = BuildCheckoutGame;
                Engine.levels[prefix + "puzzle_game"] = BuildPuzzleGame;
            }
        }

        /// <summary>
        /// Sound names are built from the Translator's Spanish word for an English food. The
        /// builders add each one right after the English sound for the same food.
        /// </summary>
        static string Spanish(string food) { return Translator.GetSpanishFromEnglish(food); }

        /// <summary>The win screen; the replay button and the flip's end are `call WinMenu Reset`
        /// and `call WinMenu FinishFlipGraphic`.</summary>
        static WinMenu WinScreen(string nextLevel, bool isPuzzleGame = false)
        {
            // Every part of the win screen below is created with go as its parent, so the whole
            // screen hangs under this one "WinMenu" object.
            GameObject go = Obj("WinMenu");
            WinMenu win = go.AddComponent<WinMenu>();
            // In UkCastillian territory the key gets "uk_" in front. For example,
            // WinScreen("grocery_game") gives "uk_grocery_game" there and "grocery_game" in any
            // other territory.
            win.nextLevel = (Translator.currentTerritory == Translator.Territory.UkCastillian ? "uk_" : "") + nextLevel;
            win.isPuzzleGame = isPuzzleGame;
            win.tween = go.AddComponent<UIPlayTween>();
            win.tween.tweenTarget = Obj("WinTween", go);
            win.tween.tweenTarget.AddComponent<UITweener>();
            // The tween target is made inactive right after it is set up, so it stays hidden when
            // the level is built.
            win.tween.tweenTarget.SetActive(false);
            GameObject bones = Obj("WinAnimation", go);
            win.boneAnimation = bones.AddComponent<BoneAnimation>();
            win.boneAnimation.clip = "win_screen01";
            win.boneAnimation.mRenderer = bones.AddComponent<SkinnedMeshRenderer>();
            // The bone animation's renderer, the label, the sprite and the replay button are all
            // switched off here and below, so none of the win screen shows when the level starts.
            win.boneAnimation.mRenderer.enabled = false;
            win.winLabel = Obj("WinLabel", go).AddComponent<UILabel>();
            win.winLabel.gameObject.SetActive(false);
            win.winSprite = Obj("WinSprite", go).AddComponent<SpriteRenderer>();
            win.winSprite.enabled = false;
            win.replayButton = Obj("ReplayButton", go).AddComponent<UI2DSprite>();
            win.replayButton.gameObject.SetActive(false);
            win.winSplash = Obj("WinSplash", go).AddComponent<Animation>();
            // The three sayings and the three voice clips on the next line are listed in the same
            // order: "Great job!" with vo_great_job, and so on.
            win.winSayings = new[] { "Great job!", "Well done!", "You did it!" };
            win.sounds = new List<AudioClip> { Clip("vo_great_job", 1.2f), Clip("vo_well_done", 1.2f), Clip("vo_you_did_it", 1.2f) };
            // The voice source gets no clip here. Fanfare and applause each get their own source
            // with its clip already set.
            win.vo = Audio(Obj("WinVoice", go));
            win.fanFare = Audio(Obj("Fanfare", go), Clip("fanfare", 2f));
            win.applause = Audio(Obj("Applause", go), Clip("applause", 3f));
            return win;
        }

        static PauseMenu Pause() { return Obj("PauseMenu").AddComponent<PauseMenu>(); }

        /// <summary>
        /// Every game builder uses the default name, so each game scene has exactly one
        /// "OpeningSequence".
        /// </summary>
        static USSequencer Sequence(string name = "OpeningSequence") { return Obj(name).AddComponent<USSequencer>(); }

        static SoundPool Sounds(List<string> names)
        {
            SoundPool pool = Obj("SoundPool").AddComponent<SoundPool>();
            // ConvertAll keeps the order and count of names, so clip i is always made from
            // names[i].
            pool.sounds = names.ConvertAll(x => Clip(x, 1.5f));
            return pool;
        }

        /// <summary>A draggable item's parts: a sprite child, its box collider and an audio source.</summary>
        static T Item<T>(GameObject go, string tag = "Untagged") where T : TouchItem
        {
            T item = go.AddComponent<T>();
            // The builders pass "Food" for grocery and checkout items and "Sandwich" for sandwich
            // items. Every other item keeps "Untagged".
            go.tag = tag;
            item.spriteRenderer = SpriteChild(go);
            item.spriteTransform = item.spriteRenderer.transform;
            // The collider goes on go itself, not on the sprite child.
            item.boxCollider = go.AddComponent<BoxCollider2D>();
            item.growScale = 1.2f;
            item.shakeSpeed = 40f;
            item.shakeAngle = 10f;
            // The audio source is added inside Item, so later code can read it from the finished
            // item; the grocery slots do this with slot.audio.
            Audio(go);
            return item;
        }

        static BoxCollider2D Trigger(string name, float x, float y, float width, float height)
        {
            BoxCollider2D box = Obj(name, null, x, y).AddComponent<BoxCollider2D>();
            // Because isTrigger is set, the box reports overlaps but does not block movement.
            box.isTrigger = true;
            box.size = new Vector2(width, height);
            return box;
        }

        static void BuildBasketGame()
        {
            GameObject managerObject = Obj("PickFruitManager");
            PickFruitManager manager = managerObject.AddComponent<PickFruitManager>();
            // One TouchControls component is stored in both manager fields.
            manager.touchControls = manager.touchControl = managerObject.AddComponent<TouchControls>();
            manager.pickFruits = new List<PickFruit>();
            manager.minDistance = 1.5f;
            BoxCollider bounds = Obj("FruitBounds", null, 0, 0.5f).AddComponent<BoxCollider>();
            // With its centre at (0, 0.5), a 12 by 3 box spans x from -6 to 6 and y from -1 to 2.
            bounds.size = new Vector3(12, 3, 1);
            manager.fruitBounds = bounds;
            manager.winMenu = WinScreen("grocery_game");
            manager.pauseMenu = Pause();
            manager.openingSequence = Sequence();

            GameObject fruitObject = Obj("Fruit");
            PickFruit fruit = Item<PickFruit>(fruitObject);
            fruit.moveSpeed = 2f;
            fruit.canMove = true;
            fruit.touchClip = Clip("fruit_touch", 0.3f);
            fruit.wrongClip = Clip("fruit_wrong", 0.5f);
            // The fruit is built once and made a prefab. The manager keeps it as
            // originalPickFruit, the template it copies.
            Engine.MakePrefab(fruitObject);
            manager.originalPickFruit = fruit;

            manager.baskets = new List<Basket>();
            for (int i = 0; i < 3; i++)
            {
                // x = -4 + 4 * i puts the three baskets at x -4, 0 and 4, all at y -3.
                GameObject go = Obj("Basket" + (i + 1), null, -4 + 4 * i, -3);
                Basket basket = go.AddComponent<Basket>();
                basket.fruitCount = 3;
                basket.startingPosition = new Vector3(0, 0.5f, 0);
                basket.frontBasketRenderer = Obj("Front", go).AddComponent<SpriteRenderer>();
                basket.backBasketRenderer = Obj("Back", go).AddComponent<SpriteRenderer>();
                basket.fruitFillRenderer = Obj("Fill", go).AddComponent<SpriteRenderer>();
                basket.fruitSprites = new List<Sprite>();
                basket.animator = go.AddComponent<Animator>();
                basket.basketAudio = Audio(go);
                basket.congratsSound = Clip("basket_congrats", 1f);
                basket.wrongSound = Clip("basket_wrong", 0.5f);
                manager.baskets.Add(basket);
            }

            PoppyBasket poppy = Character<PoppyBasket>("Poppy", "poppy_fruitstand", null, 7, -2);
            // The main audio is the character's own audio source. The walk sound gets a separate
            // source with its clip already set.
            poppy.mainAudio = poppy.audio;
            poppy.walkAudio = Audio(poppy.gameObject, Clip("poppy_walk", 1f));
            poppy.cartClip = Clip("poppy_cart", 2f);
            // The US and UK fields get the same clip.
            poppy.line1 = poppy.ukLine1 = Clip("poppy_whats_wrong", 2f);
            poppy.line2 = poppy.ukLine2 = Clip("poppy_lets_help", 2f);
            manager.poppyCharacter = poppy;
            manager.moCharacter = Character<MoBasket>("Mo", "mo_fruitstand", null, -7, 0);
            manager.moCharacter.line1 = manager.moCharacter.ukLine1 = Clip("mo_line1", 2f);
            manager.almaCharacter = Character<AlmaBasket>("Alma", "alma_fruitstand", null, 0, 2);
            manager.almaCharacter.line1 = Clip("alma_line1", 2f);
            manager.almaCharacter.sweepClip = Clip("alma_sweep", 1f);
            EgbertBasket egbert = Character<EgbertBasket>("Egbert", "egbert_fruitstand", null, 0, -1);
            // Egbert holds the three baskets in the order they were created, left to right.
            egbert.basket1 = manager.baskets[0];
            egbert.basket2 = manager.baskets[1];
            egbert.basket3 = manager.baskets[2];
            manager.egbertCharacter = egbert;
            // (4, -3) is the spot of the third basket (i = 2 gives -4 + 8 = 4), whose front and
            // fill renderers the popup is given below.
            PopupEgbertBasket popup = Character<PopupEgbertBasket>("PopupEgbert", "egbert_basket", null, 4, -3);
            popup.popupClip = Clip("egbert_popup", 0.5f);
            popup.line1 = Clip("egbert_basket_line1", 2f);
            popup.skinnedMesh = popup.gameObject.AddComponent<SkinnedMeshRenderer>();
            popup.basketFront = manager.baskets[2].frontBasketRenderer;
            popup.basketContents = manager.baskets[2].fruitFillRenderer;
            manager.basketEgbertCharacter = popup;

            // The floor trigger is 30 wide and sits at y -9, below the play area.
            Trigger("Floor", 0, -9, 30, 1).gameObject.AddComponent<Floor>();
            // This trigger gets no script of its own.
            Trigger("PoppyBasket", 8, -3, 2, 2);
            List<string> sounds = new List<string>();
            // Each fruit adds two names, "poppy_" plus the English word and then the Spanish word,
            // so nine fruits give 18 names.
            foreach (string f in new[] { "apple", "orange", "banana", "pineapple", "plum", "coconut", "lemon", "peach", "mango" })
            {
                sounds.Add("poppy_" + f);
                sounds.Add(Spanish(f));
            }
            Sounds(sounds);
        }

        /// <summary>
        /// The position of each name sets its stand's x in the grocery game. There are 12
        /// vegetables.
        /// </summary>
        static readonly string[] vegetables = { "avocado", "broccoli", "carrot", "corn", "cucumber", "eggplant", "lettuce", "onion", "potato", "pumpkin", "radish", "tomato" };

        static void BuildGroceryGame()
        {
            GameObject managerObject = Obj("GroceryManager");
            GroceryManager manager = managerObject.AddComponent<GroceryManager>();
            manager.touchControl = managerObject.AddComponent<TouchControls>();
            manager.winMenu = WinScreen("sandwich_game");
            manager.pauseMenu = Pause();
            manager.sequence = Sequence();
            // The grocery game uses the sandwich game's Poppy and Mo types.
            manager.poppyCharacter = Character<PoppySandwich>("Poppy", "poppy_findVeggies", null, -7, -2);
            manager.moCharacter = Character<MoSandwich>("Mo", "mo_findVeggies", null, 7, -2);

            GameObject foodObject = Obj("FoodItem");
            FoodItem food = Item<FoodItem>(foodObject, "Food");
            food.canGrab = food.canMove = true;
            food.destroyTime = 2f;
            food.originSpeed = 5f;
            food.particles = Obj("Particles", foodObject).AddComponent<ParticleSystem>();
            food.sparkleClip = Clip("sparkle", 0.5f);
            food.wrongClip = Clip("food_wrong", 0.5f);
            food.touchClip = Clip("food_touch", 0.3f);
            // The single food template is made a prefab. All twelve stands below share it.
            Engine.MakePrefab(foodObject);

            manager.dropPoints = new List<DropPoint>();
            for (int i = 0; i < 4; i++)
            {
                // x = -4.5 + 3 * i puts the four slots at -4.5, -1.5, 1.5 and 4.5, all at y 2.
                GameObject go = Obj("Slot" + (i + 1), null, -4.5f + 3 * i, 2);
                DropPoint slot = Item<DropPoint>(go);
                slot.canGrab = true;
                // Item gave the slot an ordinary collider. Turning it into a trigger lets food
                // pass into the slot instead of bouncing off.
                slot.boxCollider.isTrigger = true;
                slot.distance = 1.5f;
                // This is the source that Item added with Audio(go).
                slot.audioSource = slot.audio;
                slot.congratsSound = Clip("slot_congrats", 1f);
                slot.wrongSound = Clip("slot_wrong", 0.5f);
                manager.dropPoints.Add(slot);
            }

            manager.spawnPointHolder = Obj("SpawnPoints");
            List<string> sounds = new List<string>();
            for (int i = 0; i < vegetables.Length; i++)
            {
                // x = -8.25 + 1.5 * i runs from -8.25 for the first vegetable to 8.25 for the
                // twelfth, evenly around 0. The stands sit under the spawn point holder.
                GameObject go = Obj("Stand_" + vegetables[i], manager.spawnPointHolder, -8.25f + 1.5f * i, -3);
                GrocerySpawn stand = go.AddComponent<GrocerySpawn>();
                stand.canGrab = true;
                stand.foodName = vegetables[i];
                stand.gameManager = manager;
                stand.foodItem = food;
                stand.touchClip = Clip("stand_touch", 0.3f);
                // A stand is not built with Item, so it gets its collider and audio source here by
                // hand.
                go.AddComponent<BoxCollider2D>();
                Audio(go);
                // Each vegetable adds a Poppy English name and a Mo Spanish name, so 12 vegetables
                // give 24 names.
                sounds.Add("poppy_" + vegetables[i]);
                sounds.Add("mo_" + Spanish(vegetables[i]));
            }
            Sounds(sounds);
        }
    }
}
