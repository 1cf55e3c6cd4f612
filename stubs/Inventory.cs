// Stand-in for NGUI's inventory example types (InvBaseItem, InvGameItem, InvDatabase,
// InvEquipment, UIItemStorage, UIItemSlot) that the game's inventory example scripts build on.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
    public enum Slot { None, Weapon }

    public int id16;
    public string name;
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    public GameObject attachment;
}

public class InvGameItem
{
    public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }

    public int id;
    public InvBaseItem baseItem;
    public Quality quality = Quality.Sturdy;
    public int itemLevel = 1;

    public InvGameItem(int _id, InvBaseItem _baseItem)
    {
        id = _id;
        baseItem = _baseItem;
    }

    public string name { get { return baseItem == null ? null : quality + " " + baseItem.name; } }
}

public class InvDatabase : MonoBehaviour
{
    public static List<InvDatabase> list = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    /// <summary>
    /// Every enabled database is searched in the order it was enabled, and an item matches when its
    /// id16 equals the whole id. NGUI's FindByID instead takes the database ID from the upper 16
    /// bits and the item ID from the lower 16.
    /// </summary>
    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase database in list)
        {
            InvBaseItem item = database.items.Find(x => x.id16 == id);
            if (item != null) return item;
        }
        return null;
    }
}

public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public InvGameItem Equip(InvGameItem item)
    {
        return item == null || item.baseItem == null ? item : Replace(item.baseItem.slot, item);
    }

    /// <summary>Puts the item in the slot, attaches its prefab at the slot's attachment point and
    /// returns what the slot held.</summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvGameItem previous = GetItem(slot);
        equipped[slot] = item;
        foreach (Component point in AttachmentPoints(transform))
        {
            // The attachment point is the game's own script, so it is reached by name.
            if ((InvBaseItem.Slot)point.GetType().GetField("slot").GetValue(point) == slot)
                point.GetType().GetMethod("Attach").Invoke(point, new object[] { item != null ? item.baseItem.attachment : null });
        }
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        return equipped.TryGetValue(slot, out InvGameItem item) ? item : null;
    }

    static List<Component> AttachmentPoints(Transform t)
    {
        List<Component> found = new List<Component>();
        foreach (Component c in t.gameObject.components)
        {
            if (c.GetType().Name == "InvAttachmentPoint") found.Add(c);
        }
        for (int i = 0; i < t.childCount; i++) found.AddRange(AttachmentPoints(t.GetChild(i)));
        return found;
    }
}

public class UIItemStorage : MonoBehaviour
{
    public List<InvGameItem> items = new List<InvGameItem>();

    public InvGameItem GetItem(int slot) { return slot >= 0 && slot < items.Count ? items[slot] : null; }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0) return item;
        while (items.Count <= slot) items.Add(null);
        InvGameItem previous = items[slot];
        items[slot] = item;
        return previous;
    }
}

/// <summary>A slot shows its observed item on its label; a click swaps it with the held item.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public static InvGameItem heldItem;
    public UILabel label;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick() { heldItem = Replace(heldItem); }

    void Update()
    {
        InvGameItem item = observedItem;
        if (label != null) label.text = item != null ? item.name : "";
    }
}
