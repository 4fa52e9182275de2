/*
 * Keeps the list of timed use items, each holding its resource data and a countdown that starts
 * when the object is built. Inserts replace an entry with the same code or append a new one.
 * Appending an RT_MAGIC_ADV_TICKET item also requests the mail inventory from the last mail index.
 * DeleteLiveUseItem removes expired items of one resource type, and the remaining methods look
 * items up by code or by resource type.
 */
using System;
using System.Collections.Generic;

public class UseItemInvenBasic : InvenBasic
{
	protected int _code;
	protected int _remainSec;
	protected Int64 _syncTick;
	protected ResourcesBasic _resourcesBasic;
	
	/// <summary>
	/// Remaining seconds count from construction time, and the resource data for the code is looked
	/// up once, here.
	/// </summary>
	public UseItemInvenBasic ( uint _i, int _c, int _rs )
	{
		_index = _i;
		_code = _c;
		_remainSec = _rs;
		_invenItemType = InvenItemType.IIT_ITEM;
		
		_syncTick = DateTime.Now.Ticks;
		_resourcesBasic = ResourcesData.GetResourcesBasicByCode(_code);
	}
	
	public int GetCode ()
	{
		return _code;
	}

	public ResourcesBasic GetResourceBasic()
	{
		return _resourcesBasic;
	}
	
	public int GetUseItemRemainSec ()
	{
        // Same countdown as the shop timer, at 10,000,000 ticks per second and clamped at zero:
        // given 60 s and read 75 s later, it yields 0.
        return UnityEngine.Mathf.Max(0, _remainSec - (int)( ( DateTime.Now.Ticks - _syncTick ) / 10000000));
	}
}

public static class UseItemInvenManager
{
	private static List<UseItemInvenBasic> _useItemInvenBasicList = new List<UseItemInvenBasic>();
	private static List<UseItemInvenBasic> _deleteList = new List<UseItemInvenBasic>();

	/// <summary>
	/// Only the item list is emptied.
	/// </summary>
	public static void ReGameInit ()
	{
        _useItemInvenBasicList.Clear();
    }
	
	public static void InsertUseItemInvenBaisic ( UseItemInvenBasic _basic )
	{
		for ( int i = 0; i < _useItemInvenBasicList.Count; ++i )
		{
			if ( _useItemInvenBasicList[i].GetCode() == _basic.GetCode() )
			{
				// A newer object with the same code replaces the old one in place and returns
				// before the mail check, so only the first insertion of a code can trigger the
				// request.
				_useItemInvenBasicList[i] = _basic;
				return;
			}
		}
		
		_useItemInvenBasicList.Add ( _basic );
		ResourcesBasic basic = _basic.GetResourceBasic();

		if ( basic != null && basic._resourceType == (int)ResourcesType.RT_MAGIC_ADV_TICKET )
		{
			WebServerModule.instance.Request( new MailInvenRequest ( MailManager.GetLastMailIndex (), null ) );
		}
	}
	
	public static void RemoveUseItemInvenBasic ( UseItemInvenBasic _basic )
	{
		_useItemInvenBasicList.Remove ( _basic );
	}

	public static bool DeleteLiveUseItem ( ResourcesType _resourceType )
	{
		// Expired items are gathered first and removed after the scan, which keeps the scanning
		// loop's indexes valid. Returns true when any item of the type was removed.
		_deleteList.Clear ();
		
		int i = 0, iCount = 0;
		
		bool isRefresh = false;
		
		for ( i = 0, iCount = _useItemInvenBasicList.Count; i < iCount; ++i )
		{
			ResourcesBasic basic = _useItemInvenBasicList[i].GetResourceBasic ();
			if ( basic._resourceType != (int)_resourceType )
				continue;

			if(_useItemInvenBasicList[i].GetUseItemRemainSec() <= 0)
			{
				isRefresh = true;
				_deleteList.Add(_useItemInvenBasicList[i]);
			}
		}
		
		if ( _deleteList.Count > 0 )
		{
			for ( i = 0, iCount = _deleteList.Count; i < iCount; ++i )
			{
				RemoveUseItemInvenBasic ( _deleteList[i] );
			}
			
			_deleteList.Clear ();
		}
		
		return isRefresh;
	}

	public static UseItemInvenBasic GetUseItemInvenBasicByCode ( int _code )
	{
		for ( int i = 0, iCount = _useItemInvenBasicList.Count; i < iCount; ++i )
		{
			if ( _useItemInvenBasicList [ i ].GetCode () != _code )
				continue;
			
			return _useItemInvenBasicList [ i ];
		}
		
		return null;
	}

	public static bool IsUseItemInvenBasicByCode (int _code)
	{
		for (int i = 0, iCount = _useItemInvenBasicList.Count; i < iCount; ++i)
		{
			if (_useItemInvenBasicList[i].GetCode() != _code)
				continue;

			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the first item of that type in list order, or null.
	/// </summary>
	public static UseItemInvenBasic GetUseItemInvenBasicByResourcesType ( int _resourceType )
	{
		for ( int i = 0, iCount = _useItemInvenBasicList.Count; i < iCount; ++i )
		{
			ResourcesBasic basic = _useItemInvenBasicList[i].GetResourceBasic ();
			if ( basic._resourceType == _resourceType )
			{
				return _useItemInvenBasicList [ i ];
			}
		}
		return null;
	}

	public static List<UseItemInvenBasic> GetUseItemInvenBasicListByResourcesType(int _resourceType)
	{
		List<UseItemInvenBasic> invenList = new List<UseItemInvenBasic>();
		for (int i = 0, iCount = _useItemInvenBasicList.Count; i < iCount; ++i)
		{
			ResourcesBasic basic = _useItemInvenBasicList[i].GetResourceBasic();
			if (basic._resourceType == _resourceType)
			{
				invenList.Add(_useItemInvenBasicList[i]);
			}
		}
		return invenList;
	}

	/// <summary>
	/// Counts items whose resource type matches, using the same filter as GetBuffList and
	/// GetUseItemInvenBasicListByResourcesType.
	/// </summary>
	public static int GetBuffCount(int _resourceType)
	{
		int count = 0;
		for (int i = 0, iCount = _useItemInvenBasicList.Count; i < iCount; ++i)
		{
			ResourcesBasic basic = _useItemInvenBasicList[i].GetResourceBasic();
			if (basic._resourceType == _resourceType)
			{
				count++;
			}
		}
		
		return count;
	}

	public static List<UseItemInvenBasic> GetBuffList(int _resourceType = 3)
	{
		List<UseItemInvenBasic> invenList = new List<UseItemInvenBasic>();
		for (int i = 0, iCount = _useItemInvenBasicList.Count; i < iCount; ++i)
		{
			ResourcesBasic basic = _useItemInvenBasicList[i].GetResourceBasic();
			if (basic._resourceType == _resourceType)
			{
				invenList.Add(_useItemInvenBasicList[i]);
			}
		}
		
		return invenList;
	}
}
