using UnityEngine;

/// <summary>
/// Storage slot with support for automatically adding, removing, and replacing items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// The inventory item this slot is linked to. Most of the stuff is done on its recipient.
	/// </summary>

	public UIItemStorage storage;
	
	/// <summary>
	/// Which slot of the storage should this slot be tied to?
	/// </summary>

	public int slot = 0;

	/// <summary>
	/// Get the item this slot is observing.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// With no storage linked, the slot always observes nothing.
			if (storage != null) return storage.GetItem(slot);
			return null;	
		}
	}

	/// <summary>
	/// Helper function -- replace the item in the slot with the specified value.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// The storage swaps the item at this index and returns the one it held before.
		if (storage != null) return storage.Replace(slot, item);
		// With no storage, the given item is handed back and nothing is stored.
		return item;
	}
}
