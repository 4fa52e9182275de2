/*
 * Keeps the player's soul items as a static master list plus a filtered, sorted view rebuilt on
 * demand, a list of base codes obtained, and a count of items still marked new. Each item's state
 * byte is persisted in PlayerPrefs under a key built from the user index and the inventory index,
 * and LoadPlayerPrefs restores those states once the items are inserted. Inserting, removing,
 * equipping and unequipping report to IssueUpdateProc when it exists. Removal and equip changes
 * rebuild the sorted view directly.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;


public static class SoulItemInvenManager 
{
    /// <summary>
    /// Master list of every item; _soulItemInvenSortList is rebuilt from it by
    /// SoulItemListSortByType and can leave out equipped items and items without base data.
    /// </summary>
    private static List<SoulItemInvenBasic> _soulItemInven = new List<SoulItemInvenBasic>();
    private static List<SoulItemInvenBasic> _soulItemInvenSortList = new List<SoulItemInvenBasic>();
    private static List<int> _collectionSoulItemList = new List<int>();

    static private int _newInvenCount = 0;

    /// <summary>
    /// The collection list is kept here; ClearCollectionCharList empties it separately.
    /// </summary>
    public static void Clear() 
    {
        _newInvenCount = 0;
        _soulItemInven.Clear();
        _soulItemInvenSortList.Clear();
    }

    public static void ClearCollectionCharList()
    {
        _collectionSoulItemList.Clear();
    }

    /// <summary>
    /// Counts the sorted view, not the master list, so after the default sort equipped items are
    /// not counted; IsSoulItemInvenMaxCheck relies on this count.
    /// </summary>
    public static int GetCount() { return _soulItemInvenSortList.Count; }

    /// <summary>
    /// Must run after the items are inserted, since only items already in the master list get a
    /// saved state. Each value passes through SetState, so the lock-keeping rule there applies, and
    /// the new count is then recomputed.
    /// </summary>
    public static void LoadPlayerPrefs()
    {
        for (int i = 0, iCount = _soulItemInven.Count; i < iCount; i++)
        {
            SoulItemInvenBasic invenJoob = _soulItemInven[i];
            string Jp_key = "_soulItemInven" + UserDataManager.UserData.GetUserIndex() + "_" + invenJoob.GetIndex().ToString();
            string Ms_key = PlayerPrefs.GetString(Jp_key);
            if (string.IsNullOrEmpty(Ms_key))
            {
                continue;
            }
            invenJoob.SetState(Convert.ToByte(Ms_key));
        }

        CheckNewInven();
    }

    public static void CheckNewInven()
    {
        // Only unequipped items in NEW or NEW_LOCK are counted.
        _newInvenCount = 0;
        for (int i = 0, iCount = _soulItemInven.Count; i < iCount; i++)
        {
            SoulItemInvenBasic invenJoob = _soulItemInven[i];
            if (invenJoob.IsUsing())
            {
                continue;
            }
            if (invenJoob.GetState() == (byte)(eSOUL_ITEM_STATE.NEW) || invenJoob.GetState() == (byte)(eSOUL_ITEM_STATE.NEW_LOCK))
            {
                _newInvenCount++;
            }
        }
    }

    /// <summary>
    /// Each new state becomes its seen counterpart, keeping any lock, and is written without
    /// counting; the final call flushes PlayerPrefs and zeroes the new count.
    /// </summary>
    public static void SoulItemInvenNewStateClear()
    {
        for (int i = 0, iCount = _soulItemInven.Count; i < iCount; i++)
        {
            SoulItemInvenBasic invenJoob = _soulItemInven[i];
            if (invenJoob.GetState() == (byte)(eSOUL_ITEM_STATE.NEW) )
            {
                invenJoob.SetState((byte)(eSOUL_ITEM_STATE.WATCH));
                SaveInvenPlayerPrefs(invenJoob,false);
            }
            else if (invenJoob.GetState() == (byte)(eSOUL_ITEM_STATE.NEW_LOCK))
            {
                invenJoob.SetState((byte)(eSOUL_ITEM_STATE.WATCH_LOCK));
                SaveInvenPlayerPrefs(invenJoob, false);
            }
        }
        SavePlayerPrefsByClearNewState();
    }

    /// <summary>
    /// Writes the key without flushing to disk; with _save set, an item in NEW or NEW_LOCK raises
    /// the new count, without the equipped check that CheckNewInven makes.
    /// </summary>
    public static void SaveInvenPlayerPrefs(SoulItemInvenBasic _invenBasic,bool _save)
    {
        string key = "_soulItemInven" + UserDataManager.UserData.GetUserIndex() + "_" + _invenBasic.GetIndex().ToString();
        PlayerPrefs.SetString(key, _invenBasic.GetState().ToString());
        if (_save)
        {
            if (_invenBasic.GetState() == (byte)(eSOUL_ITEM_STATE.NEW) || _invenBasic.GetState() == (byte)(eSOUL_ITEM_STATE.NEW_LOCK))
            {
                _newInvenCount++;
            }
        }
        
    }

    public static void SavePlayerPrefsByClearNewState()
    {
        PlayerPrefs.Save();
        _newInvenCount = 0;
    }

    public static int GetInvenNewCount() { return _newInvenCount; }

    /// <summary>
    /// Only items arriving as NEW are auto-locked, reported and added to the collection. When their
    /// group code is at or above the default-lock threshold, the state is switched to NEW_LOCK
    /// locally and a lock request is sent. The same instance is returned.
    /// </summary>
    public static SoulItemInvenBasic InsertInven(SoulItemInvenBasic _basic,bool _save = true)
    {
        _soulItemInven.Add(_basic);

        if (_basic.GetState() == (byte)eSOUL_ITEM_STATE.NEW)
        {
            if (SoulItemInfoData.GetDefaultLockGroupCode() <= _basic.GetGroupCode())
            {
                _basic.SetState((byte)eSOUL_ITEM_STATE.NEW_LOCK);
                WebServerModule.instance.Request(new SoulItemInvenLockRequest(_basic.GetIndex(), 1, null));
            }

            if (IssueUpdateProc.instance)
            {
                if (_basic.GetBasic() != null)
                {
                    IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_SOUL_ITEM_UPDATE, IssueUpdateStateType.PLUS, new IssueProcCharData(0, 0, _basic.GetBasic()._charUniqueCode)));
                }
                IssueUpdateProc.instance.ProcCheckNewSoulItemInven();
            }
            InsertCollectionList(_basic.GetCode());
        }

        // With _save, flushing and resorting are handed to IssueUpdateProc rather than done here.
        if (_save)
        {
            SaveInvenPlayerPrefs(_basic,_save);
            if (IssueUpdateProc.instance)
            {
                IssueUpdateProc.instance.ProcPlayerPrefsSave();
                IssueUpdateProc.instance.ProcSortSoulItemInven();
            }
        }

        return _basic;
    }

    /// <summary>
    /// Uses the user's saved sort type and direction, and excludes equipped items.
    /// </summary>
    public static void SortSoulItemInvenBasicList()
    {
        SoulItemListSortByType(true, new SoulItemSortInfoData(UserDataManager.SoulItemInventorySortType, UserDataManager.SoulItemInventorySortDescending));
    }

    /// <summary>
    /// Clears and refills the one shared view list and returns it, so a list a caller keeps changes
    /// on the next sort. A target item that has base data passes its base data and equipped
    /// character index to the score function, along with _charUniqueCode.
    /// </summary>
    public static List<SoulItemInvenBasic> SoulItemListSortByType(bool _isUsingCheck, SoulItemSortInfoData _data, SoulItemInvenBasic _targetInvenBasic = null, int _charUniqueCode = 0)
    {
        _soulItemInvenSortList.Clear();
        // 1. filtering
        {
            for (int i = 0, count = _soulItemInven.Count; i < count; i++)
            {
                if (_isUsingCheck && _soulItemInven[i].IsUsing())
                {
                    continue;
                }
                SoulItemBasic soulItemBasic = _soulItemInven[i].GetBasic();
                if (soulItemBasic == null)
                {
                    continue;
                }
                _soulItemInvenSortList.Add(_soulItemInven[i]);
            }
        }

        SoulItemBasic tempTargetSoulItemBasic = null;
        uint tempCharInvenIndex = 0;
        if(_targetInvenBasic != null && _targetInvenBasic.GetBasic() != null)
        {
            tempTargetSoulItemBasic = _targetInvenBasic.GetBasic();
            tempCharInvenIndex = _targetInvenBasic.GetUsingCharIndex();
        }

        // 2. sortValue setting
        for (int i = 0, count = _soulItemInvenSortList.Count; i < count; i++)
        {
            // Every score is set first because the comparison below only reads stored scores. Both
            // scores are multiplied by 1 when descending and by -1 otherwise, and y is compared
            // against x, so scores 9 and 5 come out 9, 5 descending and 5, 9 ascending. List.Sort
            // is not stable, so equal scores have no fixed order.
            SortUtil.SoulItmeInvenCreteSortTotalScore(_soulItemInvenSortList[i], (SoulItemSortType)_data.GetSortType(), tempTargetSoulItemBasic, _charUniqueCode, tempCharInvenIndex);
        }
        // 3. default list sorting
        _soulItemInvenSortList.Sort((x, y) => (y.GetSortTotalScore() * (_data.IsDescending()?(1):(-1))).CompareTo(x.GetSortTotalScore() * (_data.IsDescending() ? (1) : (-1))));

        return _soulItemInvenSortList;
    }

    /// <summary>
    /// For example, 98 items plus 3 against a maximum of 100 returns true, while exactly reaching
    /// the maximum returns false.
    /// </summary>
    public static bool IsSoulItemInvenMaxCheck(int _addCount)
    {
        if (GetCount() + _addCount > UserDataManager.UserData.GetMaxSoulItemInventory())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Searches only the sorted view, so an item left out by the last sort is not found here; index
    /// 0 returns null.
    /// </summary>
    public static SoulItemInvenBasic GetSoulItemInvenByIndex(uint _index)
    {
        if (_index == 0)
        {
            return null;
        }

        for (int i = 0, iCount = _soulItemInvenSortList.Count; i < iCount; i++)
        {
            SoulItemInvenBasic invenJoob = _soulItemInvenSortList[i];
            if (invenJoob.GetIndex() == _index)
            {
                return invenJoob;
            }
        }
        return null;
    }

    public static List<SoulItemInvenBasic> GetSoulItemSortItemList()
    {
        return _soulItemInvenSortList;
    }

    public static SoulItemInvenBasic GetTotalSoulItemInvenByIndex(uint _index)
    {
        if (_index == 0)
        {
            return null;
        }

        for (int i = 0, iCount = _soulItemInven.Count; i < iCount; i++)
        {
            SoulItemInvenBasic invenJoob = _soulItemInven[i];
            if (invenJoob.GetIndex() == _index)
            {
                return invenJoob;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null when the position is at or past the end of the sorted view.
    /// </summary>
    public static SoulItemInvenBasic GetSoulItemInvenBySortArray(int _array)
    {
        if (_array < _soulItemInvenSortList.Count)
        {
            return _soulItemInvenSortList[_array];
        }
        return null;
    }

    /// <summary>
    /// Removing shrinks the list under the cached count, so the inner loop breaks right after the
    /// first match; indexes not found are skipped. Character codes of removed items with base data
    /// are gathered for one MINUS update after the view is rebuilt.
    /// </summary>
    public static void RemoveInvenByClient(List<uint> _indexList)
    {
        List<IssueProcCharData> charDataList = new List<IssueProcCharData>();
        for (int i = 0; i < _indexList.Count; i++)
        {
            for (int j = 0, jCount = _soulItemInven.Count; j < jCount; j++)
            {
                SoulItemInvenBasic invenJoob = _soulItemInven[j];
                if (invenJoob.GetIndex() == _indexList[i])
                {
                    if (invenJoob.GetBasic() != null)
                    {
                        charDataList.Add(new IssueProcCharData(0, 0, invenJoob.GetBasic()._charUniqueCode));
                    }
                    _soulItemInven.Remove(invenJoob);
                    break;
                }
            }
        }
        // sort
        SortSoulItemInvenBasicList();

        if (IssueUpdateProc.instance)
        {
            IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_SOUL_ITEM_UPDATE, IssueUpdateStateType.MINUS, charDataList));
        }
    }

    /// <summary>
    /// Only the first item with the index is changed, and it is saved with counting, so a new state
    /// raises the new count.
    /// </summary>
    public static void SetInvenState(uint _index, byte _state)
    {
        for (int j = 0, jCount = _soulItemInven.Count; j < jCount; j++)
        {
            SoulItemInvenBasic invenJoob = _soulItemInven[j];
            if (invenJoob.GetIndex() != _index)
            {
                continue;
            }
            invenJoob.SetState(_state);
            SaveInvenPlayerPrefs(invenJoob,true);
            break;
        }
    }

    /// <summary>
    /// Matches the full code, so the level must match too; the first hit is returned.
    /// </summary>
    public static SoulItemInvenBasic GetSoulItemInvenByUseing(uint _charIndex, int _fullCode)
    {
        for (int i = 0, iCount = _soulItemInven.Count; i < iCount; i++)
        {
            SoulItemInvenBasic invenJoob = _soulItemInven[i];
            if (invenJoob.GetUsingCharIndex() != _charIndex)
            {
                continue;
            }
            if (invenJoob.GetFullCode() != _fullCode)
            {
                continue;
            }
            return invenJoob;
        }
        return null;
    }

    /// <summary>
    /// A non-zero item index equips that item to the character, while zero unequips whichever item
    /// that character has in the given slot type. The update is MINUS after equipping and PLUS
    /// after unequipping, with character code 0 when no item or base data was found.
    /// </summary>
    public static void SetSoulItemUseCharIndex(uint _charIndex, uint _soulItemIndex, int _slotType)
    {
        int charUniqueCode = 0;
        if (_soulItemIndex != 0)
        {
            for (int i = 0, iCount = _soulItemInven.Count; i < iCount; i++)
            {
                SoulItemInvenBasic invenJoob = _soulItemInven[i];
                if (invenJoob.GetIndex() != _soulItemIndex)
                {
                    continue;
                }
                invenJoob.SetUsingCharIndex(_charIndex);

                if (invenJoob.GetBasic() != null)
                {
                    charUniqueCode = invenJoob.GetBasic()._charUniqueCode;
                }
                break;
            }

        }
        else
        {
            for (int i = 0, iCount = _soulItemInven.Count; i < iCount; i++)
            {
                SoulItemInvenBasic invenJoob = _soulItemInven[i];
                if (invenJoob.GetUsingCharIndex() != _charIndex)
                {
                    continue;
                }
                if (invenJoob.GetBasicType() != _slotType)
                {
                    continue;
                }
                invenJoob.SetUsingCharIndex(0);
                if (invenJoob.GetBasic() != null)
                {
                    charUniqueCode = invenJoob.GetBasic()._charUniqueCode;
                }

                break;
            }
        }

        // sort
        SortSoulItemInvenBasicList();

        if (IssueUpdateProc.instance)
        {
            if (_soulItemIndex != 0)
            {
                IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_SOUL_ITEM_UPDATE, IssueUpdateStateType.MINUS, new IssueProcCharData(0, 0, charUniqueCode)));
            }
            else
            {
                IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_SOUL_ITEM_UPDATE, IssueUpdateStateType.PLUS, new IssueProcCharData(0, 0, charUniqueCode)));
            }
        }

    }

    /// <summary>
    /// Only the first item with the index gains experience; an unknown index does nothing.
    /// </summary>
    public static void AddCharExpertByClient(uint _index , int _expert)
    {
        for (int i = 0; i < _soulItemInven.Count; i++ )
        {
            SoulItemInvenBasic invenJoob = _soulItemInven[i];
            if (invenJoob.GetIndex() == _index)
            {
                invenJoob.AddExpert(_expert);
                break;
            }
        }

    }

    /// <summary>
    /// Each code is added at most once.
    /// </summary>
    public static void InsertCollectionList(int _code)
    {
        if (!IsCollection(_code))
        {
            _collectionSoulItemList.Add(_code);
        }
    }

    public static bool IsCollection(int _code)
    {
        if (_collectionSoulItemList.Contains(_code))
        {
            return true;
        }

        return false;
    }
}
