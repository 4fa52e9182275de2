/*
 * Tracks per-item purchase counts for a shop and a countdown to a limit date. ShopBuyLimitList
 * keeps one ShopBuyLimitData per item index, found by linear search. SetLimitData overwrites a
 * count and AddLimitData adds to it, and each creates the entry if it is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ShopBuyLimitData  
{
	private int _fieldIndex;                        
	private int _fieldCount;
	
	public ShopBuyLimitData( int _index, int _count)
	{
		_fieldIndex	= _index;                 
		_fieldCount	= _count;
	}

	public int GetIndex()
	{
		return _fieldIndex;
	}
	
	public void SetIndex(int _index)
	{
		_fieldIndex = _index;
	}
	
	public int GetCount()
	{
		return _fieldCount;
	}
	
	public void SetCount(int _count)
	{
		_fieldCount = _count;
	}
}

public class ShopBuyLimitList
{
	private List<ShopBuyLimitData> _itemList = new List<ShopBuyLimitData>();
	private long _itemLimitDateTicks;
	private int 	 _itemLimitDateRemainSeconds;

	public ShopBuyLimitList()
	{
	}

	public void Clear()
	{
		_itemList.Clear();

		_itemLimitDateTicks = 0L;
		_itemLimitDateRemainSeconds = 0;
	}

	public void SetLimitData(int _index, int _count)
	{
		for(int i = 0; i < _itemList.Count;++i)
		{
			if(_itemList[i].GetIndex() == _index)
			{
				_itemList[i].SetCount(_count);
				return;
			}
		}
		
		_itemList.Add(new ShopBuyLimitData(_index, _count));
	}
	
	public void AddLimitData(int _index, int _count)
	{
		for(int i = 0; i < _itemList.Count;++i)
		{
			if(_itemList[i].GetIndex() == _index)
			{
				_itemList[i].SetCount(_itemList[i].GetCount() + _count);
				return;
			}
		}
		
		_itemList.Add(new ShopBuyLimitData(_index, _count));
	}

	/// <summary>
	/// Unknown indices report 0.
	/// </summary>
	public int GetLimitCount(int _index)
	{
		for(int i = 0; i < _itemList.Count;++i)
		{
			if(_itemList[i].GetIndex() == _index)
			{
				return _itemList[i].GetCount();
			}
		}

		return 0;
	}

	public void SetLimitDateRemainSeconds(int _seconds)
	{
		_itemLimitDateRemainSeconds = _seconds;
		_itemLimitDateTicks = System.DateTime.Now.Ticks;
	}

	/// <summary>
	/// Until SetLimitDateRemainSeconds is called, the stored value is returned as is; after that,
	/// whole elapsed seconds are subtracted, so 600 set 125.7 seconds ago gives 475.
	/// </summary>
	public float GetLimitDateRemainSeconds()
	{
		if(_itemLimitDateTicks == 0)
			return _itemLimitDateRemainSeconds;
		else
			return _itemLimitDateRemainSeconds - (int)((System.DateTime.Now.Ticks - _itemLimitDateTicks) / 10000000f);
	}
	
}
