/*
 * Each time the object is enabled, collects the sprite name and depth of every UISprite in its
 * hierarchy, including its own, sorts them by depth and logs them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DepthFindeItem
{
	public string _spriteName = string.Empty;
	public int _depth = 0;

	public DepthFindeItem(string _name, int _dep)
	{
		_spriteName = _name;
		_depth = _dep;
	}
}

public class YSHDepth : MonoBehaviour
{
	/// <summary>
	/// Entries persist across enables, so enabling the object twice lists each sprite twice.
	/// </summary>
	List<DepthFindeItem> _itemSortList = new List<DepthFindeItem>();

	void OnEnable()
	{
		FindUISprite(this.gameObject.transform);

		// List.Sort is not stable, so sprites of equal depth may log in any order.
		_itemSortList.Sort((DepthFindeItem x, DepthFindeItem y) => 
			{
				return x._depth.CompareTo(y._depth);
			});

		for(int i=0; i<_itemSortList.Count; i++)
			Debug.Log("_depth : " + _itemSortList[i]._depth + "       Name : " + _itemSortList[i]._spriteName);
	}

	void FindUISprite(Transform _transform)
	{
		if (_transform == null)
			return;

		UISprite _s = _transform.GetComponent<UISprite>();

		if(_s!=null)
			_itemSortList.Add(new DepthFindeItem(_s.spriteName, _s.depth));

		for(int i=0, max=_transform.childCount; i<max; i++)
			FindUISprite(_transform.GetChild(i));
	}
}
