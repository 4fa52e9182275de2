/*
 * Exposes an inspector-set object array by count and by index, returning null for an index at or
 * past its end.
 */
using UnityEngine;

public class GridItemListOut : MonoBehaviour
{
	public GameObject[] _itemList;
	
	public int GetCount()
	{
		return _itemList.Length;
	}
	
	public GameObject GetItem(int _index)
	{
		if(_index >= _itemList.Length)
		{
			return null;
		}
		return _itemList[_index];
	}
}
