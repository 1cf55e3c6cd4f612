// The sandwich, checkout and puzzle levels that the host can build.
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;
using static Host.Scene;

namespace Host
{
    public static partial class Levels
    {
        /// <summary>Bones under an object, "Root/a/b" making Root, then a under it, then b.</summary>
        static GameObject Bones(GameObject go, string path)
        {
            // Each step looks for an existing child with that name first and creates one only if
            // none is found. Calling this twice with the same path makes no duplicates.
            foreach (string bone in path.Split('/'))
            {
                Transform child = go.transform.Find(bone);
                go = child != null ? child.gameObject : Obj(bone, go);
            }
            // The deepest object on the path is returned. BuildCheckoutGame uses that to get "cart
            // foreground".
            return go;
        }

        static readonly string[] breads = { "wheat", "roll", "baguette" };
        /// <summary>
        /// The three filling rows line up with categoryNames "Ham", "Cheese", "Lettuce" and with
        /// the first three zuzu sounds.
        /// </summary>
        static readonly string[][] fillings = { new[] { "ham", "chicken", "roastbeef" }, new[] { "cheddar", "swiss", "provolone" }, new[] { "lettuce", "pickle", "tomato" } };

        static void BuildSandwichGame()
        {
            // The manager sits at (0, -3) with a 6 by 2 trigger box around it.
            GameObject managerObject = Obj("SandwichManager", null, 0, -3);
            SandwichManager manager = managerObject.AddComponent<SandwichManager>();
            manager.touchControl = managerObject.AddComponent<TouchControls>();
            manager.boxCollider = managerObject.AddComponent<BoxCollider2D>();
            manager.boxCollider.isTrigger = true;
            manager.boxCollider.size = new Vector2(6, 2);
            Audio(managerObject);
            manager.wrappingClip = Clip("sandwich_wrapping", 1f);
            manager.buttonClip = Clip("zuzu_button", 0.3f);
            // The manager gets maxSandwich 6, sandwichStart 0.5 and stackingDistance 0.2.
            manager.maxSandwich = 6;
            manager.sandwichStart = 0.5f;
            manager.stackingDistance = 0.2f;
            manager.sandwich = new List<SandwichItem>();
            manager.winMenu = WinScreen("checkout_game");
            manager.sequencer = Sequence();
            manager.wrapper = Obj("Wrapper", managerObject).AddComponent<SpriteRenderer>();
            // The glow sprite is created at the scene root, not under the manager, and starts
            // switched off.
            manager.glowSprite = Obj("Glow").AddComponent<SpriteRenderer>();
            manager.glowSprite.enabled = false;

            // The sprite list starts with "base_wrap".
            List<string> sprites = new List<string> { "base_wrap" };
            // The list starts with the three zuzu category sounds. Then each food adds two names,
            // so 12 foods bring it to 27.
            List<string> sounds = new List<string> { "zuzu_sandwich_ham", "zuzu_sandwich_cheese", "zuzu_sandwich_lettuce" };
            foreach (string bread in breads)
            {
                // Each bread adds four sprites. Wheat takes "wheat_top" while the others take
                // "_top_up", for example "roll_top_up".
                sprites.AddRange(new[] { bread + "_full", bread + "_bottom", bread + (bread == "wheat" ? "_top" : "_top_up"), bread + "_top_down" });
            }
            // Each filling adds two sprites, so the list ends with 1 + 12 + 18 = 31 names.
            foreach (string[] category in fillings) foreach (string food in category) sprites.AddRange(new[] { food + "_full", food + "_slice" });
            // The foods come breads first, then the fillings flattened in category order: wheat,
            // roll, baguette, ham, chicken, and so on.
            foreach (string food in System.Linq.Enumerable.Concat(breads, System.Linq.Enumerable.SelectMany(fillings, x => x)))
            {
                sounds.Add("poppy_" + food);
                sounds.Add("mo_" + Spanish(food));
            }
            manager.spritePool = Obj("SpritePool").AddComponent<SpritePool>();
            // Blank is applied in list order, so the pool's sprites follow the order of the names
            // above.
            manager.spritePool.sprites = sprites.ConvertAll(Blank);
            Sounds(sounds);

            GameObject itemObject = Obj("SandwichItem");
            SandwichItem item = Item<SandwichItem>(itemObject, "Sandwich");
            item.canGrab = true;
            item.particles = Obj("Particles", itemObject).AddComponent<ParticleSystem>();
            item.hideTime = 1f;
            item.destroyTime = 1f;
            item.originSpeed = 2f;
            item.sparkleClip = Clip("sparkle", 0.5f);
            // All spawners below share this single prefab as their item.
            Engine.MakePrefab(itemObject);

            GameObject breadHolder = Obj("Breads");
            // Bread spawners sit at x -8, -6.5 and -5.
            for (int i = 0; i < breads.Length; i++) Spawner(breads[i], true, breadHolder, -8 + 1.5f * i, item);
            manager.categories = new List<GameObject>();
            string[] categoryNames = { "Ham", "Cheese", "Lettuce" };
            for (int c = 0; c < fillings.Length; c++)
            {
                GameObject category = Obj(categoryNames[c]);
                // Every category places its three spawners at the same x values, 4, 5.5 and 7.
                // Each category has its own holder object, and that holder is what
                // manager.categories collects.
                for (int i = 0; i < fillings[c].Length; i++) Spawner(fillings[c][i], false, category, 4 + 1.5f * i, item);
                manager.categories.Add(category);
            }

            // The bread top starts at (-1, 2), with its glow switched off.
            GameObject topObject = Obj("BreadTop", null, -1, 2);
            SandwichTop top = Item<SandwichTop>(topObject);
            top.glowSprite = Obj("TopGlow", topObject).AddComponent<SpriteRenderer>();
            top.glowSprite.enabled = false;
            top.glowSpeed = 1f;
            top.startGlowScale = 1f;
            top.additionalGlowScale = 0.2f;
            top.followDistance = 0.2f;
            manager.sandwichTop = top;

            ZuzuSandwich zuzu = Character<ZuzuSandwich>("ChefZuzu", "zuzu_sandwich", null, 5, 2);
            // This call makes sure the bone chain exists on Zuzu. The object it returns is not
            // used here.
            Bones(zuzu.gameObject, "Root/right arm/right hand/holding object");
            zuzu.sandwichLine1 = Clip("zuzu_sandwich_line1", 2f);
            manager.zuzuCharacter = zuzu;
            GameObject button = Obj("ZuzuButton");
            button.AddComponent<TouchButton>();
            button.AddComponent<ZuzuButton>();
            button.AddComponent<BoxCollider>();
            manager.zuzuButton = button.AddComponent<UILabel>();
            manager.moCharacter = Character<MoSandwich>("Mo", "mo_sandwich", null, -7, 2);
            manager.poppyCharacter = Character<PoppySandwich>("Poppy", "poppy_sandwich", null, -4, 2);
        }

        static void Spawner(string food, bool isBread, GameObject holder, float x, SandwichItem item)
        {
            // Every spawner is placed at y -4, and only x changes.
            SandwichSpawn spawn = Item<SandwichSpawn>(Obj("Spawn_" + food, holder, x, -4));
            spawn.canGrab = true;
            spawn.foodName = food;
            spawn.isBread = isBread;
            spawn.sandwichItem = item;
            spawn.spawnClip = Clip("spawn", 0.3f);
        }

        /// <summary>
        /// There are 13 names. The pixel sprites and the sounds below both follow this order.
        /// </summary>
        static readonly string[] checkoutFoods = { "apple", "banana", "coconut", "cucumber", "lemon", "mango", "onion", "orange", "peach", "plum", "sandwich", "salad", "tomato" };

        /// <summary>
        /// Each call makes a new "Puff" prefab with its own audio source and clip.
        /// </summary>
        static CheckoutParticles Puff()
        {
            GameObject go = Obj("Puff");
            CheckoutParticles puff = go.AddComponent<CheckoutParticles>();
            puff.audioClip = Clip("puff", 0.5f);
            Audio(go);
            Engine.MakePrefab(go);
            return puff;
        }

        static void BuildCheckoutGame()
        {
            GameObject managerObject = Obj("CheckoutManager");
            CheckoutManager manager = managerObject.AddComponent<CheckoutManager>();
            manager.touchControl = managerObject.AddComponent<TouchControls>();
            // The manager gets a startPos of (-1, 0.5, 0) and a spacing of 0.5.
            manager.startPos = new Vector3(-1, 0.5f, 0);
            manager.spacing = 0.5f;
            manager.winMenu = WinScreen("puzzle_game");
            manager.pauseMenu = Pause();
            manager.sequence = Sequence();

            GameObject itemObject = Obj("CheckoutItem");
            CheckoutItem item = Item<CheckoutItem>(itemObject, "Food");
            item.originalScale = 1f;
            item.destroyTime = 2f;
            item.touchClip = Clip("item_touch", 0.3f);
            // The puff is attached before the item becomes a prefab.
            item.checkoutParticle = Puff();
            Engine.MakePrefab(itemObject);
            manager.originalItem = item;

            PoppyCheckout poppy = Character<PoppyCheckout>("PoppyCat_Checkout", "poppy_checkout", null, -6, -2);
            // The cart foreground bone is shifted to local (1, 0, 0). Later it becomes the bag's
            // cartParent.
            GameObject cart = Bones(poppy.gameObject, "Root/cart/cart foreground");
            cart.transform.localPosition = new Vector3(1, 0, 0);
            // Walking and the cart each get their own audio source on Poppy's object.
            poppy.walkAudio = Audio(poppy.gameObject, Clip("poppy_walk"));
            poppy.cartAudio = Audio(poppy.gameObject, Clip("poppy_cart"));
            // The US and UK fields share each clip.
            poppy.line1 = poppy.ukLine1 = Clip("poppy_checkout_line1", 2f);
            poppy.line2 = poppy.ukLine2 = Clip("poppy_checkout_line2", 2f);
            poppy.line3 = poppy.ukLine3 = Clip("poppy_checkout_line3", 2f);
            MoCheckout mo = Character<MoCheckout>("Mo", "mo_checkout", null, 7, -1);
            mo.line1 = mo.ukLine1 = Clip("mo_checkout_line1", 2f);
            mo.walkClip = Clip("mo_walk");
            mo.canPlay = true;
            GameObject owlObject = Obj("Owl", null, 5, 0);
            OwlCheckout owl = owlObject.AddComponent<OwlCheckout>();
            owl.boneAnimation = owlObject.AddComponent<BoneAnimation>();
            owl.line1 = Clip("owl_line1", 2f);
            owl.scanClip = Clip("owl_scan", 0.5f);
            Audio(owlObject);

            GameObject screenObject = Obj("ComputerScreen", null, 5, 2);
            ComputerScreen screen = screenObject.AddComponent<ComputerScreen>();
            screen.computerSprite = Obj("Screen", screenObject).AddComponent<SpriteRenderer>();
            screen.textSprites = new List<Sprite> { Blank("text_checkout") };
            // One pixel sprite is made per food, giving 13 in checkoutFoods order.
            screen.pixelSprites = new List<Sprite>(System.Array.ConvertAll(checkoutFoods, x => Blank("pixel_" + x)));

            GameObject beltObject = Obj("ConveyorBelt", null, 2, 0);
            ConveyorBelt belt = beltObject.AddComponent<ConveyorBelt>();
            BoxCollider2D beltBox = beltObject.AddComponent<BoxCollider2D>();
            beltBox.isTrigger = true;
            // With its centre at x 2, a 6-wide box spans x from -1 to 5. Both the belt's
            // triggerPosition and the trigger object below are at x 4.
            beltBox.size = new Vector2(6, 1);
            belt.conveyorSpeed = 2f;
            belt.yPosition = 0f;
            belt.triggerPosition = 4f;
            belt.moveItems = new List<CheckoutItem>();
            GameObject triggerObject = Obj("ConveyorTrigger", null, 4, 0);
            triggerObject.AddComponent<ConveyorTrigger>().belt = belt;
            // The trigger object uses a 3D collider, while the belt itself uses a 2D one.
            triggerObject.AddComponent<BoxCollider>().isTrigger = true;

            CartSpawner spawner = Item<CartSpawner>(Obj("Cart", null, -5, -3));
            spawner.canGrab = true;
            // The cart at (-5, -3) has its collider widened to 3 by 2.
            spawner.boxCollider.size = new Vector2(3, 2);
            spawner.checkoutItem = item;
            Obj("CheckoutSpawn").AddComponent<CheckoutSpawn>().localPosition = new Vector3(0, -0.5f, 0);
            GameObject bagObject = Obj("Bag", null, 5.67f, 0);
            CheckoutBag bag = bagObject.AddComponent<CheckoutBag>();
            bagObject.AddComponent<BoxCollider>();
            bag.cartParent = cart;
            bag.foreground = Obj("BagFront", bagObject).AddComponent<SpriteRenderer>();
            bag.background = Obj("BagBack", bagObject).AddComponent<SpriteRenderer>();
            // Both bag sprites start switched off.
            bag.foreground.enabled = bag.background.enabled = false;

            List<string> sounds = new List<string>();
            foreach (string food in checkoutFoods)
            {
                sounds.Add("poppy_" + food);
                sounds.Add("mo_" + Spanish(food));
            }
            Sounds(sounds);
        }

        static void BuildPuzzleGame()
        {
            GameObject managerObject = Obj("PuzzleGame");
            GameManager manager = managerObject.AddComponent<GameManager>();
            manager.touchControl = managerObject.AddComponent<TouchControls>();
            // One win screen and one puff prefab are made here and shared by all four pieces.
            WinMenu win = WinScreen("menu", true);
            CheckoutParticles puff = Puff();
            for (int i = 0; i < 4; i++)
            {
                // x = -6 + 4 * i puts the pieces at -6, -2, 2 and 6, all at y -3.
                PuzzlePiece piece = Item<PuzzlePiece>(Obj("Piece" + (i + 1), null, -6 + 4 * i, -3));
                piece.puzzleNum = i;
                piece.originalScale = 1f;
                piece.moveSpeed = 2f;
                piece.pickupClip = Clip("piece_pickup", 0.3f);
                piece.dropClip = Clip("piece_drop", 0.3f);
                piece.sparkleClip = Clip("sparkle", 0.5f);
                piece.wrongClip = Clip("piece_wrong", 0.3f);
                piece.checkoutParticles = puff;
                // i % 2 picks the column and i / 2 (integer division) picks the row. i = 0 gives
                // (-1.5, 2.5), 1 gives (1.5, 2.5), 2 gives (-1.5, -0.5) and 3 gives (1.5, -0.5): a
                // 2 by 2 grid.
                GameObject slotObject = Obj("Slot" + (i + 1), null, -1.5f + (i % 2) * 3, 2.5f - (i / 2) * 3);
                PuzzleDrop slot = slotObject.AddComponent<PuzzleDrop>();
                BoxCollider2D box = slotObject.AddComponent<BoxCollider2D>();
                box.isTrigger = true;
                // Slot i has the same puzzleNum as piece i and holds that piece.
                slot.puzzleNum = i;
                slot.puzzlePiece = piece;
                slot.winMenu = win;
            }
        }
    }
}
