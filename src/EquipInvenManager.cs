/*
 * Keeps the player's equipment inventory in a static list and saves a state byte for each item in
 * PlayerPrefs, under a key built from the user index and the item index. A second list holds a
 * filtered, scored and sorted view. EquipItemListSortByType rebuilds that view from scratch on
 * every call, and GetBasicBySortArray reads it. _newInvenCount caches how many items have state 1:
 * CheckNewInven recomputes it, while SavePlayerPrefsByClearNewState sets it to zero directly.
 * LoadPlayerPrefs only walks entries already in the list, so items must be inserted before it
 * runs. The mountability checks compare an item's star and character-type requirements against a
 * CharBasic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EquipInvenManager
{
	/// <summary>
	/// Main inventory list in insertion order; sorting never reorders this list.
	/// </summary>
	private static List<EquipInvenBasic> _equipInven = new List<EquipInvenBasic>();
	/// <summary>
	/// Sorted view over _equipInven that holds only entries whose GetBasic is not null;
	/// EquipItemListSortByType clears and refills it.
	/// </summary>
	private static List<EquipInvenBasic> _equipInvenSortList = new List<EquipInvenBasic>();
	private static int _newInvenCount = 0;

	public static void LoadPlayerPrefs()
	{
		for (int i = 0; i < _equipInven.Count; i++)
		{
			EquipInvenBasic equipInvenBasic = _equipInven[i];
			// The key is the prefix, the user index, an underscore and the item index; an absent
			// key yields an empty string, and the item keeps its current state.
			string savedState = PlayerPrefs.GetString("_equipInven" + UserDataManager.UserData.GetUserIndex() + "_" + equipInvenBasic.GetIndex());
			if (!string.IsNullOrEmpty(savedState))
			{
				// Convert.ToByte throws on text that is not numeric or lies outside 0 to 255.
				equipInvenBasic.SetState(Convert.ToByte(savedState));
			}
		}
		// The recount runs after all states are restored, so the new count matches the loaded
		// data.
		EquipInvenManager.CheckNewInven();
	}

	/// <summary>
	/// A target code of 0 asks whether any inventory item fits the character; any other code asks
	/// whether that equipment can grow to its next grade. An unknown code returns false.
	/// </summary>
	public static bool IsEixstUpdateEquipmentThanTarget(int _targetEquipCode, CharBasic _charBasic)
	{
		if (_targetEquipCode == 0)
		{
			if (EquipInvenManager.GetCount() <= 0)
			{
				return false;
			}
			if (EquipInvenManager.IsMountableEquip(_charBasic))
			{
				return true;
			}
		}
		else
		{
			EquipmentBasic equipmentByCode = EquipmentInfoData.GetEquipmentByCode(_targetEquipCode);
			if (equipmentByCode != null)
			{
				if (equipmentByCode.GetEquipGrowthBasic() != null && EquipmentInfoData.IsNextEquipGrade(equipmentByCode._subBasic._powerGrade) && EquipmentInfoData.IsGrowPosible(equipmentByCode.GetEquipGrowthBasic()))
				{
					return true;
				}
			}
		}
		return false;
	}

	public static void SaveInvenPlayerPrefs(EquipInvenBasic _invenBasic, bool _save)
	{
		// This only writes to the PlayerPrefs cache; the flush to disk happens below, and only
		// when _save is true.
		PlayerPrefs.SetString("_equipInven" + UserDataManager.UserData.GetUserIndex() + "_" + _invenBasic.GetIndex(), _invenBasic.GetState().ToString());
		if (_save)
		{
			PlayerPrefs.Save();
			EquipInvenManager.CheckNewInven();
		}
	}

	public static void SavePlayerPrefsByClearNewState()
	{
		PlayerPrefs.Save();
		// Zeroing without a recount matches EquipInvenNewStateClear, which has just moved every
		// state-1 item to state 0.
		EquipInvenManager._newInvenCount = 0;
	}

	public static void Clear()
	{
		// Empties only the main list; the sorted view and _newInvenCount keep their values until
		// the next sort or recount.
		EquipInvenManager._equipInven.Clear();
	}

	public static int GetCount()
	{
		return EquipInvenManager._equipInven.Count;
	}

	public static List<EquipInvenBasic> GetEquipInvenBasicList()
	{
		// Returns the live list, so any change the caller makes alters the inventory itself.
		return EquipInvenManager._equipInven;
	}

	public static bool IsMountableEquip(CharBasic _charBasic)
	{
		if (EquipInvenManager._equipInven.Count == 0)
		{
			return false;
		}
		// A negative grow type rules the character out before the scan starts; the same check
		// repeats for each item below.
		if (_charBasic._growType < 0)
		{
			return false;
		}
		int i = 0;
		int count = EquipInvenManager._equipInven.Count;
		while (i < count)
		{
			EquipInvenBasic equipInvenBasic = EquipInvenManager._equipInven[i];
			if (equipInvenBasic != null && equipInvenBasic.GetBasic() != null && EquipInvenManager.IsMountableEquipByEquipmentAndCharBasic(equipInvenBasic.GetBasic(), _charBasic))
			{
				return true;
			}
			i++;
		}
		return false;
	}

	/// <summary>
	/// Example: an item that needs 3 stars and has type code 0 fits any character with 3 or more
	/// stars and a non-negative grow type; with type code 7 it fits only characters whose _type is
	/// 7.
	/// </summary>
	public static bool IsMountableEquipByEquipmentAndCharBasic(EquipmentBasic _eBasic, CharBasic _cBasic)
	{
		if (_eBasic._mainBasic._usableCharStarGrade > _cBasic._star)
		{
			return false;
		}
		if (_cBasic._growType < 0)
		{
			return false;
		}
		if (_eBasic._mainBasic._usableCharTypeCode == 0)
		{
			return true;
		}
		if (_eBasic._mainBasic._usableCharTypeCode == _cBasic._type)
		{
			return true;
		}
		return false;
	}

	private static void CheckNewInven()
	{
		EquipInvenManager._newInvenCount = 0;
		int i = 0;
		int count = EquipInvenManager._equipInven.Count;
		while (i < count)
		{
			EquipInvenBasic equipInvenBasic = EquipInvenManager._equipInven[i];
			// State 1 is the only state counted here.
			if (equipInvenBasic.GetState() == 1)
			{
				EquipInvenManager._newInvenCount++;
			}
			i++;
		}
	}

	public static int GetInvenNewCount()
	{
		return EquipInvenManager._newInvenCount;
	}

	/// <summary>
	/// Missions fire only for items inserted in state 1. With _save false, nothing is persisted and
	/// the sorted view is not rebuilt until SortEquipInvenBasicList runs.
	/// </summary>
	public static EquipInvenBasic InsertInven(EquipInvenBasic _basic, bool _save = true)
	{
		EquipInvenManager._equipInven.Add(_basic);
		if (_basic.GetState() == 1)
		{
			MissionManager.CompleteMission(MissionClearType.MCT_EQUIP_QUALITY_GRADE_LIMIT_GET, _basic.GetStar(), 1);
			MissionManager.CompleteMission(MissionClearType.MCT_EQUIP_GRADE_INVEN, _basic.GetUniqueEquipType(), 1);
		}
		if (_save)
		{
			EquipInvenManager.SaveInvenPlayerPrefs(_basic, _save);
			EquipInvenManager.SortEquipInvenBasicList();
		}
		return _basic;
	}

	public static void SetEquipInvenState(uint _index, byte _state)
	{
		int i = 0;
		int count = EquipInvenManager._equipInven.Count;
		while (i < count)
		{
			EquipInvenBasic equipInvenBasic = EquipInvenManager._equipInven[i];
			if (equipInvenBasic.GetIndex() == _index)
			{
				equipInvenBasic.SetState(_state);
				// Saving with true flushes PlayerPrefs and recounts new items after each single
				// state change.
				EquipInvenManager.SaveInvenPlayerPrefs(equipInvenBasic, true);
				break;
			}
			i++;
		}
	}

	/// <summary>
	/// A linear count over all items; it returns zero on an empty inventory.
	/// </summary>
	public static int GetEquipInvenStateCount(byte _state)
	{
		int stateCount = 0;
		int i = 0;
		int count = EquipInvenManager._equipInven.Count;
		while (i < count)
		{
			EquipInvenBasic equipInvenBasic = EquipInvenManager._equipInven[i];
			if (equipInvenBasic.GetState() == _state)
			{
				stateCount++;
			}
			i++;
		}
		return stateCount;
	}

	public static void EquipInvenNewStateClear()
	{
		int i = 0;
		int count = EquipInvenManager._equipInven.Count;
		while (i < count)
		{
			EquipInvenBasic equipInvenBasic = EquipInvenManager._equipInven[i];
			if (equipInvenBasic.GetState() == 1)
			{
				equipInvenBasic.SetState(0);
				// The flush is deferred to a single PlayerPrefs.Save after the loop, instead of
				// one per item.
				EquipInvenManager.SaveInvenPlayerPrefs(equipInvenBasic, false);
			}
			i++;
		}
		EquipInvenManager.SavePlayerPrefsByClearNewState();
	}

	public static EquipInvenBasic GetEquipInvenByArray(int _array)
	{
		// Only the upper bound is checked here.
		if (_array >= EquipInvenManager.GetCount())
		{
			return null;
		}
		return EquipInvenManager._equipInven[_array];
	}

	public static EquipInvenBasic GetEquipInvenByIndex(uint _index)
	{
		// Index 0 is treated as no item and returns null without a search.
		if (_index == 0u)
		{
			return null;
		}
		int i = 0;
		int count = EquipInvenManager._equipInven.Count;
		while (i < count)
		{
			EquipInvenBasic equipInvenBasic = EquipInvenManager._equipInven[i];
			if (equipInvenBasic.GetIndex() == _index)
			{
				return equipInvenBasic;
			}
			i++;
		}
		return null;
	}

	/// <summary>
	/// Removes only the first entry with a matching index; its PlayerPrefs key, the sorted view and
	/// _newInvenCount are left as they were.
	/// </summary>
	public static void RemoveInvenByClient(uint _index)
	{
		int i = 0;
		int count = EquipInvenManager._equipInven.Count;
		while (i < count)
		{
			EquipInvenBasic equipInvenBasic = EquipInvenManager._equipInven[i];
			if (equipInvenBasic.GetIndex() == _index)
			{
				EquipInvenManager._equipInven.Remove(equipInvenBasic);
				break;
			}
			i++;
		}
	}

	/// <summary>
	/// Each index in the list removes at most one matching entry, and indexes that are not found
	/// are skipped. The inner count is re-read for each index because earlier removals shrink the
	/// list.
	/// </summary>
	public static void RemoveInvenByClient(List<uint> _indexList)
	{
		for (int i = 0; i < _indexList.Count; i++)
		{
			int j = 0;
			int count = EquipInvenManager._equipInven.Count;
			while (j < count)
			{
				EquipInvenBasic equipInvenBasic = EquipInvenManager._equipInven[j];
				if (equipInvenBasic.GetIndex() == _indexList[i])
				{
					EquipInvenManager._equipInven.Remove(equipInvenBasic);
					break;
				}
				j++;
			}
		}
	}

	public static bool IsEquipInvenMaxCheck(int _addCount)
	{
		// Example: with a maximum of 100, 98 items plus 3 gives 101 and returns true; 97 plus 3
		// gives 100 and returns false.
		return EquipInvenManager.GetCount() + _addCount > UserDataManager.UserData.GetMaxEquipInventory();
	}

	public static void SortEquipInvenBasicList()
	{
		// Uses the user's saved sort type and direction, with no reference equipment.
		EquipInvenManager.EquipItemListSortByType(new EquipSortInfoData(UserDataManager.EquipInventorySortType, UserDataManager.EquipInventorySortDescending), null);
	}

	public static EquipInvenBasic GetBasicBySortArray(int _array)
	{
		if (_array < EquipInvenManager._equipInvenSortList.Count)
		{
			return EquipInvenManager._equipInvenSortList[_array];
		}
		return null;
	}

	/// <summary>
	/// The returned list is the same static instance that the next call clears and refills, so a
	/// caller holding it sees it change.
	/// </summary>
	public static List<EquipInvenBasic> EquipItemListSortByType(EquipSortInfoData _data, EquipmentBasic _basic = null)
	{
		EquipInvenManager._equipInvenSortList.Clear();
		int i = 0;
		int count = EquipInvenManager._equipInven.Count;
		while (i < count)
		{
			EquipmentBasic basic = EquipInvenManager._equipInven[i].GetBasic();
			if (basic != null)
			{
				EquipInvenManager._equipInvenSortList.Add(EquipInvenManager._equipInven[i]);
			}
			i++;
		}
		i = 0;
		count = EquipInvenManager._equipInvenSortList.Count;
		while (i < count)
		{
			// SortUtil stores a score on each entry; the optional _basic is passed along as a
			// reference for scoring.
			SortUtil.EquipInvenCreteSortTotalScore(EquipInvenManager._equipInvenSortList[i], (EquipSortType)_data.GetSortType(), _basic);
			i++;
		}
		// The multiplier is 1 when descending and -1 otherwise, and comparing y before x orders
		// the transformed scores from high to low. Example: scores 5 and 9 come out as 9 then 5
		// when descending; when ascending they become -5 and -9, so 5 comes first. List.Sort is
		// not stable, so equal scores may swap order.
		EquipInvenManager._equipInvenSortList.Sort((EquipInvenBasic x, EquipInvenBasic y) => (y.GetSortTotalScore() * (!_data.IsDescending() ? -1 : 1)).CompareTo(x.GetSortTotalScore() * (!_data.IsDescending() ? -1 : 1)));
		return EquipInvenManager._equipInvenSortList;
	}
}
