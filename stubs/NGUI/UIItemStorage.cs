// Stands in for NGUI's example item storage (plain: a fixed number of item places).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bag of maxItemCount places that storage slots look into.
/// </summary>
public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;

	private List<InvGameItem> _items = new List<InvGameItem>();

	/// <summary>
	/// The item at the place, or null.
	/// </summary>
	public InvGameItem GetItem(int _slot)
	{
		return (_slot >= 0 && _slot < _items.Count) ? _items[_slot] : null;
	}

	/// <summary>
	/// Puts the item at the place and returns what was there; a place past maxItemCount is refused
	/// and the item handed back.
	/// </summary>
	public InvGameItem Replace(int _slot, InvGameItem _item)
	{
		if (_slot < 0 || _slot >= maxItemCount)
		{
			return _item;
		}

		while (_items.Count <= _slot)
		{
			_items.Add(null);
		}

		InvGameItem _previous = _items[_slot];
		_items[_slot] = _item;
		return _previous;
	}
}
