// Stands in for NGUI's example item database (plain: a list of item templates).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Item templates of one database; every enabled database is in list.
/// </summary>
public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable()
	{
		if (!list.Contains(this))
		{
			list.Add(this);
		}
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	/// <summary>
	/// The first template with this id16 in any enabled database, or null.
	/// </summary>
	public static InvBaseItem FindByID(int _id)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			List<InvBaseItem> _items = list[i].items;

			for (int j = 0; j < _items.Count; ++j)
			{
				if (_items[j] != null && _items[j].id16 == _id)
				{
					return _items[j];
				}
			}
		}
		return null;
	}
}
