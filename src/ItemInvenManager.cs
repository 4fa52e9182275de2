/*
 * Keeps the player's item inventory in one static list of ItemInvenBasic shared by all methods,
 * with lookups that scan it in order by index, code, category or resource type. Only each entry's
 * state byte is stored locally, in PlayerPrefs under a key built from the user index and item
 * index. LoadPlayerPrefs and SavePlayerPrefs both end by calling CheckNewInven, which rebuilds
 * four counters of state-1 entries that the Get...NewCount methods return. InsertInven and
 * AddInvenByClient change the list and report gains and uses to MissionManager, MileageData and
 * IssueUpdateProc.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ItemInvenManager
{
	private static List<ItemInvenBasic> _itemInvenList = new List<ItemInvenBasic>();
	/// <summary>
	/// Scratch list that every call to GetItemInvenResourceListByResourceType clears and refills,
	/// so a list returned earlier changes on the next call.
	/// </summary>
	private static List<ItemInvenBasic> _returnItemInvenList = new List<ItemInvenBasic>();
	/// <summary>
	/// These four counters are only rebuilt by CheckNewInven; changes to the list or to states
	/// leave them stale until the next load or save.
	/// </summary>
	private static int _newResourcesInvenCount = 0;
	private static int _newRandomBoxInvenCount = 0;
    private static int _newFrameInvenCount = 0;
	private static int _newActiveResourcesInvenCount = 0;

    public static List<ItemInvenBasic> GetItemInvenBasicList()
    {
        return _itemInvenList;
    }

	public static void LoadPlayerPrefs()
	{
		// Applies saved states to entries already in the list, so the list must be filled first;
		// an entry with no saved string keeps the state it was built with.
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			// Key example: user index 5 and item index 42 give "_itemInven5_42", the same key
			// SavePlayerPrefs writes.
			string stateValue = PlayerPrefs.GetString("_itemInven" + UserDataManager.UserData.GetUserIndex() + "_" + _itemInvenList[i].GetIndex().ToString());
			
			if(string.IsNullOrEmpty(stateValue))
			{
				continue;
			}
			_itemInvenList[i].SetState(System.Convert.ToByte(stateValue));
		}

		// ReGameInit 에서 Load 하는 것을 배려하여 체크
		ItemInvenManager.CheckNewInven();
	}
	
	public static void SavePlayerPrefs()
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			// Every entry is written on each save as the decimal text of its state byte, and
			// PlayerPrefs.Save then flushes them all at once.
			PlayerPrefs.SetString("_itemInven" + UserDataManager.UserData.GetUserIndex()  + "_" + _itemInvenList[i].GetIndex().ToString(), _itemInvenList[i].GetState().ToString());
		}
		
		PlayerPrefs.Save();

		ItemInvenManager.CheckNewInven();
	}

    // 이것을 하지 않으면 플레이어가 얻은 아이템 목록이 남아 있어 버린다
    public static void Clear()
    {
        // Only the list is emptied; the new-item counters and the PlayerPrefs keys are left as
        // they are.
        _itemInvenList.Clear();
    }

	/// <summary>
	/// Counts entries with state byte 1: category 0 goes to the random box counter, category 1 is
	/// sorted by its resources type, and entries of other categories or with no resources
	/// definition are not counted.
	/// </summary>
	private static void CheckNewInven()
	{
		_newResourcesInvenCount = 0;
		_newRandomBoxInvenCount = 0;
        _newFrameInvenCount = 0;
		_newActiveResourcesInvenCount = 0;

		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetState() == (byte)1)
			{
				if(_itemInvenList[i].GetCategory() == 0)
				{
					++_newRandomBoxInvenCount;
				}
				else if(_itemInvenList[i].GetCategory() == 1)
				{
					ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenList[i].GetCode());

					if(resourcesBasic == null)
					{
						continue;
					}

					// The six listed types are never counted, leader frames go to the frame
					// counter, RT_NORMAL and RT_RUNE_PROMOTE to the resources counter, and any
					// other type to the active resources counter.
					switch(resourcesBasic._resourceType)
					{
					case (int)ResourcesType.RT_CHAR_PIECE:
					case (int)ResourcesType.RT_EQUIP_PIECE:
					case (int)ResourcesType.RT_MILEAGE:
					case (int)ResourcesType.RT_SCOUT_NEW_CHECK:
					case (int)ResourcesType.RT_EQUIP_ENCHANT:
					case (int)ResourcesType.RT_SKILL_TRANSMISSION:
						break;
                    case (int)ResourcesType.RT_LEADERFRAME:
                        ++_newFrameInvenCount;
                        break;
					case (int)ResourcesType.RT_NORMAL:
					case (int)ResourcesType.RT_RUNE_PROMOTE:
						++_newResourcesInvenCount;
						break;
					default:
						++_newActiveResourcesInvenCount;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets state 0 on state-1 entries of the given category; for category 1 only entries whose
	/// resources type equals _resourcesType are reset, while for other categories _resourcesType is
	/// ignored. The counters are only rebuilt when _save leads to SavePlayerPrefs.
	/// </summary>
	public static void ClearInvenItemState(uint _category, int _resourcesType, bool _save)
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetState() == (byte)1)
			{
				if(_itemInvenList[i].GetCategory() != _category)
				{
					continue;
				}

				if(_itemInvenList[i].GetCategory() == 1)
				{
					ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenList[i].GetCode());

					if(resourcesBasic == null)
					{
						continue;
					}

					if(resourcesBasic._resourceType == _resourcesType)
					{
						_itemInvenList[i].SetState(0);
					}
				}
				else
				{
					_itemInvenList[i].SetState(0);
				}
			}
		}

		if(_save)
		{
			ItemInvenManager.SavePlayerPrefs();
		}
	}

	/// <summary>
	/// The same reset as ClearInvenItemState limited to category 0, with no resources type check.
	/// </summary>
	public static void ClearRandomBoxItemState(bool _save)
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetState() == (byte)1)
			{
				if(_itemInvenList[i].GetCategory() == 0)
				{
					_itemInvenList[i].SetState(0);
				}
			}
		}
		
		if(_save)
		{
			ItemInvenManager.SavePlayerPrefs();
		}
	}

	public static int GetResourcesInvenNewCount()
	{
		return _newResourcesInvenCount;
	}
	
	public static int GetRandomBoxInvenNewCount()
	{
		return _newRandomBoxInvenCount;
	}

    public static int GetFrameInvenNewCount()
    {
        return _newFrameInvenCount;
    }

	public static int GetActiveResourcesInvenNewCount()
	{
		return _newActiveResourcesInvenCount;
	}

	public static int GetCount(int _category)
	{
		// Category 2 counts every entry whatever its category; any other value counts only entries
		// whose category equals it.
		if(_category == 2)
		{
			return _itemInvenList.Count;
		}
		else
		{
			int iCount = 0;
			for(int i = 0; i < _itemInvenList.Count; ++i)
			{
				if(_itemInvenList[i].GetCategory() == _category)
				{
					++iCount;
				}
			}

			return iCount;
		}
	}

	/// <summary>
	/// Counts category 1 entries, not their quantities, whose resources type is one of the three
	/// listed; entries with no definition are skipped.
	/// </summary>
	public static int GetCountResourceUseType()
	{
		int iCount = 0;
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() != 1)
			{
				continue;
			}

			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenList[i].GetCode());
			if(resourcesBasic == null)
			{
				continue;
			}

			switch(resourcesBasic._resourceType)
			{
			case (int)ResourcesType.RT_NICKNAME_CHANGER:
			case (int)ResourcesType.RT_CHAR_EXP_BOOSTER:
			case (int)ResourcesType.RT_TARGET_ITEM_SELECT:
				++iCount;
				break;
			}
		}
		
		return iCount;
	}

	/// <summary>
	/// An incoming entry with state 1 reports a get mission for its category; a category 1 entry
	/// also drops to state 0 unless CheckResourcesNew accepts its resources type.
	/// </summary>
	public static ItemInvenBasic InsertInven(ItemInvenBasic _basic, bool _save)
	{
		if(_basic.GetState() == (byte)1)
		{
			switch(_basic.GetCategory())
			{
			case 0:
				MissionManager.CompleteMission((int)TargetInfoType.TIT_RANDOMBOX_GET, _basic.GetCode(), _basic.GetCount());
				break;
			case 1:
				MissionManager.CompleteMission((int)TargetInfoType.TIT_ITEM_GET, _basic.GetCode(), _basic.GetCount());
				{
					ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_basic.GetCode());

					if(resourcesBasic != null)
					{
						if(CheckResourcesNew((ResourcesType)resourcesBasic._resourceType) == false)
						{
							_basic.SetState(0);
						}
					}
				}
				break;
			}
		}

		// When an entry with the same index exists, its count and state are overwritten from
		// _basic and the existing object is returned, so callers must use the return value rather
		// than _basic; the mileage check and issue update below are skipped in that case.
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetIndex() == _basic.GetIndex())
			{
				_itemInvenList[i].SetCount(_basic.GetCount());
				_itemInvenList[i].SetState(_basic.GetState());
				if(_save)
				{
					SavePlayerPrefs();
				}
				
				return _itemInvenList[i];
			}
		}

		// A new index appends _basic itself, so the list then holds the caller's object.
		_itemInvenList.Add(_basic);
		MileageData.CheckCurrentMileage(_basic);
		if(_save)
		{
			SavePlayerPrefs();
		}

        // 이슈 갱신 : 자원 제화 수정
        if( IssueUpdateProc.instance )
            IssueUpdateProc.instance.IssueUpdate( new UpdateAbleToGrowCountData( IssueUpdateType.IUT_RESOURCE_UPDATE, IssueUpdateStateType.PLUS, new IssueProcCharData(0, 0, 0) ) );

		return _basic;
	}

	/// <summary>
	/// Applies a count change to the first entry matching both code and category and returns it, or
	/// returns null without adding anything when no entry matches.
	/// </summary>
	public static ItemInvenBasic AddInvenByClient(int _code, int _category, int _count)
	{
		for(int i = 0, count = _itemInvenList.Count; i < count; i++)
		{
			ItemInvenBasic itemInvenBasic = _itemInvenList[i];

			if(_code != itemInvenBasic.GetCode())
			{
				continue;
			}

			if(_category != itemInvenBasic.GetCategory())
			{
				continue;
			}

			itemInvenBasic.AddCount(_count);
			
			// A gain marks category 0 entries with state 1 always, and category 1 entries only
			// when their resources type is not RT_NORMAL, RT_EQUIP_ENCHANT or
			// RT_SKILL_TRANSMISSION; a loss on category 1 reports a use mission with the positive
			// amount, e.g. -3 reports 3.
			if(_count > 0)
			{
				switch(_category)
				{
				case 0:
					itemInvenBasic.SetState(1);
					MissionManager.CompleteMission((int)TargetInfoType.TIT_RANDOMBOX_GET, _code, _count);
					break;
				case 1:
				{

					ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(itemInvenBasic.GetCode());

					if(resourcesBasic != null)
					{
						if(resourcesBasic._resourceType != (int)ResourcesType.RT_NORMAL
						   && resourcesBasic._resourceType != (int)ResourcesType.RT_EQUIP_ENCHANT
						   && resourcesBasic._resourceType != (int)ResourcesType.RT_SKILL_TRANSMISSION)
						{
							itemInvenBasic.SetState(1);
						}
					}
					
					MissionManager.CompleteMission((int)TargetInfoType.TIT_ITEM_GET, _code, _count);
				}
					break;
				}
			}
			else if(_count < 0 && _category == 1)
			{
				MissionManager.CompleteMission((int)TargetInfoType.TIT_ITEM_USE, _code, Mathf.Abs(_count));
			}

			if(_category == 1)
			{
                // 이슈 갱신 : 자원 제화 수정
                if( IssueUpdateProc.instance )
                {
                    if(_count < 0)
                        IssueUpdateProc.instance.IssueUpdate( new UpdateAbleToGrowCountData( IssueUpdateType.IUT_RESOURCE_UPDATE, IssueUpdateStateType.MINUS, new IssueProcCharData(0, 0, 0) ));
                    else
                        IssueUpdateProc.instance.IssueUpdate( new UpdateAbleToGrowCountData( IssueUpdateType.IUT_RESOURCE_UPDATE, IssueUpdateStateType.PLUS, new IssueProcCharData(0, 0, 0) ));
                }

				MileageData.CheckCurrentMileage(itemInvenBasic, true);
			}

			// An entry whose count falls to zero or below leaves the list but is still returned,
			// e.g. count 3 plus -3 leaves 0 and drops it; the save that follows runs for every
			// matching entry.
			if(itemInvenBasic.GetCount() <= 0)
			{
				_itemInvenList.Remove(itemInvenBasic);
			}

			SavePlayerPrefs();
			
			return itemInvenBasic;
		}

		return null;
	}

	/// <summary>
	/// Returns the _array-th entry, counting from zero, of the category in list order by counting
	/// _array down at each match; e.g. _array 1 returns the second matching entry. An index at or
	/// past GetCount for the category returns null at once.
	/// </summary>
	public static ItemInvenBasic GetItemInvenByArray(int _array, int _category)
	{
		if(_array >= GetCount(_category))
		{
			return null;
		}

		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() != _category)
			{
				continue;
			}

			if(_array-- == 0)
			{
				return _itemInvenList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first entry of the category with the code, category 1 by default, or null.
	/// </summary>
	public static ItemInvenBasic GetItemInvenByCode(int _code, int _category = 1)
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() != _category)
			{
				continue;
			}

			if(_itemInvenList[i].GetCode() == _code)
			{
				return _itemInvenList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// True when some category 0 entry has a random box definition that passes the costume
	/// inventory-type check and whose _dropResourceCode equals _code.
	/// </summary>
	public static bool IsRandomBoxCostume(int _code)
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() != 0)
			{
				continue;
			}
			
			RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_itemInvenList[i].GetCode());

			if(randomBoxBasic == null)
			{
				continue;
			}
			
			if(randomBoxBasic.IsRestrictInvenTypeListCheck(ElementType.ET_COSTUME) == false)
			{
				continue;
			}
			
			if(randomBoxBasic._dropResourceCode != _code)
			{
				continue;
			}
			
			return true;
		}
		
		return false;
	}

	public static ItemInvenBasic GetItemInvenByIndex(uint _index)
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetIndex() == _index)
			{
				return _itemInvenList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the count of the first matching entry, or 0 when none matches, so an absent item and
	/// an empty one read the same.
	/// </summary>
	public static int GetItemInvenCountByCode(int _category, int _code)
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() != _category)
			{
				continue;
			}
			
			if(_itemInvenList[i].GetCode() != _code)
			{
				continue;
			}
			
			return _itemInvenList[i].GetCount();
		}
		
		return 0;
	}

	/// <summary>
	/// Counts matching category 1 entries, not the sum of their counts.
	/// </summary>
	public static int GetItemInvenResourceCountByResourceType(int _resourceType)
	{
		int iCount = 0;
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() != 1)
			{
				continue;
			}
			
			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenList[i].GetCode());
			if(resourcesBasic == null)
			{
				continue;
			}
			
			if(resourcesBasic._resourceType != _resourceType)
			{
				continue;
			}
			
			++iCount;
		}
		
		return iCount;
	}

	public static ItemInvenBasic GetItemInvenResourceByResourceType(int _resourceType)
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() != 1)
			{
				continue;
			}

			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenList[i].GetCode());

			if(resourcesBasic == null)
			{
				continue;
			}

			if(resourcesBasic._resourceType == _resourceType)
			{
				return _itemInvenList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// The returned list is the shared scratch list; copy it if it must outlive the next call.
	/// </summary>
	public static List<ItemInvenBasic> GetItemInvenResourceListByResourceType(int _resourceType)
	{
		_returnItemInvenList.Clear();

		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() != 1)
			{
				continue;
			}
			
			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenList[i].GetCode());

			if(resourcesBasic == null)
			{
				continue;
			}

			if(resourcesBasic._resourceType == _resourceType)
			{
				_returnItemInvenList.Add(_itemInvenList[i]);
			}
		}

		return _returnItemInvenList;
	}

	/// <summary>
	/// Saves, and so rebuilds the counters, even when no entry has the index.
	/// </summary>
	public static void SetInvenState(uint _index, byte _state)
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetIndex() == _index)
			{
				_itemInvenList[i].SetState(_state);
				break;
			}
		}

		SavePlayerPrefs();
	}

	public static int GetRandomBoxCount()
	{
		int iCount = 0;

		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() == 0)
			{
				++iCount;
			}
		}

		return iCount;
	}

	public static ItemInvenBasic GetRandomBoxFirst()
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			if(_itemInvenList[i].GetCategory() == 0)
			{
				return _itemInvenList[i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// Counts entries that take a bag slot: every category 0 entry, plus entries of other
	/// categories whose resources definition exists and passes CheckUseResourcesType. Null entries
	/// are skipped.
	/// </summary>
	public static int GetArchiveInvenCount()
	{
		int iCount = 0;
		for(int i = 0, count = _itemInvenList.Count; i < count; ++i)
		{
			ItemInvenBasic itemInven = _itemInvenList[i];

			if(itemInven == null)
			{
				continue;
			}

			// 가방에 사용되는 Resources
			if(itemInven.GetCategory() != 0)
			{
				ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(itemInven.GetCode());

				if(resourcesBasic == null)
				{
					continue;
				}

				if(CheckUseResourcesType((ResourcesType)resourcesBasic._resourceType) == false)
				{
					continue;
				}
			}

			++iCount;
		}
		return iCount;
	}

	/// <summary>
	/// Returns false for the nine listed types, which GetArchiveInvenCount then leaves out, and
	/// true for any other type.
	/// </summary>
	public static bool CheckUseResourcesType(ResourcesType _resourcesType)
	{
		switch(_resourcesType)
		{
		case ResourcesType.RT_NORMAL:
		case ResourcesType.RT_LEADERFRAME:
		case ResourcesType.RT_RUNE_PROMOTE:
		case ResourcesType.RT_CHAR_PIECE:
		case ResourcesType.RT_EQUIP_PIECE:
		case ResourcesType.RT_MILEAGE:
		case ResourcesType.RT_SCOUT_NEW_CHECK:
		case ResourcesType.RT_EQUIP_ENCHANT:
		case ResourcesType.RT_SKILL_TRANSMISSION:
			return false;
		}
		return true;
	}

	public static bool IsFullItemInventory()
	{
		// Full once the slot count reaches _archiveInvenMaxCount, e.g. 100 of 100 already counts
		// as full.
		if(GetArchiveInvenCount() >= GameDefaultData.Data._archiveInvenMaxCount)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Category 0 entries are skipped; other entries succeed only through IsEquipPieceSummon, which
	/// needs a cached category 1 definition.
	/// </summary>
	public static bool IsEquipPieceSummonPossible()
	{
		for(int i = 0, count = _itemInvenList.Count; i < count; i++)
		{
			ItemInvenBasic itemInven = _itemInvenList[i];

			if(itemInven == null)
			{
				continue;
			}

			if(itemInven.GetCategory() == 0)
			{
				continue;
			}
			
			if(itemInven.IsEquipPieceSummon() == true)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// True when any state-1 category 1 entry has the RT_SCOUT_NEW_CHECK resources type.
	/// </summary>
	public static bool IsNewCharScout()
	{
		for(int i = 0; i < _itemInvenList.Count; ++i)
		{
			ItemInvenBasic itemInven = _itemInvenList[i];

			if(itemInven == null)
			{
				continue;
			}
			
			if(itemInven.GetState() != 1)
			{
				continue;
			}

			if(itemInven.GetCategory() != 1)
			{
				continue;
			}
			
			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_itemInvenList[i].GetCode());

			if(resourcesBasic == null)
			{
				continue;
			}
			
			if(resourcesBasic._resourceType == (int)ResourcesType.RT_SCOUT_NEW_CHECK)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Lists the four resources types whose state 1 survives InsertInven; all others are reset to 0
	/// there.
	/// </summary>
	private static bool CheckResourcesNew(ResourcesType _resourcesType)
	{
		switch(_resourcesType)
		{
		case ResourcesType.RT_SCOUT_NEW_CHECK:
		case ResourcesType.RT_EQUIP_ENCHANT:
		case ResourcesType.RT_TARGET_ITEM_SELECT:
		case ResourcesType.RT_LEADERFRAME:
			return true;
		}
		return false;
	}
}
