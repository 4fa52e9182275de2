using UnityEngine;

/// <summary>
/// Equipment slot with support for automatically adding, removing, and replacing items.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// The inventory item this slot is linked to. Most of the stuff is done on its recipient.
	/// </summary>

	public InvEquipment equipment;
	
	/// <summary>
	/// Which slot of the equipment should this slot be tied to?
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get the item this slot is observing.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// With no equipment linked, the slot always observes nothing.
			if (equipment != null) return equipment.GetItem(slot);
			return null;	
		}
	}

	/// <summary>
	/// Helper function -- replace the item in the slot with the specified value.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// The equipment performs the swap and returns the item it held before.
		if (equipment != null) return equipment.Replace(slot, item);
		// With no equipment, the given item comes straight back, so the caller keeps it.
		return item;
	}
}
