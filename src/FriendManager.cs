/*
 * Keeps the player's friend data in process-wide static lists: current friends, search results,
 * and the accept and request lists, each filled by its Insert methods and emptied by its Clear
 * method or by ReGameInit. Each friend carries a state byte where 1 marks it as new and 0 as seen.
 * LoadPlayerPrefs restores these states from PlayerPrefs keys built from the user index and each
 * entry's GetIndex, and SavePlayerPrefs writes them back. Whether stored states are used at all
 * depends on a per-user sync flag, so SetFriendSync must run before LoadPlayerPrefs, and the
 * friend list must already be filled. Lookups are linear scans, either by entry index (GetIndex)
 * or by the user index on the entry's player info card.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Friend data.
/// </summary>

public static class FriendManager
{
    /// <summary>
    /// Current friends; GetFriendsList and GetTypeFriendsList return this list itself, so callers
    /// that sort or edit the result change the stored data.
    /// </summary>
    private static List<FriendDataBasic>    _friendsList        = new List<FriendDataBasic>();


    private static bool                     _findFriendByID     = false;
    /// <summary>
    /// Search results; InsertFindFriendList stores each entry with index 0 and zero gift and use
    /// seconds, so entries here are told apart by card user index, not by GetIndex.
    /// </summary>
    private static List<FriendDataBasic>    _findFriendList     = new List<FriendDataBasic>();


    private static List<FriendDataBasic>    _acceptFriendList   = new List<FriendDataBasic>();

    private static List<FriendDataBasic>    _requestFriendList = new List<FriendDataBasic>();


    /// <summary>
    /// Compared with the int stored per user by SaveFriendSync; PlayerPrefs.GetInt returns 0 for a
    /// missing key, so a user who never saved is unsynced, and raising this value makes every
    /// earlier saved value stop matching.
    /// </summary>
    private static int _friendSyncVersion       = 1;
    /// <summary>
    /// Set by SetFriendSync and SaveFriendSync and cleared by ReGameInit; LoadPlayerPrefs reads it
    /// to decide between applying stored states and resetting every friend to 0.
    /// </summary>
    private static bool _isFriendSync            = false;

    /// <summary>
    /// Number of friends marked new (state 1); raised by LoadPlayerPrefs and by InsertFriendList
    /// with _isNewCount true, zeroed by ReGameInit, LoadPlayerPrefs and AllClearFriendNewState, and
    /// not lowered by DeleteFriendList.
    /// </summary>
    private static int _newFriendCount = 0;

    // 내 친구 소팅
    private static int _myFriendSortType = 0;
    /// <summary>
    /// Only stored here; SortFriend takes the type and direction as arguments instead of reading
    /// these fields.
    /// </summary>
    private static bool _myFriendSortDescending = true;

    public static List<FriendDataBasic> GetFriendsList()
    {
        return _friendsList;
    }

    public static List<FriendDataBasic> GetFindFriendsList()
    {
        return _findFriendList;
    }

    public static List<FriendDataBasic> GetAcceptFriendsList()
    {
        return _acceptFriendList;
    }

    public static List<FriendDataBasic> GetRequestFriendsList()
    {
        return _requestFriendList;
    }

    public static int GetNewFriendCount()
	{
		return _newFriendCount;
	}

    public static int MyFriendSortType
    {
        get { return _myFriendSortType; }
        set { _myFriendSortType = value; }
    }

    public static bool MyFriendSortDescending
    {
        get { return _myFriendSortDescending; }
        set { _myFriendSortDescending = value; }
    }

    /// <summary>
    /// Clears all four lists, zeroes the new count and drops the sync flag, so SetFriendSync must
    /// run again before states are loaded; nulling the dummy list makes the next GetDummyFriend
    /// reload it. The sort settings and the find-by-ID flag are left unchanged.
    /// </summary>
    public static void ReGameInit()
    {
		_isFriendSync = false;
		_newFriendCount = 0;

        _dummyFriendList = null;
        _friendsList.Clear();
        _findFriendList.Clear();
        _acceptFriendList.Clear();
        _requestFriendList.Clear();
	}

    public static void SaveFriendSync()
    {
		_isFriendSync = true;

		// The key includes the user index, so each account on the device keeps its own sync value;
		// PlayerPrefs.Save writes it out at once.
		PlayerPrefs.SetInt("_userFriendSync" + UserDataManager.UserData.GetUserIndex(), _friendSyncVersion);
		PlayerPrefs.Save();
	}

	public static void SetFriendSync()
	{
        _isFriendSync = false;

        // With no saved key GetInt returns 0, which differs from _friendSyncVersion 1, so the flag
        // stays false; once SaveFriendSync has written 1, the flag becomes true.
        int syncVersion = PlayerPrefs.GetInt("_userFriendSync" + UserDataManager.UserData.GetUserIndex());
        if( syncVersion == _friendSyncVersion )
        {
			_isFriendSync = true;
		}
	}

    /// <summary>
    /// Rebuilds every friend's state and the new count from scratch; it only touches entries
    /// present now and reads the sync flag as it stands, so it belongs after the list is filled and
    /// after SetFriendSync.
    /// </summary>
    public static void LoadPlayerPrefs()
	{
		_newFriendCount = 0;
		for (int i = 0, count = _friendsList.Count; i < count; ++i)
		{
			if (_isFriendSync)
			{
				string st = PlayerPrefs.GetString("_friendState_" + UserDataManager.UserData.GetUserIndex() + "_" + _friendsList[i].GetIndex());
				// PlayerPrefs.GetString returns an empty string for a missing key, so a friend
				// with no saved state counts as new. Example: synced, three friends, one without a
				// key: that one gets state 1 and _newFriendCount ends at 1.
				if (st == null || st == string.Empty )
				{
					_friendsList[i].SetFriendState(1);
					_newFriendCount++;
				}
				else
				{
                    // Convert.ToByte throws on text that is not a whole number from 0 to 255,
                    // which would stop the loop before the remaining friends are set.
                    byte b = System.Convert.ToByte(st);
                    _friendsList[i].SetFriendState(b);
                    GameUtil.Log("_friendState_::LoadData :" + st);
				}
			}
			else
			{
				// Unsynced: every friend is treated as seen and nothing is counted, so a user with
				// no saved sync value shows no new friends.
				_friendsList[i].SetFriendState(0);
			}
		}
	}

	public static void SavePlayerPrefs()
    {
		// Writes one string per current friend under the same key scheme LoadPlayerPrefs reads;
		// keys of friends already removed from the list stay in PlayerPrefs.
		for (int i = 0, count = _friendsList.Count; i < count; ++i)
		{
			PlayerPrefs.SetString("_friendState_" + UserDataManager.UserData.GetUserIndex() + "_" + _friendsList[i].GetIndex(), _friendsList[i].GetFriendState().ToString());
            GameUtil.Log("_friendState_::SaveData :" + _friendsList[i].GetFriendState());
        }
		PlayerPrefs.Save();
	}

    public static void SaveRequestFriendPlayerPrefs()
    {
        // Uses the _requestFriendState_ prefix, so request states never share a key with friend
        // states of the same index.
        for (int i = 0, count = _requestFriendList.Count; i < count; ++i)
        {
            PlayerPrefs.SetString("_requestFriendState_" + UserDataManager.UserData.GetUserIndex() + "_" + _requestFriendList[i].GetIndex(), _requestFriendList[i].GetFriendState().ToString());
            GameUtil.Log("_requestFriendState_::SaveData :" + _requestFriendList[i].GetFriendState());
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Marks every friend seen and persists the states, then saves the sync value; the sync save
    /// runs even with an empty list, so friends that later arrive without a stored key load as new.
    /// </summary>
    public static void AllClearFriendNewState()
    {
		_newFriendCount = 0;
		if (_friendsList.Count > 0)
		{
			for (int i = 0, count = _friendsList.Count; i < count; ++i)
			{
				_friendsList[i].SetFriendState(0);
			}
			SavePlayerPrefs();
		}
		SaveFriendSync();
    }

    public static void AllClearRequestFriendNewState()
    {
        // Unlike AllClearFriendNewState this changes neither the new count nor the sync value.
        if (_requestFriendList.Count > 0)
        {
            for (int i = 0, count = _requestFriendList.Count; i < count; ++i)
            {
                _requestFriendList[i].SetFriendState(0);
            }
            SaveRequestFriendPlayerPrefs();
        }
    }

    /// <summary>
    /// Null means not loaded yet; GetDummyFriend fills it on first use and ReGameInit resets it to
    /// null.
    /// </summary>
    private static List<FriendDummyBasic> _dummyFriendList;
    /// <summary>
    /// 임시 양산 구현을 위한 로컬 파일 가져오기
    /// </summary>
    public static List<FriendDummyBasic> GetDummyFriend()
    {
        if(_dummyFriendList == null)
        {
            _dummyFriendList = FriendDummyData.GetFriendDummyList();
        }
        return _dummyFriendList;
    }

    /// <summary>
    /// Reloads unconditionally, replacing any list already held.
    /// </summary>
    public static void InitDummyFrined()
    {
        _dummyFriendList = FriendDummyData.GetFriendDummyList();
    }

    public static List<FriendDataBasic> GetTypeFriendsList(FriendItemType _type)
    {
        List<FriendDataBasic> friendlist = new List<FriendDataBasic>();

        // Returns the stored list itself, not a copy, for the four known types; any other value
        // yields the new empty list created above, unrelated to stored data.
        switch (_type)
        {
            case FriendItemType.My:
                friendlist = GetFriendsList();
                break;

            case FriendItemType.Find:
                friendlist = GetFindFriendsList();
                break;

            case FriendItemType.Accept:
                friendlist = GetAcceptFriendsList();
                break;

            case FriendItemType.Request:
                friendlist = GetRequestFriendsList();
                break;
        }

        return friendlist;
    }

    /// <summary>
    /// Sorts _list in place with List.Sort, which is not stable, so entries with equal keys may
    /// change order between calls; an unknown sort type leaves the list as it is.
    /// </summary>
    public static void SortFriend(int _sortType, bool _descending, ref List<FriendDataBasic> _list)
    {
        switch((FriendSortType)_sortType)
        {
            case FriendSortType.Connect:
                if (_descending == true)
                {
                    // For Connect, descending puts smaller connect-second values first, e.g. 30,
                    // 5, 900 become 5, 30, 900; the other three types put larger values first when
                    // descending.
                    _list.Sort((FriendDataBasic x, FriendDataBasic y) => { return x.GetConnectSeconds().CompareTo(y.GetConnectSeconds()); });
                }
                else
                {
                    _list.Sort((FriendDataBasic x, FriendDataBasic y) => { return y.GetConnectSeconds().CompareTo(x.GetConnectSeconds()); });
                }
                break;

            case FriendSortType.Level:
                if (_descending == true)
                {
                    // Level and both rating cases read the player info card, so every entry needs
                    // a card here, unlike the lookups below that skip entries without one.
                    _list.Sort((FriendDataBasic x, FriendDataBasic y) => { return y.GetPlayerInfoData().GetPlayerLevel().CompareTo(x.GetPlayerInfoData().GetPlayerLevel()); });
                }
                else
                {
                    _list.Sort((FriendDataBasic x, FriendDataBasic y) => { return x.GetPlayerInfoData().GetPlayerLevel().CompareTo(y.GetPlayerInfoData().GetPlayerLevel()); });
                }
                break;

            case FriendSortType.DuelRating:
                if (_descending == true)
                {
                    _list.Sort((FriendDataBasic x, FriendDataBasic y) => { return y.GetPlayerInfoData().GetPlayerDuelRating().CompareTo(x.GetPlayerInfoData().GetPlayerDuelRating()); });
                }
                else
                {
                    _list.Sort((FriendDataBasic x, FriendDataBasic y) => { return x.GetPlayerInfoData().GetPlayerDuelRating().CompareTo(y.GetPlayerInfoData().GetPlayerDuelRating()); });
                }
                break;

            case FriendSortType.NewStarDuelRating:
                if (_descending == true)
                {
                    _list.Sort((FriendDataBasic x, FriendDataBasic y) => { return y.GetPlayerInfoData().GetPlayerNewStarDuelRating().CompareTo(x.GetPlayerInfoData().GetPlayerNewStarDuelRating()); });
                }
                else
                {
                    _list.Sort((FriendDataBasic x, FriendDataBasic y) => { return x.GetPlayerInfoData().GetPlayerNewStarDuelRating().CompareTo(y.GetPlayerInfoData().GetPlayerNewStarDuelRating()); });
                }
                break;
        }
    }

    public static void ClearFriendList()
    {
		// Clears only the entries; the new count and saved PlayerPrefs states are kept.
		_friendsList.Clear();
    }

	public static void InsertFriendList(uint _invenIndex, uint _friendIndex, string _friendID, short _friendLevel,
		uint _friendLeaderIndex, int _friendLeaderCode, int _friendLeaderFrameCode, short _friendLeaderLevel, int _friendLeaderSkillLevel, int _friendLeaderSlot1, int _friendLeaderSlot2,
        int _friendArenaRank, int _friendArenaRating, int _friendNewStarDuelRank, int _friendNewStarDuelRating, uint _friendLoginSeconds, uint _friendGiftSeconds, uint _friendUseSeconds, int _friendCastleClearStage, int _friendLeaderCostumeCode, int _friendLeaderSoulItemCode1, int _friendLeaderSoulItemCode2, int _friendLeaderSoulItemCode3 )
	{
        // Adds a new entry without setting its state or counting it, and without a duplicate
        // check, so a repeated index appears twice.
        _friendsList.Add( new FriendDataBasic( _invenIndex, _friendIndex, _friendID, _friendLevel,
            _friendLeaderIndex, _friendLeaderCode, _friendLeaderFrameCode, _friendLeaderLevel, _friendLeaderSkillLevel, _friendLeaderSlot1, _friendLeaderSlot2,
            _friendArenaRank, _friendArenaRating, _friendNewStarDuelRank, _friendNewStarDuelRating, _friendLoginSeconds, _friendGiftSeconds, _friendUseSeconds, _friendCastleClearStage, _friendLeaderCostumeCode, _friendLeaderSoulItemCode1, _friendLeaderSoulItemCode2, _friendLeaderSoulItemCode3 ) );
	}

    public static void InsertFriendList( FriendDataBasic _basic, bool _isNewCount )
    {
        // State 1 plus one step of the new count for a friend that should show as new, state 0
        // otherwise; the object itself is stored and is not checked for duplicates.
        if( _isNewCount == true )
        {
            _basic.SetFriendState(1);
            _newFriendCount++;
        }
        else
        {
            _basic.SetFriendState(0);
        }

        _friendsList.Add( _basic );
    }

    public static void DeleteFriendList(uint _invenIndex)
    {
        // Removes only the first entry with this entry index and leaves the new count unchanged,
        // even if that entry was new.
        for (int i = 0; i < _friendsList.Count; ++i)
        {
            if (_friendsList[i].GetIndex() == _invenIndex)
            {
                _friendsList.Remove(_friendsList[i]);
                break;
            }
        }
    }

	public static bool IsFriend(uint _friendIndex)
    {
		// Matches by card user index, not by the entry index used by DeleteFriendList and
		// GetMyFriendByIndex; entries without a card are skipped.
		for (int i = 0; i < _friendsList.Count; ++i)
        {
            GamePlayerInfoCardBasic playerInfo = _friendsList[i].GetPlayerInfoData();
			if( playerInfo == null)
			{
				continue;
			}

            if (playerInfo.GetUserIndex() == _friendIndex)
            {
                return true;
            }
        }
		return false;
	}

    public static FriendDataBasic GetMyFriendByIndex(uint _invenIndex)
    {
        // Returns the first entry with this entry index, or null when none matches.
        for (int i = 0; i < _friendsList.Count; ++i)
        {
            if (_friendsList[i].GetIndex() == _invenIndex)
            {
                return _friendsList[i];
            }
        }
        return null;
    }

    public static FriendDataBasic GetMyFriendByUserIndex(uint _friendIndex)
    {
        // Same card user index scan as IsFriend, but returns the entry itself, or null.
        for (int i = 0; i < _friendsList.Count; ++i)
        {
            GamePlayerInfoCardBasic playerInfo = _friendsList[i].GetPlayerInfoData();
            if (playerInfo == null)
            {
                continue;
            }

            if (playerInfo.GetUserIndex() == _friendIndex)
            {
                return _friendsList[i];
            }
        }
        return null;
    }

    public static void ClearFindFriendList()
    {
		_findFriendList.Clear();
    }

	// 닉네임으로 찾기나 친구코드로 찾기중 결과 UI에서 사용
	public static void SetFindFriendByID(bool _isID)
	{
		_findFriendByID = _isID;
	}

	public static bool IsFindFriendByID()
	{
		return _findFriendByID;
	}

    public static void InsertFindFriendList(uint _friendIndex, string _friendID, short _friendLevel,
		uint _friendLeaderIndex, int _friendLeaderCode, int _friendLeaderFrameCode, short _friendLeaderLevel, int _friendLeaderSkillLevel, int _friendLeaderSlot1, int _friendLeaderSlot2,
        int _friendArenaRank, int _friendArenaRating, int _friendNewStarDuelRank, int _friendNewStarDuelRating, uint _friendLoginSeconds, int _friendCastleClearStage, int _friendLeaderCostumeCode, int _friendLeaderSoulItemCode1, int _friendLeaderSoulItemCode2, int _friendLeaderSoulItemCode3 )
	{
        // Search results get 0 as entry index and 0 gift and use seconds, since only the user
        // index identifies them.
        _findFriendList.Add( new FriendDataBasic( 0, _friendIndex, _friendID, _friendLevel,
            _friendLeaderIndex, _friendLeaderCode, _friendLeaderFrameCode, _friendLeaderLevel, _friendLeaderSkillLevel, _friendLeaderSlot1, _friendLeaderSlot2,
            _friendArenaRank, _friendArenaRating, _friendNewStarDuelRank, _friendNewStarDuelRating, _friendLoginSeconds, 0, 0, _friendCastleClearStage, _friendLeaderCostumeCode, _friendLeaderSoulItemCode1, _friendLeaderSoulItemCode2, _friendLeaderSoulItemCode3 ) );
	}

	public static void DeleteFindFriendList(uint _friendIndex)
    {
		// Removes only the first search result whose card user index matches; entries without a
		// card are skipped.
		for (int i = 0; i < _findFriendList.Count; ++i)
        {
            GamePlayerInfoCardBasic playerInfo = _findFriendList[i].GetPlayerInfoData();
			if (playerInfo == null)
			{
				continue;
			}

            if (playerInfo.GetUserIndex() == _friendIndex)
            {
				DeleteAcceptFriendListByUserIndex( _findFriendList[i].GetIndex() );
				_findFriendList.Remove(_findFriendList[i]);
                break;
            }
        }
    }

	// 알림에서 친구 승인 패킷 처리시 사용
	public static FriendDataBasic GetFindFriendList(uint _friendIndex)
    {
		// Returns the first search result with this card user index, or null; entries without a
		// card are skipped.
		for (int i = 0; i < _findFriendList.Count; ++i)
        {
            GamePlayerInfoCardBasic playerInfo = _findFriendList[i].GetPlayerInfoData();
			if (playerInfo == null)
			{
				continue;
			}

            if (playerInfo.GetUserIndex() == _friendIndex)
            {
				return _findFriendList[i];
            }
        }
        return null;
    }

    public static void ClearAcceptFriendList()
    {
        _acceptFriendList.Clear();
    }

    public static void InsertAcceptFriendList(uint _invenIndex, uint _friendIndex, string _friendID, short _friendLevel,
		uint _friendLeaderIndex, int _friendLeaderCode, int _friendLeaderFrameCode, short _friendLeaderLevel, int _friendLeaderSkillLevel, int _friendLeaderSlot1, int _friendLeaderSlot2,
        int _friendArenaRank, int _friendArenaRating, int _friendNewStarDuelRank, int _friendNewStarDuelRating, uint _friendLoginSeconds, uint _friendGiftSeconds, uint _friendUseSeconds, int _friendCastleClearStage, int _friendLeaderCostumeCode, int _friendLeaderSoulItemCode1, int _friendLeaderSoulItemCode2, int _friendLeaderSoulItemCode3 )
    {
        _acceptFriendList.Add( new FriendDataBasic( _invenIndex, _friendIndex, _friendID, _friendLevel,
            _friendLeaderIndex, _friendLeaderCode, _friendLeaderFrameCode, _friendLeaderLevel, _friendLeaderSkillLevel, _friendLeaderSlot1, _friendLeaderSlot2,
            _friendArenaRank, _friendArenaRating, _friendNewStarDuelRank, _friendNewStarDuelRating, _friendLoginSeconds, _friendGiftSeconds, _friendUseSeconds, _friendCastleClearStage, _friendLeaderCostumeCode, _friendLeaderSoulItemCode1, _friendLeaderSoulItemCode2, _friendLeaderSoulItemCode3 ) );
    }

    public static void InsertAcceptFriendList(FriendDataBasic _basic)
    {
        // Stores the given instance itself, with no copy and no duplicate check.
        _acceptFriendList.Add(_basic);
    }

    public static void DeleteAcceptFriendList(uint _invenIndex)
    {
        // Removes only the first accept entry with this entry index.
        for (int i = 0; i < _acceptFriendList.Count; ++i)
        {
            if( _acceptFriendList[i].GetIndex() == _invenIndex )
            {
                _acceptFriendList.Remove(_acceptFriendList[i]);
                break;
            }
        }
    }

    public static void DeleteAcceptFriendListByUserIndex( uint _userIndex )
    {
        // Removes only the first accept entry whose card user index equals _userIndex.
        for (int i = 0; i < _acceptFriendList.Count; ++i)
        {
            if (_acceptFriendList[i].GetPlayerInfoData().GetUserIndex() == _userIndex)
            {
                _acceptFriendList.Remove(_acceptFriendList[i]);
                break;
            }
        }
    }

    public static void UpdateAcceptFriendList()
    {
        // For each search result removes at most one accept entry with the same entry index, so
        // the work grows with the product of both list sizes.
        for (int i = 0, count = _findFriendList.Count; i < count; ++i)
        {
            DeleteAcceptFriendList(_findFriendList[i].GetIndex());
        }
    }

    public static FriendDataBasic GetAcceptFriendList(uint _invenIndex)
    {
        // Looks up by entry index, not card user index, and returns null when absent.
        for (int i = 0; i < _acceptFriendList.Count; ++i)
        {
            if( _acceptFriendList[i].GetIndex() == _invenIndex)
            {
                return _acceptFriendList[i];
            }
        }
        return null;
    }

	public static bool IsAcceptFriend(uint _friendIndex)
    {
		// Same card user index scan as IsFriend, run over the accept list.
		for (int i = 0; i < _acceptFriendList.Count; ++i)
        {
            GamePlayerInfoCardBasic playerInfo = _acceptFriendList[i].GetPlayerInfoData();
			if( playerInfo == null)
			{
				continue;
			}

            if (playerInfo.GetUserIndex() == _friendIndex)
            {
                return true;
            }
        }
		return false;
	}

    public static void ClearRequestFriendList()
    {
        _requestFriendList.Clear();
    }

	public static void InsertRequestFriendList(uint _invenIndex, uint _friendIndex, string _friendID, short _friendLevel,
		uint _friendLeaderIndex, int _friendLeaderCode, int _friendLeaderFrameCode, short _friendLeaderLevel, int _friendLeaderSkillLevel, int _friendLeaderSlot1, int _friendLeaderSlot2,
        int _friendArenaRank, int _friendArenaRating, int _friendNewStarDuelRank, int _friendNewStarDuelRating, uint _friendLoginSeconds, uint _friendGiftSeconds, uint _friendUseSeconds, int _friendCastleClearStage, int _friendLeaderCostumeCode, int _friendLeaderSoulItemCode1, int _friendLeaderSoulItemCode2, int _friendLeaderSoulItemCode3 )
	{
        // Adds a new entry without a duplicate check; its state is whatever FriendDataBasic sets
        // and is only persisted by SaveRequestFriendPlayerPrefs.
        _requestFriendList.Add( new FriendDataBasic( _invenIndex, _friendIndex, _friendID, _friendLevel,
            _friendLeaderIndex, _friendLeaderCode, _friendLeaderFrameCode, _friendLeaderLevel, _friendLeaderSkillLevel, _friendLeaderSlot1, _friendLeaderSlot2,
            _friendArenaRank, _friendArenaRating, _friendNewStarDuelRank, _friendNewStarDuelRating, _friendLoginSeconds, _friendGiftSeconds, _friendUseSeconds, _friendCastleClearStage, _friendLeaderCostumeCode, _friendLeaderSoulItemCode1, _friendLeaderSoulItemCode2, _friendLeaderSoulItemCode3 ) );
	}

	public static void DeleteRequestFriendList(uint _invenIndex)
    {
		// Removes only the first request entry with this entry index; its saved
		// _requestFriendState_ key stays in PlayerPrefs.
		for (int i = 0; i < _requestFriendList.Count; ++i)
        {
            if (_requestFriendList[i].GetIndex() == _invenIndex)
            {
                _requestFriendList.Remove(_requestFriendList[i]);
                break;
            }
        }
    }

    public static FriendDataBasic GetRequestFriendList(uint _invenIndex)
    {
        for (int i = 0; i < _requestFriendList.Count; ++i)
        {
            if (_requestFriendList[i].GetIndex() == _invenIndex)
            {
                return _requestFriendList[i];
            }
        }
        return null;
    }

	public static bool IsRequestFriend(uint _friendIndex)
    {
		// Same card user index scan as IsFriend, run over the request list.
		for (int i = 0; i < _requestFriendList.Count; ++i)
        {
            GamePlayerInfoCardBasic playerInfo = _requestFriendList[i].GetPlayerInfoData();
			if( playerInfo == null)
			{
				continue;
			}

            if (playerInfo.GetUserIndex() == _friendIndex)
            {
                return true;
            }
        }
		return false;
	}

    public static List<GamePlayerInfoCardBasic> GetFriendListByDevilCastleStage( int _stage )
    {
        // Builds a new list each call from the player info cards of friends whose castle stage
        // equals _stage exactly; the result is empty when none match.
        List<GamePlayerInfoCardBasic> getList = new List<GamePlayerInfoCardBasic>();

        for (int i = 0, count = _friendsList.Count; i < count; ++i)
        {
            if (_friendsList[i].GetDevilCastleStage() == _stage)
                getList.Add(_friendsList[i].GetPlayerInfoData());
        }

        return getList;
    }
}
