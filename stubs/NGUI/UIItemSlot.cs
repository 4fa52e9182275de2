// Stands in for NGUI's example item slot (plain: picks up and drops items; draws no icon).
using UnityEngine;

/// <summary>
/// A slot that shows one item of a storage or equipment. A click on a full slot picks its item
/// up; a click or drop while an item is held puts it in, and picks up what was there.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>
	/// The item being carried between slots.
	/// </summary>
	private static InvGameItem _draggedItem;

	/// <summary>
	/// The item this slot shows.
	/// </summary>
	protected abstract InvGameItem observedItem { get; }

	/// <summary>
	/// Puts the item in the slot's place and returns the one that was there (the same item when
	/// refused).
	/// </summary>
	protected abstract InvGameItem Replace(InvGameItem _item);

	protected void OnClick()
	{
		if (_draggedItem != null)
		{
			OnDrop(null);
		}
		else if (observedItem != null)
		{
			_draggedItem = Replace(null);
		}
	}

	protected void OnDrop(GameObject _go)
	{
		_draggedItem = Replace(_draggedItem);
	}
}
