using UnityEngine;

/// <summary>
/// Slot used for storing items within the given inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// With no storage set, the slot observes nothing and Replace returns the offered item, so it
	/// is never taken.
	/// </summary>
	public UIItemStorage storage;
	public int slot;

	// Storage slot's item is the item at the specified inventory index
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	// Replacing the storage slot's item means toggling the inventory's item at the given index
	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
