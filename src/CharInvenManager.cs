/*
 * Keeps the player's owned characters in one static list and answers lookups, filters and sorts
 * over it, while pushing every add, removal, lock or growth change to the deck manager, missions,
 * collection rewards, the issue counter and the server. A per-user stored index separates
 * characters the player has seen from ones received since, which drives the "new" flags and
 * counts. A separate collection table tracks, per unique code, a reward state whose even values
 * mean a reward can be claimed. Several lists (sort results, territory results, recommendation
 * order, deck-set data) are cached in static fields, so a builder method must run before the
 * readers that use its list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CharInvenManager
{
    /// <summary>
    /// Growth request types past those of the global GrowthWindowType, which ends with
    /// GWT_ABILITY_TICKET at 14.
    /// </summary>
    public enum GrowthWindowType
    {
        /// <summary>
        /// GWT_ETERNITY_UPGRADE takes 16 by implicit increment, so both values sit past the global
        /// enum's range and cannot collide with it.
        /// </summary>
        GWT_MAX_UPGRADE = 15,
        GWT_ETERNITY_UPGRADE
    }

    /// <summary>
    /// Highest inventory index the player is counted as having seen; items with a larger index are
    /// flagged new. It is stored per user in PlayerPrefs as a decimal string.
    /// </summary>
    private static uint _lastInsertCharIndex = 0;
    /// <summary>
    /// Both counts are rebuilt only by CheckNewInven and zeroed by SavePlayerPrefsByClearNewState;
    /// other changes leave them stale until one of those runs.
    /// </summary>
    private static int _newInvenCount = 0;
    private static int _newInvenCountByBattle = 0;
    /// <summary>
    /// A newly received regen-type character whose star equals this value is locked automatically
    /// in InsertInven.
    /// </summary>
    private static int _defaultLockStarValue = 5;

    /// <summary>
    /// Running totals used only for the tracking events; incremented on insert, decremented on
    /// client-side removal, and zeroed only by Clear.
    /// </summary>
    private static int _invenNRUFourStarCount = 0;
    private static int _invenNRUFiveStarCount = 0;

    /// <summary>
    /// Master inventory. LoadPlayerPrefs sorts it by index ascending, and InsertInven appends, so
    /// its last element is read as the latest index.
    /// </summary>
    private static List<CharInvenBasic> _charInven = new List<CharInvenBasic>();

    public static void LoadPlayerPrefs()
    {
        // Reset first so that an empty inventory with no stored value leaves the seen index at 0.
        _lastInsertCharIndex = 0;

        DateTickCheck tick = new DateTickCheck("Char Inven Load PlayerPrefs : ");
        // Sorting by index ascending puts the highest index last, which the fallback below relies
        // on.
        _charInven.Sort((x, y) => x.GetIndex().CompareTo(y.GetIndex()));
        string id = PlayerPrefs.GetString("_charInvenLastIndex" + UserDataManager.UserData.GetUserIndex().ToString());
        // With no stored value, everything currently owned is treated as seen: the highest index
        // is written out and nothing is flagged new. Otherwise the stored string is parsed, and
        // Convert.ToUInt32 throws if it is not a valid unsigned number.
        if (string.IsNullOrEmpty(id) == true)
        {
            if (_charInven.Count > 0)
            {
                _lastInsertCharIndex = _charInven[_charInven.Count - 1].GetIndex();
                PlayerPrefs.SetString("_charInvenLastIndex" + UserDataManager.UserData.GetUserIndex().ToString(), _lastInsertCharIndex.ToString());
                PlayerPrefs.Save();
            }
        }
        else
        {
            _lastInsertCharIndex = Convert.ToUInt32(id);
        }

        // Example: stored index 120 and items 118, 121, 125 mark 121 and 125 as new.
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            if (basic.GetIndex() > _lastInsertCharIndex)
            {
                basic.SetState((byte)CharInvenState.CIS_NEW);
            }
        }

        // Counts are recomputed only after the new flags are set, so they reflect this load.
        CheckNewInven();

        if (IssueUpdateProc.instance)
        {
            // A character update is sent with no per-character data after loading.
            IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_UPDATE, IssueUpdateStateType.NONE, null));
        }

        tick.WriteLog(TickCheckLog.TCL_NORMAL);
    }

    public static void SavePlayerPrefsByClearNewState()
    {
        // Takes the last list element's index as the new seen mark and writes only when it
        // changed, avoiding a PlayerPrefs save on every call. An empty list keeps the old mark but
        // still zeroes the counts.
        if (_charInven.Count > 0)
        {
            var tempIndex = _charInven[_charInven.Count - 1].GetIndex();
            if (_lastInsertCharIndex != tempIndex)
            {
                _lastInsertCharIndex = tempIndex;
                PlayerPrefs.SetString("_charInvenLastIndex" + UserDataManager.UserData.GetUserIndex().ToString(), _lastInsertCharIndex.ToString());
                PlayerPrefs.Save();
            }
        }

        _newInvenCount = 0;
        _newInvenCountByBattle = 0;
    }

    #region Char Collection
    /// <summary>
    /// Maps a unique code (character code divided by 10) to its reward state; -1 marks a no-growth
    /// character. Even states are mirrored into _rewardPossibleCharList by SetRewardPossibleChar.
    /// </summary>
    private static Dictionary<int, int> _collectionCharTable = new Dictionary<int, int>();
    private static List<int> _rewardPossibleCharList = new List<int>();
    /// <summary>
    /// Unknown codes are ignored. Growth types at or below GT_NO_GROW are forced to state -1, and
    /// because -1 % 2 is -1 in C#, such entries are never listed as rewardable.
    /// </summary>
    public static void InsertCollectionChar(int _code, int _rewardState = 0)
    {
        CharBasic charBasic = CharInfoData.GetCharBasicByCode(_code);
        if (charBasic == null)
        {
            return;
        }

        if (charBasic._growType <= (int)GrowType.GT_NO_GROW)
        {
            _rewardState = -1;
        }

        // Example: code 1234 gives unique code 123, so every variant 1230 to 1239 shares one
        // collection entry.
        int uniqueCode = _code / 10;
        if (IsCollection(uniqueCode) == false)
        {
            _collectionCharTable.Add(uniqueCode, _rewardState);
            SetRewardPossibleChar(uniqueCode, _rewardState);
        }
        else if (_rewardState > 0 && _rewardState > _collectionCharTable[uniqueCode])
        {
            _collectionCharTable[uniqueCode] = _rewardState;
        }
    }

    public static void UpdateCollectionChar(int _uniqueCode, int _rewardState)
    {
        // Only states 0 through 11 are accepted; anything else is logged and dropped. Unlike
        // InsertCollectionChar, the state may go down here.
        if (_rewardState < 0 || _rewardState >= 12)
        {
            GameUtil.LogWarning("UpdateCollectionChar Out of Range // Update RewardState : " + _rewardState);
            return;
        }

        if (IsCollection(_uniqueCode))
        {
            _collectionCharTable[_uniqueCode] = _rewardState;
            SetRewardPossibleChar(_uniqueCode, _rewardState);
        }
        else
        {
            GameUtil.LogWarning("UpdateCollectionChar Not Found Collection Char // Update Char Unique Code : " + _uniqueCode);
        }
    }

    /// <summary>
    /// Returns -1 both for a code never collected and for a no-growth entry, so callers cannot tell
    /// the two apart from this value.
    /// </summary>
    public static int GetCollectionCharRewardState(int _uniqueCode)
    {
        if (IsCollection(_uniqueCode) == false)
        {
            return -1;
        }

        return _collectionCharTable[_uniqueCode];
    }

    public static bool IsCollection(int _uniqueCode)
    {
        if (_collectionCharTable.ContainsKey(_uniqueCode))
        {
            return true;
        }

        return false;
    }

    public static bool IsCollectionReward()
    {
        return _rewardPossibleCharList.Count > 0;
    }

    public static bool IsCollectionReward(int _uniqueCode)
    {
        return _rewardPossibleCharList.Contains(_uniqueCode);
    }

    public static void ClearCollectionCharList()
    {
        _collectionCharTable.Clear();
        _rewardPossibleCharList.Clear();
    }

    /// <summary>
    /// Even state means a reward is ready, odd means it is not; the Contains checks keep the list
    /// free of duplicates. Example: state 2 adds the code, state 3 removes it.
    /// </summary>
    private static void SetRewardPossibleChar(int _uniqueCode, int _rewardState)
    {
        if (_rewardState % 2 == 0)
        {
            if (_rewardPossibleCharList.Contains(_uniqueCode) == false)
            {
                _rewardPossibleCharList.Add(_uniqueCode);
            }
        }
        else
        {
            if (_rewardPossibleCharList.Contains(_uniqueCode))
            {
                _rewardPossibleCharList.Remove(_uniqueCode);
            }
        }
    }
    #endregion

    /// <summary>
    /// Leaves the collection table, new counts and seen index untouched; those have their own reset
    /// paths.
    /// </summary>
    public static void Clear()
    {
        _charInven.Clear();
        _invenNRUFourStarCount = 0;
        _invenNRUFiveStarCount = 0;
    }

    public static int GetCount()
    {
        return _charInven.Count;
    }

    /// <summary>
    /// Returns the live list, so callers that modify it change the inventory itself.
    /// </summary>
    public static List<CharInvenBasic> GetAllInvenList()
    {
        return _charInven;
    }

    /// <summary>
    /// Characters in a current deck are skipped entirely. The battle count adds only new characters
    /// whose growth type is GT_NO_GROW or above, so it never exceeds the total new count.
    /// </summary>
    public static void CheckNewInven()
    {
        _newInvenCount = 0;
        _newInvenCountByBattle = 0;
        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (CharDeckManager.IsDeckCharCheckByInvenIndex(_charInven[i].GetIndex()) == true)
                continue;

            if (_charInven[i].IsNew() == true)
            {
                _newInvenCount++;
                if (_charInven[i].GetCharBasic() != null
                    && _charInven[i].GetCharBasic()._growType >= (int)GrowType.GT_NO_GROW)
                {
                    _newInvenCountByBattle++;
                }
            }
        }
    }

    public static int GetInvenNewCount()
    {
        return _newInvenCount;
    }

    public static int GetInvenNewCountByBattle()
    {
        return _newInvenCountByBattle;
    }

    public static int GetCharInvenStateCount(byte _state)
    {
        int result = 0;
        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (_charInven[i].GetState() == _state)
            {
                result++;
            }
        }
        return result;
    }

    /// <summary>
    /// The state is always stored. An issue is sent only when the issue handler exists and
    /// _isCheckIssue is set: the four lock states count as MINUS, the four unlocked states as PLUS,
    /// and any other state value sends nothing.
    /// </summary>
    public static void SetCharInvenState(CharInvenBasic _invenBasic, byte _state, bool _isCheckIssue)
    {
        if (_invenBasic == null)
        {
            return;
        }

        _invenBasic.SetState(_state);

        if (IssueUpdateProc.instance)
        {
            if (_isCheckIssue)
            {
                switch ((CharInvenState)_state)
                {
                    case CharInvenState.CIS_LOCK:
                    case CharInvenState.CIS_LOCK_FAVORITE:
                    case CharInvenState.CIS_NEW_LOCK:
                    case CharInvenState.CIS_NEW_LOCK_FAVORITE:
                        IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_UPDATE, IssueUpdateStateType.MINUS, new IssueProcCharData(_invenBasic.GetIndex(), _invenBasic.GetStar(), _invenBasic.GetUniqueCode())));
                        break;

                    case CharInvenState.CIS_NORMAL:
                    case CharInvenState.CIS_FAVORITE:
                    case CharInvenState.CIS_NEW:
                    case CharInvenState.CIS_NEW_FAVORITE:
                        IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_UPDATE, IssueUpdateStateType.PLUS, new IssueProcCharData(_invenBasic.GetIndex(), _invenBasic.GetStar(), _invenBasic.GetUniqueCode())));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Checks only the first item with that index and returns false if none exists.
    /// </summary>
    public static bool IsCharInvenState(uint _index, byte _state)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (_index == _charInven[i].GetIndex())
            {
                return _charInven[i].GetState() == _state;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears every new flag and then moves the seen mark to the last list element so the flags
    /// stay cleared after the next load.
    /// </summary>
    public static void CharInvenNewStateClear()
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (_charInven[i].IsNew() == false)
                continue;

            _charInven[i].RemoveNew();
        }

        SavePlayerPrefsByClearNewState();
    }

    /// <summary>
    /// Clears new flags only on characters with known data and growth type at or above GT_NO_GROW,
    /// matching what CheckNewInven counts per battle. The seen mark still advances to the last
    /// element, so any other new characters are not flagged again after the next load.
    /// </summary>
    public static void CharInvenNewStateClearByBattle()
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (_charInven[i].IsNew() == false)
                continue;

            if (_charInven[i].GetCharBasic() == null)
                continue;

            if (_charInven[i].GetCharBasic()._growType < (int)GrowType.GT_NO_GROW)
                continue;

            _charInven[i].RemoveNew();
        }

        SavePlayerPrefsByClearNewState();
    }

    /// <summary>
    /// Looks only at the first item with that index; a missing index returns false.
    /// </summary>
    public static bool IsCharInvenTerritoryDefense(uint _index)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (_charInven[i].GetIndex() != _index)
                continue;

            if (_charInven[i].IsTerritory())
                return true;

            return false;
        }

        return false;
    }

    /// <summary>
    /// An item with no character data is logged and rejected with null, and nothing is added.
    /// </summary>
    public static CharInvenBasic InsertInven(CharInvenBasic _basic, bool _newCheck)
    {
        if (_basic.GetCharBasic() == null)
        {
            GameUtil.Log("-----------------------CharInvenManager CharBasic == null : " + _basic.GetCode());
            return null;
        }

        _charInven.Add(_basic);

        // Counts the character toward the tracking totals; the event is sent only when _newCheck
        // is set.
        CharInserCheckAppsFlyerEvent(_basic.GetCharBasic(), _newCheck);

        // Only characters at or above GT_NO_GROW are handed to the loading manager.
        if (_basic.GetCharBasic()._growType >= (int)GrowType.GT_NO_GROW)
        {
            CharacterLoadingManager.instance.InsertInvenLoad(_basic);
        }

        // Missions, sub-story, collection and the auto-lock all run only for items already flagged
        // new on arrival.
        if (_basic.IsNew())
        {
            MissionManager.CompleteMission(MissionType.MT_GET_CHAR_ONE_UP, _basic.GetCode());
            MissionManager.CompleteMission(MissionType.MT_GET_CHAR_STAR_UP, _basic.GetStar());
            MissionManager.CompleteMission(MissionType.MT_GET_CHAR, 0);
            MissionManager.CompleteMission(MissionType.MT_GET_CHAR_TYPE_UP, _basic.GetCharType());
            SubStoryData.CompleteSubStory(_basic.GetCharBasic().GetUniqueCode());

            InsertCollectionChar(_basic.GetCode());

            // The lock is applied locally as CIS_NEW_LOCK so the new flag stays, while the server
            // request carries plain CIS_LOCK.
            if (_basic.GetCharBasic()._growType == (int)GrowType.GT_REGEN &&
                _defaultLockStarValue == _basic.GetStar())
            {
                _basic.SetState((byte)CharInvenState.CIS_NEW_LOCK);
                WebServerModule.instance.Request(new CharInvenStateUpdate(_basic.GetIndex(), (byte)CharInvenState.CIS_LOCK));
            }
        }

        // Every insert is counted as PLUS for the issue counter, regardless of _newCheck.
        if (_newCheck && IssueUpdateProc.instance)
        {
            IssueUpdateProc.instance.ProcCheckNewInven();
        }

        if (IssueUpdateProc.instance)
        {
            IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_UPDATE, IssueUpdateStateType.PLUS, new IssueProcCharData(_basic.GetIndex(), _basic.GetStar(), _basic.GetUniqueCode())));
        }
        return _basic;
    }

    /// <summary>
    /// Releases every character assigned to that object by setting its territory to 0, which is
    /// treated as unassigned.
    /// </summary>
    public static void ReturnTerritoryInven(int _objectIndex)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (_charInven[i].GetTerritory() == _objectIndex)
            {
                _charInven[i].SetTerritory(0);
            }
        }
    }

    /// <summary>
    /// Every character in the current deck is assigned to the object, and all of them are reported
    /// in one MINUS update.
    /// </summary>
    public static void CharDeckSetTerritoryInven(int _objectIndex)
    {
        List<IssueProcCharData> tempList = new List<IssueProcCharData>();

        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (CharDeckManager.GetCurrentDeckArrayByInvenIndex(_charInven[i].GetIndex()) != -1)
            {
                _charInven[i].SetTerritory(_objectIndex);
                tempList.Add(new IssueProcCharData(_charInven[i].GetIndex(), _charInven[i].GetStar(), _charInven[i].GetUniqueCode()));
            }
        }

        if (IssueUpdateProc.instance)
        {
            IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_UPDATE, IssueUpdateStateType.MINUS, tempList));
        }
    }

    /// <summary>
    /// Returns false for an unknown index. The star is captured before growth so that the star-up
    /// mission fires only when the growth actually raised it. When the grow-cost check returns
    /// true, a message is sent to _object, so _object must then be non-null.
    /// </summary>
    public static bool GrowthUpInven(uint _index, int _code, GameObject _object)
    {
        int oldInvenStar = 0;

        CharInvenBasic invenBasic = GetCharInvenByIndex(_index);
        if (invenBasic == null)
        {
            return false;
        }

        oldInvenStar = invenBasic.GetStar();
        invenBasic.GrowthUP(_code);

        CharacterLoadingManager.instance.InsertInvenLoad(invenBasic);

        if (CharDeckManager.CheckCharGrowCost(invenBasic) == true)
        {
            _object.SendMessage("CostMaximumOutMsgBox");
        }

        MissionManager.CompleteMission(MissionType.MT_GET_CHAR_ONE_UP, invenBasic.GetCode());
        MissionManager.CompleteMission(MissionType.MT_GET_CHAR, 0);
        MissionManager.CompleteMission(MissionType.MT_GET_CHAR_TYPE_UP, invenBasic.GetCharType());

        if (invenBasic.GetStar() > oldInvenStar)
        {
            MissionManager.CompleteMission(MissionType.MT_GET_CHAR_STAR_UP, invenBasic.GetStar());
        }

        return true;
    }

    public static void SkillUpInven(uint _index, int _skilLv)
    {
        CharInvenBasic invenBasic = GetCharInvenByIndex(_index);
        if (invenBasic == null)
        {
            return;
        }
        invenBasic.SetSkillLevel(_skilLv);
        CharacterLoadingManager.instance.InsertInvenLoad(invenBasic);
    }

    /// <summary>
    /// Picks whichever character is now at position 0 as the new leader and tells the server. The
    /// list must not be empty when this runs.
    /// </summary>
    private static void ExceptionLeaderChange()
    {
        GameUtil.Log("ExceptionLeaderChange");
        CharInvenBasic invenBasic = GetCharInvenByArray(0);
        WebServerModule.instance.Request(new OwnerLeaderCharUpdate(invenBasic.GetIndex()));
    }

    /// <summary>
    /// For each requested index, the first match is removed from both the master and the sorted
    /// list, and the inner loop breaks right away because the list was just changed. Indices that
    /// are not found are skipped silently. The deck save and leader change run at most once after
    /// the loop.
    /// </summary>
    public static void RemoveInvenByClient(List<uint> _indexList, IssueUpdateStateType _state = IssueUpdateStateType.NONE)
    {
        List<IssueProcCharData> tempList = new List<IssueProcCharData>();
        bool leaderExist = false;
        bool deckExist = false;

        for (int i = 0; i < _indexList.Count; ++i)
        {
            for (int j = 0; j < _charInven.Count; ++j)
            {
                CharInvenBasic basic = _charInven[j];
                if (basic.GetIndex() == _indexList[i])
                {
                    // Removed characters are reported with index 0, carrying only star and unique
                    // code.
                    tempList.Add(new IssueProcCharData(0, basic.GetStar(), basic.GetUniqueCode()));
                    _charInven.Remove(basic);
                    _charInvenSortList.Remove(basic);

                    if (CharDeckManager.RemoveCurrentDeck(basic.GetIndex()))
                    {
                        deckExist = true;
                    }

                    if (UserDataManager.UserData.GetLeaderChar() == basic.GetIndex())
                    {
                        leaderExist = true;
                    }

                    CharRemoveCheckAppsFlyerEvent(basic.GetCharBasic(), true);

                    break;
                }
            }
        }

        if (deckExist == true)
        {
            CharDeckManager.SaveCurrentDeckPlayerPrefs();
        }

        if (leaderExist)
        {
            ExceptionLeaderChange();
        }

        if (IssueUpdateProc.instance)
        {
            // Unlike the single-index overload, the update type comes from the caller and defaults
            // to NONE.
            IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_UPDATE, _state, tempList));
        }

        CheckNewInven();
    }

    /// <summary>
    /// The single-index path saves the deck and sends a MINUS update at once. It does not update
    /// the tracking counters, unlike the list overload.
    /// </summary>
    public static void RemoveInvenByClient(uint _index)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            if (basic.GetIndex() == _index)
            {
                _charInven.Remove(basic);
                _charInvenSortList.Remove(basic);

                if (CharDeckManager.RemoveCurrentDeck(basic.GetIndex()))
                {
                    CharDeckManager.SaveCurrentDeckPlayerPrefs();
                }

                if (UserDataManager.UserData.GetLeaderChar() == basic.GetIndex())
                {
                    ExceptionLeaderChange();
                }

                if (IssueUpdateProc.instance)
                {
                    IssueUpdateProc.instance.IssueUpdate(new UpdateAbleToGrowCountData(IssueUpdateType.IUT_CHAR_UPDATE, IssueUpdateStateType.MINUS, new IssueProcCharData(0, basic.GetStar(), basic.GetUniqueCode())));
                }
                break;
            }
        }

        CheckNewInven();
    }

    /// <summary>
    /// Only the upper bound is checked, so callers must pass a non-negative position.
    /// </summary>
    public static CharInvenBasic GetCharInvenByArray(int _array)
    {
        if (_array >= GetCount())
            return null;

        return _charInven[_array];
    }

    public static CharInvenBasic GetCharInvenByIndex(uint _index)
    {
        // Index 0 is never a real item here and returns null without a search.
        if (_index == 0)
            return null;

        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            if (basic.GetIndex() == _index)
            {
                return basic;
            }
        }
        return null;
    }

    /// <summary>
    /// Among copies sharing the unique code, the highest level wins; on equal levels the earlier
    /// item in the list is kept.
    /// </summary>
    public static CharInvenBasic GetCharInvenByUniqueCode(int _uniqueCode)
    {
        CharInvenBasic result = null;
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            CharBasic charBasic = basic.GetCharBasic();

            if (charBasic == null)
            {
                continue;
            }

            if (charBasic.GetUniqueCode() == _uniqueCode)
            {
                if (result == null || result.GetLevel() < basic.GetLevel())
                {
                    result = basic;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first item wearing that costume code, or null.
    /// </summary>
    public static CharInvenBasic GetCharInvenByCostumeCode(int _costumeCode)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            if (basic.GetCostumeCode() == _costumeCode)
            {
                return basic;
            }
        }
        return null;
    }

    /// <summary>
    /// Reused on every call; a returned list is cleared and refilled by the next call, so callers
    /// should copy it if they keep it.
    /// </summary>
    private static List<CharInvenBasic> _charTerritoryList = new List<CharInvenBasic>();
    public static List<CharInvenBasic> GetCharInvenListByTerritoryIndex(int _territoryObjectIndex)
    {
        _charTerritoryList.Clear();

        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            CharBasic charBasic = basic.GetCharBasic();

            if (charBasic == null)
            {
                continue;
            }

            if (basic.GetTerritory() != _territoryObjectIndex)
            {
                continue;
            }

            _charTerritoryList.Add(basic);
        }

        return _charTerritoryList;
    }

    public static CharInvenBasic GetCharInvenByTerritoryIndexAndUniqueCode(int _territoryObjectIndex, int _uniqueCode)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            CharBasic charBasic = basic.GetCharBasic();

            if (charBasic == null)
            {
                continue;
            }

            if (basic.GetTerritory() != _territoryObjectIndex)
            {
                continue;
            }

            if (charBasic.GetUniqueCode() == _uniqueCode)
            {
                return basic;
            }
        }

        return null;
    }

    /// <summary>
    /// A missing equipment index gives code 0, which clears the slot. Any slot type other than slot
    /// 1 or 2 changes no slot, yet the equipment is still removed from its inventory and true is
    /// returned.
    /// </summary>
    public static bool SetEquipSlotItem(uint _index, uint _equipIndex, byte _slotType)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            if (basic.GetIndex() == _index)
            {
                EquipInvenBasic equipBasic = EquipInvenManager.GetEquipInvenByIndex(_equipIndex);

                int fullcode = 0;
                if (equipBasic != null)
                {
                    fullcode = equipBasic.GetCode();
                }

                if (_slotType == (byte)SlotType.ST_SLOT1)
                {
                    basic.SetSlot1(fullcode);
                    MissionManager.CompleteMission(MissionType.MT_EQUIP, 0);
                }
                else if (_slotType == (byte)SlotType.ST_SLOT2)
                {
                    basic.SetSlot2(fullcode);
                    MissionManager.CompleteMission(MissionType.MT_EQUIP, 0);
                }

                EquipInvenManager.RemoveInvenByClient(_equipIndex);
                GameUtil.WebEventIssueCheck();

                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Any slot type other than slot 1 or 2 goes to the third soul item slot. The soul item is then
    /// marked as used by this character and slot.
    /// </summary>
    public static bool SetSoulItemSlotItem(uint _index, uint _soulItemIndex, byte _slotType)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];
            if (basic.GetIndex() == _index)
            {
                SoulItemInvenBasic soulItemInvenBasic = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(_soulItemIndex);

                int fullcode = 0;
                if (soulItemInvenBasic != null)
                {
                    fullcode = soulItemInvenBasic.GetFullCode();
                }

                if (_slotType == (byte)SlotType.ST_SLOT1)
                {
                    basic.SetSoulItem1(fullcode);
                }
                else if (_slotType == (byte)SlotType.ST_SLOT2)
                {
                    basic.SetSoulItem2(fullcode);
                }
                else
                {
                    basic.SetSoulItem3(fullcode);
                }

                SoulItemInvenManager.SetSoulItemUseCharIndex(basic.GetIndex(), _soulItemIndex, (int)_slotType);

                GameUtil.WebEventIssueCheck();

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks for a usable material copy: not the leader, not locked, same unique code, at max
    /// level, and not in territory or any duel, new-star duel or guild defence deck.
    /// </summary>
    public static bool IsCombinationStuffByCharCode(int _charCode)
    {
        int uniquecode = _charCode / 10;
        for (int i = 0; i < _charInven.Count; ++i)
        {
            if (_charInven[i].GetIndex() == UserDataManager.UserData.GetLeaderChar())
            {
                continue;
            }

            if (_charInven[i].IsLock() == true)
            {
                continue;
            }

            CharInvenBasic basic = _charInven[i];

            if (basic.GetUniqueCode() != uniquecode)
            {
                continue;
            }

            if (basic.IsMaxLevel() == false)
            {
                continue;
            }

            if (basic.IsTerritory())
            {
                continue;
            }

            if (CharDeckManager.GetDuelDeckArrayByInvenIndex(basic.GetIndex()) != -1)
            {
                continue;
            }

            if (CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(basic.GetIndex()) != -1)
            {
                continue;
            }

            if (CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(basic.GetIndex()) != -1)
            {
                continue;
            }

            // The copy qualifies when its code is not below the requested one. Example: request
            // 1234 and a free max-level copy 1235 gives true; a copy 1233 does not.
            if (_charCode <= basic.GetCode())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Both experience getters return 0 for an unknown index, the same as a character with no
    /// experience.
    /// </summary>
    public static int GetStuffCharExpert(uint _index)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic invenBasic = _charInven[i];
            if (invenBasic.GetIndex() == _index)
            {
                return invenBasic.GetStuffExpValue();
            }
        }
        return 0;
    }

    public static int GetInvenCharExpert(uint _index)
    {
        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic invenBasic = _charInven[i];
            if (invenBasic.GetIndex() == _index)
            {
                return invenBasic.GetExpert();
            }
        }
        return 0;
    }

    /// <summary>
    /// Does nothing when the index is not owned.
    /// </summary>
    public static void AddCharExpertByClient(uint _index, int _expert)
    {
        for (int i = 0; i < _charInven.Count; i++)
        {
            CharInvenBasic invenBasic = _charInven[i];
            if (invenBasic.GetIndex() == _index)
            {
                invenBasic.AddExpert(_expert);
                break;
            }
        }
    }

    private static List<CharInvenBasic> _recommadEquipChar = new List<CharInvenBasic>();
    /// <summary>
    /// Fills the cached list in descending character value. GetRecommandEquipChar walks this order,
    /// so this must run first and again after the inventory changes.
    /// </summary>
    public static void CreateRecommandEquipCharList()
    {
        _recommadEquipChar.Clear();

        for (int i = 0, max = CharInvenManager.GetCount(); i < max; ++i)
        {
            _recommadEquipChar.Add(_charInven[i]);
        }

        if(_recommadEquipChar.Count <= 1)
        {
            return;
        }

        _recommadEquipChar.Sort((x, y) => (y.GetCharacterValue().CompareTo(x.GetCharacterValue())));
    }

    /// <summary>
    /// Returns null when no owner play data exists. Otherwise the first character in value order
    /// passing all filters is returned, so the highest-valued fit wins.
    /// </summary>
    public static CharInvenBasic GetRecommandEquipChar(int _type1, int _type2, int _remainCost)
    {
        BattlePlayData playData = BattlePlayManager.GetOwnerPlayData();
        if (playData == null)
        {
            return null;
        }

        for (int i = _recommadEquipChar.Count, j = 0; j < i; ++j)
        {
            if(_recommadEquipChar[j].GetCharBasic() == null)
            {
                continue;
            }

            if (playData.IsDeckAlreadyInvenIndex(_recommadEquipChar[j].GetIndex()))
            {
                continue;
            }

            if (playData.IsDeckAlreadyCharCode(-1, _recommadEquipChar[j].GetUniqueCode()))
            {
                continue;
            }

            // The territory, world boss and new-star duel filters apply only while that mode is
            // active.
            if (BattlePlayManager.IsTerritorialDefenceAllocate())
            {
                if (_recommadEquipChar[j].IsTerritory() == true)
                {
                    continue;
                }
            }

            if (BattlePlayManager.IsWorldBossMode())
            {
                if (WorldBossData.IsRequireStar(_recommadEquipChar[j].GetStar()) == false)
                {
                    continue;
                }
            }

            if (BattlePlayManager.IsNewStarDuelSettingMode())
            {
                if (_recommadEquipChar[j].GetCharBasic()._groupCode > NewStarDuelData.GetData()._charLimitGroupCode)
                {
                    continue;
                }

                if (NewStarDuelManager.CheckBanChar(_recommadEquipChar[j].GetCharBasic().GetUniqueCode()))
                {
                    continue;
                }

                if (!NewStarDuelManager.CheckDeckIn(_recommadEquipChar[j].GetCharBasic()._groupCode, null))
                {
                    continue;
                }
            }

            // Characters costing more than the remaining budget are skipped. Example: budget 5
            // rejects cost 6 and accepts cost 5.
            if (_recommadEquipChar[j].GetCharacterCost() > _remainCost)
            {
                continue;
            }

            if(_recommadEquipChar[j].GetCharBasic()._growType < (int)GrowType.GT_NO_GROW)
            {
                continue;
            }

            CharBasic charBasic = _recommadEquipChar[j].GetCharBasic();
            // A match on either requested type is enough.
            if (_type1 == charBasic._type ||
                _type2 == charBasic._type)
            {
                return _recommadEquipChar[j];
            }
        }

        return null;
    }

    private static List<BattleCharData> _battleCharDataList = new List<BattleCharData>();
    private static List<CharDeckSetBasic> _charDeckSetList = new List<CharDeckSetBasic>();
    private static List<uint> _invenSetCharDataIndex = new List<uint>();
    /// <summary>
    /// Builds one battle entry per inventory position, with empty placeholders for missing or
    /// skipped territory characters. The index list records only the characters actually included,
    /// so the two lists can differ in length. The result is cached for IsActiveInvenSet and
    /// GetInvenIndexArrayListBySetCode, so this must run before either of them.
    /// </summary>
    public static List<CharDeckSetBasic> CreateDeckSetEffect(bool _defenseCharPass)
    {
        _battleCharDataList.Clear();
        _invenSetCharDataIndex.Clear();

        for (int i = 0; i < GetCount(); ++i)
        {
            BattleCharData tempBattleChar;
            CharInvenBasic invenBasic = GetCharInvenByArray(i);
            if (invenBasic == null)
            {
                tempBattleChar = new BattleCharData();
            }
            else if (_defenseCharPass == true &&
                     invenBasic.IsTerritory() == true)
            {
                tempBattleChar = new BattleCharData();
            }
            else
            {
                _invenSetCharDataIndex.Add(invenBasic.GetIndex());

                int currentDeckArray = CharDeckManager.GetCurrentDeckArrayByInvenIndex(invenBasic.GetIndex());
                // Characters outside the current deck get sequence 0; deck members carry their
                // deck sequence into the battle data.
                if(currentDeckArray == -1)
                {
                    tempBattleChar = new BattleCharData(GameUtil.ConvertSimpleByCharInven(invenBasic, 0));
                }
                else
                {
                    CharDeckBasic charDeckBasic = CharDeckManager.GetCurrentDeckBasicByArray(currentDeckArray);
                    if(charDeckBasic == null)
                    {
                        tempBattleChar = new BattleCharData(GameUtil.ConvertSimpleByCharInven(invenBasic, 0));
                    }
                    else
                    {
                        tempBattleChar = new BattleCharData(GameUtil.ConvertSimpleByCharInven(invenBasic, charDeckBasic.GetSequence()));
                    }
                }
            }

            _battleCharDataList.Add(tempBattleChar);
        }

        CharDeckSetData.GetDeckSetList(_battleCharDataList, ref _charDeckSetList);

        return _charDeckSetList;
    }

    /// <summary>
    /// Reads the index list built by the last CreateDeckSetEffect call.
    /// </summary>
    public static List<uint> GetInvenIndexArrayListBySetCode(int _setCode)
    {
        return CharDeckSetData.GetInvenIndexArrayListBySetCode(_setCode, ref _invenSetCharDataIndex);
    }

    public static bool IsActiveInvenSet(int _code)
    {
        for(int i = 0, max = _charDeckSetList.Count; i < max; ++i)
        {
            if(_charDeckSetList[i]._code == _code)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Example: 98 owned, adding 3 against a maximum of 100 gives 101 &gt; 100, so true; adding 2
    /// reaches exactly 100 and gives false.
    /// </summary>
    public static bool IsCharInvenMaxCheck(int _addCount)
    {
        if (GetCount() + _addCount > UserDataManager.UserData.GetMaxCharInventory())
            return true;
        return false;
    }

    /// <summary>
    /// Cached result of the last sort; the position and count getters below read it, and both
    /// removal paths delete from it to keep it in step with the master list.
    /// </summary>
    private static List<CharInvenBasic> _charInvenSortList = new List<CharInvenBasic>();
    public static List<CharInvenBasic> CharItemListSortByType(SortInfoData _data, CharBasic _targetCharBasic = null)
    {
        _charInvenSortList.Clear();

        int i = 0;
        int max = 0;

        for (i = 0, max = _charInven.Count; i < max; i++)
        {
            CharBasic basic = _charInven[i].GetCharBasic();
            if (basic == null)
                continue;

            if (_data.IsGrowCharPass() == true)
            {
                // 성장 캐릭 아닌애는 패스
                if (basic._growType < (int)GrowType.GT_NO_GROW)
                {
                    continue;
                }
            }

            // CHAR_TYPE_ALL skips the type filter.
            if (_data.GetFilterCharType() != (int)CharSortType.CHAR_TYPE_ALL
             && _data.GetFilterCharType() != basic._type)
            {
                continue;
            }

            _charInvenSortList.Add(_charInven[i]);
        }

        // Scores are written onto each item before sorting, so the comparison only reads stored
        // values.
        for (i = 0, max = _charInvenSortList.Count; i < max; i++)
        {
            SortUtil.CharInvenCreteSortTotalScore(_charInvenSortList[i], (CharSortType)_data.GetSortType(), _targetCharBasic);
        }

        // Both sides are multiplied by the same sign: +1 compares y to x for descending order, and
        // -1 flips it to ascending. Example: scores 3 and 7 sort as 7, 3 when descending and as 3,
        // 7 otherwise. The long cast keeps the negation from overflowing.
        _charInvenSortList.Sort((x, y) => (((long)y.GetSortTotalScore() * (_data.IsDescending() == true ? 1 : -1)).CompareTo((long)x.GetSortTotalScore() * (_data.IsDescending() == true ? 1 : -1))));

        return _charInvenSortList;
    }

    public static int GetCharItemSortCount()
    {
        return _charInvenSortList.Count;
    }

    /// <summary>
    /// Returns 0 for an index not in the sorted list, which is the same value as the first
    /// position.
    /// </summary>
    public static int GetCharItemSortArrayByIndex(uint _invenIndex)
    {
        for (int i = 0, max = _charInvenSortList.Count; i < max; i++)
        {
            if(_charInvenSortList[i].GetIndex() == _invenIndex)
            {
                return i;
            }
        }
        return 0;
    }

    public static CharInvenBasic GetCharSortInvenBasicByArray(int _array)
    {
        if (_array < 0)
            return null;

        if (_array >= _charInvenSortList.Count)
            return null;

        return _charInvenSortList[_array];
    }

    /// <summary>
    /// A single copy is returned without sorting, several copies are sorted by score descending,
    /// and with none owned the leader is used, then the first inventory item. Null is possible only
    /// when the inventory is empty.
    /// </summary>
    public static CharInvenBasic GetCharSortByCharCardTabType(CharSortType _type, int _uniCode)
    {
        List<CharInvenBasic> maintainList = new List<CharInvenBasic>();
        for (int i = 0, max = _charInven.Count; i < max; i++)
        {
            if (_charInven[i].GetUniqueCode() == _uniCode)
            {
                SortUtil.CharInvenCreteSortTotalScore(_charInven[i], _type);
                maintainList.Add(_charInven[i]);
            }
        }

        CharInvenBasic returnBasic = null;
        if (maintainList.Count == 1)
        {
            return maintainList[0];
        }
        else if (maintainList.Count > 0)
        {
            maintainList.Sort((x, y) => y.GetSortTotalScore().CompareTo(x.GetSortTotalScore()));
            returnBasic = maintainList[0];
        }

        if (returnBasic == null)
        {
            returnBasic = GetCharInvenByIndex(UserDataManager.UserData.GetLeaderChar());
        }

        if (returnBasic == null)
        {
            returnBasic = GetCharInvenByArray(0);
        }

        return returnBasic;
    }

    /// <summary>
    /// Builds a new list on every call, so the caller owns it.
    /// </summary>
    public static List<CharInvenBasic> GetCharInvenListByUniqueCode(int _uniqueCode)
    {
        List<CharInvenBasic> resultList = new List<CharInvenBasic>();

        for (int i = 0; i < _charInven.Count; ++i)
        {
            CharInvenBasic basic = _charInven[i];

            CharBasic charBasic = basic.GetCharBasic();
            if (charBasic == null)
            {
                continue;
            }

            if (charBasic.GetUniqueCode() != _uniqueCode)
            {
                continue;
            }

            resultList.Add(basic);
        }

        return resultList;
    }

    /// <summary>
    /// Only growth types strictly above GT_NO_GROW count. Four-star characters have their own
    /// total, while five-star and legend share one.
    /// </summary>
    private static void CharInserCheckAppsFlyerEvent(CharBasic _charBasic, bool _isNew)
    {
        if (_charBasic._growType <= (int)GrowType.GT_NO_GROW)
        {
            return;
        }

        switch((CharGroupCode)_charBasic._groupCode)
        {
            case CharGroupCode.CGC_FOURSTAR:
                _invenNRUFourStarCount++;
                if (_isNew == true)
                {
                    AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CHAR_INVEN_FOURSTAR, _invenNRUFourStarCount);
                }
                break;
            case CharGroupCode.CGC_FIVESTAR:
            case CharGroupCode.CGC_LEGEND:
                _invenNRUFiveStarCount++;
                if (_isNew == true)
                {
                    AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CHAR_INVEN_FIVESTAR, _invenNRUFiveStarCount);
                }
                break;
        }
    }

    /// <summary>
    /// Mirrors the insert tracking with decrements. The only caller passes true, so each removal
    /// reports the lowered total.
    /// </summary>
    private static void CharRemoveCheckAppsFlyerEvent(CharBasic _charBasic, bool _isNew)
    {
        if (_charBasic._growType <= (int)GrowType.GT_NO_GROW)
        {
            return;
        }

        switch ((CharGroupCode)_charBasic._groupCode)
        {
            case CharGroupCode.CGC_FOURSTAR:
                _invenNRUFourStarCount--;
                if (_isNew == true)
                {
                    AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CHAR_INVEN_FOURSTAR, _invenNRUFourStarCount);
                }
                break;
            case CharGroupCode.CGC_FIVESTAR:
            case CharGroupCode.CGC_LEGEND:
                _invenNRUFiveStarCount--;
                if (_isNew == true)
                {
                    AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CHAR_INVEN_FIVESTAR, _invenNRUFiveStarCount);
                }
                break;
        }
    }

    /// <summary>
    /// Finds which collection reward, if any, this growth step has just earned, and asks the server
    /// for the new state. Returns without a request for an unknown index or missing data.
    /// </summary>
    public static void CheckCollectionUpdate(uint _invenIndex, int _growthWindowType)
    {
        CharInvenBasic charInven = GetCharInvenByIndex(_invenIndex);
        if (charInven == null || charInven.GetCharBasic() == null)
        {
            return;
        }

        int uniqueCode = charInven.GetCharBasic().GetUniqueCode();
        int updateRewardState = -1;
        int rewardState = GetCollectionCharRewardState(uniqueCode);
        switch (_growthWindowType)
        {
            // Evolution moves state 1 to 2.
            case (int)CharGrowthPopUpType.GPT_EVOLUTION:
                if (rewardState == 1)
                {
                    updateRewardState = 2;
                }
                break;
            // From state 3, and only on the last code in the unique code's list, the next reward
            // is (3 + 1) / 2 = 2. If the level meets that reward's required value, the state
            // becomes 4.
            case (int)CharGrowthPopUpType.GPT_LEVEL_UP:
                if (rewardState == 3)
                {
                    List<CharBasic> inMaterialCode = CharInfoData.GetCharBasicListByUnicode(uniqueCode);
                    if (inMaterialCode.Count > 0)
                    {
                        CharBasic inBasic = inMaterialCode[inMaterialCode.Count - 1];

                        if (charInven.GetCharBasic()._code == inBasic._code)
                        {
                            int nextReward = (rewardState + 1) / 2;
                            CharDictionaryBasic charDictionaryInfo = CharDictionaryData.GetCharDictionaryBasicByUniqueCode(uniqueCode);
                            if (charDictionaryInfo != null)
                            {
                                CharDictionaryReward rewardData = CharDictionaryData.GetRewardData(charDictionaryInfo._rewardGroupCode, nextReward);
                                if (rewardData != null && 
                                    charInven.GetLevel() >= rewardData._successItemValue)
                                {
                                    updateRewardState = nextReward * 2;
                                }
                            }
                        }
                    }
                }
                break;

            // At max level on the last code, states 5, 7 and 9 map to rewards 3, 4 and 5. When the
            // skill level meets the requirement, the state becomes 6, 8 or 10. Other states leave
            // it unchanged.
            case (int)CharGrowthPopUpType.GPT_LEVEL_UP_ALL:
            case (int)CharGrowthPopUpType.GPT_LEVEL_UP_ARENA:
                if (charInven.IsMaxLevel())
                {
                    List<CharBasic> skillMaterialCode = CharInfoData.GetCharBasicListByUnicode(uniqueCode);
                    if (skillMaterialCode.Count > 0)
                    {
                        CharBasic skillId = skillMaterialCode[skillMaterialCode.Count - 1];

                        if (charInven.GetCharBasic()._code == skillId._code)
                        {
                            int nextReward = -1;
                            switch (rewardState)
                            {
                                case 5:
                                case 7:
                                case 9:
                                    nextReward = (rewardState + 1) / 2;
                                    break;
                            }

                            if (nextReward != -1)
                            {
                                CharDictionaryBasic charDictionaryInfo = CharDictionaryData.GetCharDictionaryBasicByUniqueCode(uniqueCode);
                                if (charDictionaryInfo != null)
                                {
                                    CharDictionaryReward rewardData = CharDictionaryData.GetRewardData(charDictionaryInfo._rewardGroupCode, nextReward);
                                    if (rewardData != null &&
                                        charInven.GetSkillLevel() >= rewardData._successItemValue)
                                    {
                                        updateRewardState = nextReward * 2;
                                    }
                                }
                            }
                        }
                    }
                }
                break;
        }

        // Only a request is sent here; the local table changes when UpdateCollectionChar is
        // called.
        if (updateRewardState != -1)
        {
            WebServerModule.instance.Request(new UpdateCharCollectionRequest(uniqueCode, _invenIndex, updateRewardState));
        }
    }
}
