/*
 * Tests the smaller helpers outside the games: the startup check for the Android expansion file,
 * Translator's word lookups, GA_User.NewUser queueing, MD5 hashing, the frame-by-frame Video
 * component, SpinWheel, props that follow character bones, and the inventory classes that equip,
 * attach and swap items. Most tests reset the harness with Play.Fresh, build minimal GameObjects
 * by hand and step time with waits. Results are read from tagged log lines such as [level], [obb],
 * [error] and [warning], or from component state. Static state such as GA_Queue.items,
 * Translator.currentTerritory and UIItemSlot.heldItem is set or cleared at the start of the tests
 * that rely on it.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class HelperTests
{
    [Fact]
    public void ExpansionFileIsOpenedThenTheMainMenuLoads()
    {
        // When the folder holds the expansion file, MainMenu loads within 0.6 s and no [obb] line
        // is ever printed, so no download is requested.
        Play.Start(android: Path.Combine(System.AppContext.BaseDirectory, "Data", "obb"));
        Play.Do("wait 0.6");
        Assert.True(Play.Printed("[level] loading MainMenu"));
        Assert.False(Play.Printed("[obb]"));
    }

    [Fact]
    public void MissingExpansionFileIsFetchedAndPolledUntilItComes()
    {
        // A new empty folder has no expansion file, so a download is requested and the main menu
        // is held back for at least two seconds.
        string folder = Directory.CreateTempSubdirectory().FullName;
        Play.Start(android: folder);
        Play.Do("wait 2");
        Assert.True(Play.Printed("[obb] the expansion file download was asked for"));
        Assert.False(Play.Printed("[level] loading MainMenu"));
        // A file written later is found by the repeated check, and the menu then loads within
        // another 0.6 s.
        File.WriteAllText(Path.Combine(folder, "main.1.com.example.market.obb"), "OBB");
        Play.Do("wait 0.6");
        Assert.True(Play.Printed("[level] loading MainMenu"));
    }

    [Fact]
    public void UnreadableExpansionFileKeepsTheSceneWithTheLabel()
    {
        // A write-only kernel file: reading it is denied even to root.
        string folder = Directory.CreateTempSubdirectory().FullName;
        // The file name exists, so no download is requested, but reading through the link fails.
        // The failure is printed as a www error, the scene stays with its label, and the menu
        // never loads.
        File.CreateSymbolicLink(Path.Combine(folder, "main.1.com.example.market.obb"), "/sys/bus/pci/rescan");
        Play.Start(android: folder);
        Play.Do("wait 1");
        Assert.True(Play.Printed("[error] www error"));
        Assert.True(GameObject.Find("Label") != null);
        Assert.False(Play.Printed("[level] loading MainMenu"));
    }

    [Fact]
    public void NoExternalStorageShowsTheLabel()
    {
        // A path that does not exist is reported as missing external storage, both in the label
        // text and by not loading the menu.
        Play.Start(android: "/no/such/folder");
        Play.Do("wait 0.1");
        Assert.Equal("External storage is not available!", Play.Get<UILabel>("Label").text);
        Assert.False(Play.Printed("[level] loading MainMenu"));
    }

    [Fact]
    public void DesktopSkipsTheExpansionCheck()
    {
        Play.Fresh(Translator.Territory.UsLatinAmerican);
        // With GooglePlayDownloader.android false, DownloadObbExample prints nothing at all over
        // one second: no check, no download and no level load.
        GooglePlayDownloader.android = false;
        GameObject check = new GameObject("Check");
        check.AddComponent<DownloadObbExample>();
        Play.Do("wait 1");
        Assert.Empty(Play.Output.ToString());
    }

    [Fact]
    public void TranslatorGivesEachTerritorysSpanishAndBack()
    {
        // The territory decides which Spanish word GetSpanishFromEnglish returns. The reverse
        // lookups each use one dialect and return null for a word that is not in that dialect
        // ("papa" resolves only as Latin American), while an unknown English word throws
        // KeyNotFoundException.
        Translator.currentTerritory = Translator.Territory.UsLatinAmerican;
        Assert.Equal("durazno", Translator.GetSpanishFromEnglish("peach"));
        Translator.currentTerritory = Translator.Territory.UkCastillian;
        Assert.Equal("melocoton", Translator.GetSpanishFromEnglish("peach"));
        Assert.Equal("potato", Translator.GetEnglishFromCastillian("patata"));
        Assert.Equal("potato", Translator.GetEnglishFromLatinAmerican("papa"));
        Assert.Null(Translator.GetEnglishFromCastillian("papa"));
        Assert.Null(Translator.GetEnglishFromLatinAmerican("nada"));
        // TrimSpanishText strips the "_spanish" suffix from a name.
        Assert.Equal("apple", Translator.TrimSpanishText("apple_spanish"));
        Assert.Throws<KeyNotFoundException>(() => Translator.GetSpanishFromEnglish("kiwi"));
    }

    [Fact]
    public void NewUserQueuesTheGivenFieldsAsOneItem()
    {
        // The queue is static and shared between tests, so it is emptied first to make the count
        // of 3 exact.
        GA_Queue.items.Clear();
        GA_User user = new GA_User();
        // Only given fields reach the parameters. Gender becomes a one-letter char and numbers
        // become strings. Here birth year 0 is dropped while friend count 0 is kept as "0", giving
        // exactly { gender 'F', friend_count "0" }.
        user.NewUser(GA_User.Gender.Female, 0, 0);
        user.NewUser(GA_User.Gender.Male, 2015, null, null, "droid", "android", null, null, null, null, "ad1");
        // Unknown gender adds no gender entry, while an empty string still counts as given and is
        // queued as ios_id "".
        user.NewUser(GA_User.Gender.Unknown, null, null, "", null, null, null, null, null, null, null, null, null, null, null, null, "fb", null);
        Assert.Equal(3, GA_Queue.items.Count);
        Assert.All(GA_Queue.items, x => Assert.Equal(GA_Submit.CategoryType.GA_User, x.type));
        Assert.Equal(new System.Collections.Hashtable { ["gender"] = 'F', ["friend_count"] = "0" }, GA_Queue.items[0].parameters);
        Assert.Equal(new System.Collections.Hashtable { ["gender"] = 'M', ["birth_year"] = "2015", ["android_id"] = "droid", ["platform"] = "android", ["androidadid"] = "ad1" }, GA_Queue.items[1].parameters);
        Assert.Equal(new System.Collections.Hashtable { ["ios_id"] = "", ["facebookid"] = "fb" }, GA_Queue.items[2].parameters);
    }

    [Fact]
    public void NewUserWithNothingGivenWarnsAndQueuesNothing()
    {
        Play.Fresh(Translator.Territory.UsLatinAmerican);
        GA_Queue.items.Clear();
        // Unknown gender, birth year 0 and a null friend count leave nothing to send, so a warning
        // is logged and nothing is queued.
        new GA_User().NewUser(GA_User.Gender.Unknown, 0, null);
        Assert.Empty(GA_Queue.items);
        Assert.True(Play.Printed("[warning] GA: No data to send with NewUser event"));
    }

    [Fact]
    public void Md5SumGivesTheHexDigest()
    {
        // The digest comes back as 32 lowercase hex characters.
        Assert.Equal("9e107d9d372bb6826bd81d3542a419d6", MD5Wrapper.Md5Sum("The quick brown fox jumps over the lazy dog"));
    }

    /// <summary>
    /// Builds a Video on a new object that has the MeshRenderer it draws on and the AudioSource it
    /// plays through, with a 10-second sound and the stills in the given order. Callers change
    /// settings such as sort after this returns but before their first wait, so the settings are in
    /// place when the component first runs.
    /// </summary>
    static Video MakeVideo(int fps, bool loop, params string[] frames)
    {
        Play.Fresh(Translator.Territory.UsLatinAmerican);
        GameObject go = new GameObject("Video");
        go.AddComponent<MeshRenderer>();
        go.AddComponent<AudioSource>();
        Video video = go.AddComponent<Video>();
        video.fps = fps;
        video.loop = loop;
        video.Sound = new AudioClip("video_sound", 10f);
        video.movie_stills = new List<Texture>();
        foreach (string frame in frames) video.movie_stills.Add(new Texture(frame));
        return video;
    }

    /// <summary>
    /// Reads the name of the still now shown on the renderer's material.
    /// </summary>
    static string Frame(Video video) { return video.renderer.material.mainTexture.name; }

    [Fact]
    public void VideoShowsItsFramesInTurnWithItsSound()
    {
        // fps 25 waits 1/75 s, less than one 0.02 s frame, so a still shows every other frame.
        Video video = MakeVideo(25, true, "still1", "still2", "still3");
        // The sequence runs 0.02 s → still1, 0.06 s → still2, 0.10 s → still3 and 0.14 s → still1
        // again, since loop is on. A 0.04 s wait therefore moves on exactly one still.
        Play.Do("wait 0.02");
        Assert.Equal("still1", Frame(video));
        Play.Do("wait 0.04");
        Assert.Equal("still2", Frame(video));
        Assert.True(Play.Printed("[audio] Video plays video_sound"));
        Play.Do("wait 0.04");
        Assert.Equal("still3", Frame(video));
        Play.Do("wait 0.04");
        Assert.Equal("still1", Frame(video));

        // Without loop, after 0.2 s the video rests on its last still and its sound is no longer
        // playing.
        video = MakeVideo(25, false, "still1", "still2");
        Play.Do("wait 0.2");
        Assert.Equal("still2", Frame(video));
        Assert.False(video.audio.isPlaying);
    }

    [Fact]
    public void VideoSortsItsFramesByNameAndNeedsFps()
    {
        Video video = MakeVideo(25, false, "still2", "still10", "still1");
        video.sort = true;
        Play.Do("wait 0.02");
        // Sorting compares names as strings, so "still10" comes before "still2".
        Assert.Equal(new[] { "still1", "still10", "still2" }, video.movie_stills.ConvertAll(x => x.name).ToArray());

        // With fps 0 the component logs an error instead of playing.
        MakeVideo(0, false, "still1");
        Play.Do("wait 0.02");
        Assert.True(Play.Printed("[error] 'fps' must be set to a value greater than 0."));
    }

    [Fact]
    public void SpinWheelTurnsWithThePointerOverIt()
    {
        Play.Fresh(Translator.Territory.UsLatinAmerican);
        GameObject wheel = new GameObject("Wheel");
        // The 4×4 collider is centred on the origin, so a press at (5, 5) is outside it and the
        // drag leaves the wheel at 0 degrees.
        wheel.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
        wheel.AddComponent<Rigidbody2D>();
        wheel.AddComponent<SpinWheel>();
        Play.Do("press 5 5", "move 6 5", "release");
        Assert.Equal(0f, wheel.transform.eulerAngles.z);
        // The wheel turns by the pointer's turn, 90 to 135 degrees, from where it stood.
        Play.Do("press 0 1", "move -1 1");
        Assert.Equal(45f, wheel.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void PropsMoveUnderTheirBones()
    {
        Play.Fresh(Translator.Territory.UsLatinAmerican);
        GameObject zuzu = new GameObject("ChefZuzu");
        GameObject hand = zuzu;
        // Builds the nested bone chain by name, each bone a child of the one before, so "holding
        // object" ends up deepest under ChefZuzu.
        foreach (string bone in new[] { "Root", "right arm", "right hand", "holding object" })
        {
            GameObject child = new GameObject(bone);
            child.transform.parent = hand.transform;
            hand = child;
        }
        GameObject poppy = new GameObject("PoppyCat_Checkout");
        GameObject cart = poppy;
        foreach (string bone in new[] { "Root", "cart", "cart foreground" })
        {
            GameObject child = new GameObject(bone);
            child.transform.parent = cart.transform;
            cart = child;
        }
        // The cart foreground sits at (2, 1, 0). With the spawn's localPosition of (0.5, 0, 0) and
        // no rotation or scale above it, its world position after reparenting becomes (2.5, 1, 0).
        cart.transform.position = new Vector3(2, 1, 0);
        ZuzuButton button = new GameObject("ZuzuButton").AddComponent<ZuzuButton>();
        CheckoutSpawn spawn = new GameObject("CheckoutSpawn").AddComponent<CheckoutSpawn>();
        spawn.localPosition = new Vector3(0.5f, 0, 0);
        Play.Do("wait 0.02");
        // After one frame each prop has been parented to the deepest bone of its chain.
        Assert.Same(hand.transform, button.transform.parent);
        Assert.Same(cart.transform, spawn.transform.parent);
        Assert.Equal(new Vector3(2.5f, 1, 0), spawn.transform.position);
    }

    /// <summary>
    /// Resets the harness and builds a database holding one Weapon item with id16 1 and the sword
    /// model as its attachment, plus a character with a child Hand that has a Weapon attachment
    /// point. The database and sword are handed back through the out parameters.
    /// </summary>
    static GameObject Character(out InvDatabase database, out GameObject sword)
    {
        Play.Fresh(Translator.Territory.UsLatinAmerican);
        database = new GameObject("Database").AddComponent<InvDatabase>();
        sword = new GameObject("SwordModel");
        database.items.Add(new InvBaseItem { id16 = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, attachment = sword });
        GameObject character = new GameObject("Character");
        GameObject hand = new GameObject("Hand");
        hand.transform.parent = character.transform;
        hand.AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Weapon;
        return character;
    }

    [Fact]
    public void EquipItemsEquipsTheListedIdsAtStartAndAttachesTheirPrefabs()
    {
        GameObject character = Character(out InvDatabase database, out GameObject sword);
        // Id 1 resolves to the sword, while 99 is not in the database and only produces a warning.
        character.AddComponent<EquipItems>().itemIDs = new[] { 1, 99 };
        Play.Do("wait 0.04");
        InvEquipment equipment = character.GetComponent<InvEquipment>();
        Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
        // EquipItems removes itself once it has equipped the listed items.
        Assert.True(character.GetComponent<EquipItems>() == null);
        Assert.True(Play.Printed("[warning] Can't resolve the item ID of 99"));
        Transform hand = character.transform.Find("Hand");
        // The attachment point holds an instantiated copy of the model, not the model object
        // itself.
        Assert.Equal("SwordModel(Clone)", hand.GetChild(0).name);
    }

    [Fact]
    public void EquipRandomItemEquipsFromTheFirstDatabaseOnClick()
    {
        GameObject character = Character(out InvDatabase database, out GameObject sword);
        InvEquipment equipment = character.AddComponent<InvEquipment>();
        GameObject button = new GameObject("EquipButton");
        button.AddComponent<EquipRandomItem>().equipment = equipment;
        Play.Do("click EquipButton");
        // A click equips an item from the first database, whose game item id here reads 0, and
        // puts one model under Hand.
        Assert.Equal(0, equipment.GetItem(InvBaseItem.Slot.Weapon).id);
        Assert.Equal(1, character.transform.Find("Hand").childCount);

        // The same prefab again leaves the one child; no item removes it.
        InvAttachmentPoint point = character.transform.Find("Hand").GetComponent<InvAttachmentPoint>();
        // Attaching the same prefab twice returns the same instance instead of adding a second
        // child.
        Assert.Same(point.Attach(sword), point.Attach(sword));
        point.Attach(null);
        Play.Do("wait 0.02");
        Assert.Equal(0, character.transform.Find("Hand").childCount);
    }

    [Fact]
    public void SlotsShowAndSwapTheirItems()
    {
        GameObject character = Character(out InvDatabase database, out GameObject sword);
        InvEquipment equipment = character.AddComponent<InvEquipment>();
        UIItemStorage storage = new GameObject("Bag").AddComponent<UIItemStorage>();
        InvGameItem item = new InvGameItem(1, database.items[0]);
        // Puts the item into storage slot 2, the slot the UI slot below is bound to.
        storage.Replace(2, item);
        GameObject storageSlot = new GameObject("StorageSlot");
        UIStorageSlot slot = storageSlot.AddComponent<UIStorageSlot>();
        slot.storage = storage;
        slot.slot = 2;
        slot.label = storageSlot.AddComponent<UILabel>();
        GameObject equipmentSlot = new GameObject("WeaponSlot");
        UIEquipmentSlot weapon = equipmentSlot.AddComponent<UIEquipmentSlot>();
        weapon.equipment = equipment;
        weapon.slot = InvBaseItem.Slot.Weapon;
        weapon.label = equipmentSlot.AddComponent<UILabel>();
        // heldItem is static, so it is cleared to stop an item left held by another test from
        // changing what the clicks do.
        UIItemSlot.heldItem = null;
        Play.Do("wait 0.02");
        // After one frame the storage slot's label shows the item's name.
        Assert.Equal(item.name, slot.label.text);

        // The first click picks the item out of storage and the second drops it into the weapon
        // slot. Storage slot 2 is then empty, its label is "", and the weapon label shows the
        // name.
        Play.Do("click StorageSlot", "click WeaponSlot", "wait 0.02");
        Assert.Null(storage.GetItem(2));
        Assert.Same(item, equipment.GetItem(InvBaseItem.Slot.Weapon));
        Assert.Equal("", slot.label.text);
        Assert.Equal(item.name, weapon.label.text);
    }
}
