// Stands in for NGUI's example equipment (plain: the items worn, one a slot).
using UnityEngine;

/// <summary>
/// What a character wears, one item a slot. Equipping puts the item's attachment on the
/// attachment points of that slot below this object.
/// </summary>
public class InvEquipment : MonoBehaviour
{
	private InvGameItem[] _items = new InvGameItem[(int)InvBaseItem.Slot.Trinket];

	/// <summary>
	/// Wears the item in its template's slot; returns the item worn there before.
	/// </summary>
	public InvGameItem Equip(InvGameItem _item)
	{
		if (_item != null && _item.baseItem != null)
		{
			return Replace(_item.baseItem.slot, _item);
		}
		return _item;
	}

	/// <summary>
	/// Puts _item (or nothing) in the slot and returns what was there. An item that does not fit
	/// the slot is refused and handed back.
	/// </summary>
	public InvGameItem Replace(InvBaseItem.Slot _slot, InvGameItem _item)
	{
		InvBaseItem _baseItem = (_item != null) ? _item.baseItem : null;

		if (_slot == InvBaseItem.Slot.None || (_baseItem != null && _baseItem.slot != _slot))
		{
			return _item;
		}

		int _index = (int)_slot - 1;
		InvGameItem _previous = _items[_index];
		_items[_index] = _item;

		InvAttachmentPoint[] _points = GetComponentsInChildren<InvAttachmentPoint>();

		for (int i = 0; i < _points.Length; ++i)
		{
			if (_points[i].slot == _slot)
			{
				_points[i].Attach(_baseItem != null ? _baseItem.attachment : null);
			}
		}
		return _previous;
	}

	/// <summary>
	/// The item worn in the slot, or null.
	/// </summary>
	public InvGameItem GetItem(InvBaseItem.Slot _slot)
	{
		if (_slot == InvBaseItem.Slot.None)
		{
			return null;
		}
		return _items[(int)_slot - 1];
	}
}
