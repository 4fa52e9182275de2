/*
 * Holds shared static state for territory slots and looted slots, shop timers and purchases,
 * ranking pages by type, and a UI move-out toggle. Territory slots arrive through InsertInven and
 * SetLootingInven, which update the slot with the same object index in place or append a new one;
 * the query methods scan those lists for state and completion. Rankings need SetInitDictionaryKey
 * before any insert or indexed lookup by type. InsertRequestRankingListByType then fills per-type
 * lists, and RankingSort orders them by rank for the paged reads. UIDisableManager remembers the
 * chosen UI state so a battle result can force the UI in and the next battle start can restore it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class TerritorialManager
{
	/// <summary>
	/// Own territory slots, one per object index; read by the occupancy, return and extraction
	/// checks.
	/// </summary>
	private static List<TerritoryInvenBasic> _territoryList = new List<TerritoryInvenBasic>();
	/// <summary>
	/// Slots of the territory being looted, kept apart from the own list and selected by passing
	/// false to GetTerritoryInvenBasicByObjectIndex.
	/// </summary>
	private static List<TerritoryInvenBasic> _lootingTerritoryList = new List<TerritoryInvenBasic>();
	/// <summary>
	/// Goods indexes bought in the shop, checked by IsBuyShopItem; duplicates are not filtered.
	/// </summary>
	private static List<int> _shopBuyIndexList = new List<int>();

	private static Vector3 _fieldCameraPosition = Vector3.zero;
	private static bool _isSetResolution = false;
	/// <summary>
	/// Base orthographic size, divided once by the resolution ratio on the first read of
	/// CameraOrthographicSize.
	/// </summary>
	private static float _fieldCameraOrthographicSize = 2.1f;
	
	public static Vector3 CameraPosition
	{
		get
		{
			return _fieldCameraPosition;
		}

		set
		{
			_fieldCameraPosition = value;
		}
	}
	
	public static float CameraOrthographicSize
	{
		get
		{
			// Scaling happens once per process, since Clear does not reset _isSetResolution. A
			// ratio of 1.5 turns 2.1 into 1.4. A value set before the first read is divided too; a
			// value set afterwards is returned as given.
			if ( _isSetResolution == false )
			{
                _isSetResolution = true;
                _fieldCameraOrthographicSize /= GameUtil.GetNguiResolutionRatio();
			}
			return _fieldCameraOrthographicSize;
		}
		
		set
		{
			_fieldCameraOrthographicSize = value;
		}
	}

	private static bool _openTerritory = false;
	private static bool _newDuelSeason = false;
	public static bool OpenTerritory
	{
		get
		{
			return _openTerritory;
		}

		set
		{
			_openTerritory = value;
		}
	}

	public static bool NewDuelSeason
	{
		get
		{
			return _newDuelSeason;
		}

		set
		{
			_newDuelSeason = value;
		}
	}

	/// <summary>
	/// Zero is the value Clear restores; IsMyTerritory compares this against the local user's
	/// index.
	/// </summary>
	private static uint _currentOwnerIndex = 0;
	private static string _currentOwnerID = string.Empty;
	/// <summary>
	/// Starts at 1, and Clear resets it to 1, not 0.
	/// </summary>
	private static int _searchCount = 1;
    private static int _lootingObjectIndex = 0;
	private static uint _revengeBattleIndex = 0;
	private static int _shopRandomSeed = 0;
    /// <summary>
    /// Tick stamp taken when ShopRemainSeconds was last set; DateTime ticks are 100 ns, so
    /// 10,000,000 make one second.
    /// </summary>
    private static long _shopCheckTicks = 0;
	private static int _shopRemainSeconds = 0;
	private static int _shopOpenSlot = 0;

	public static bool IsMyTerritory()
	{
		return ( _currentOwnerIndex == UserDataManager.UserData.GetUserIndex() );
	}

	public static uint CurrentOwnerIndex
	{
		get
		{
			return _currentOwnerIndex;
		}

		set
		{
			_currentOwnerIndex = value;
		}
	}

	public static string CurrentOwnerID
	{
		get
		{
			return _currentOwnerID;
		}

		set
		{
			_currentOwnerID = value;
		}
	}

    public static int SearchCount
    {
        get
        {
            return _searchCount;
        }

        set
        {
            _searchCount = value;
        }
    }

	public static int LootingObjectIndex
	{
		get
		{
			return _lootingObjectIndex;
		}

		set
		{
			_lootingObjectIndex = value;
		}
	}

	public static uint RevengeBattleIndex
	{
		get
		{
			return _revengeBattleIndex;
		}

		set
		{
			_revengeBattleIndex = value;
		}
	}

	public static int ShopRandomSeed
	{
		get
		{
			return _shopRandomSeed;
		}

		set
		{
			_shopRandomSeed = value;
		}
	}

	public static int ShopRemainSeconds
	{
		get
		{
            // Counts down from the stored value by whole seconds elapsed since the setter ran,
            // clamped at zero. Set to 300 and read 120 s later gives 180; read 400 s later gives
            // 0.
            return Mathf.Max(0, _shopRemainSeconds - (int)( ( DateTime.Now.Ticks - _shopCheckTicks ) / 10000000));
		}

		set
		{
			_shopRemainSeconds = value;
            _shopCheckTicks = DateTime.Now.Ticks;
		}
	}

	public static int ShopOpenSlot
	{
		get
		{
			return _shopOpenSlot;
		}

		set
		{
			_shopOpenSlot = value;
		}
	}

	public static void ClearShopBuyList()
	{
		_shopBuyIndexList.Clear();
	}

	public static void AddShopBuyList(int _goodsIndex)
	{
		_shopBuyIndexList.Add(_goodsIndex);
	}

	public static void ReGameInit()
	{
	}

    /// <summary>
    /// Resets owner, search, looting, revenge and shop fields and empties the three lists;
    /// _openTerritory, _shopOpenSlot, the camera fields and the random generator keep their values.
    /// </summary>
    public static void Clear()
    {
        _searchCount = 1;

        _currentOwnerIndex = 0;

        _lootingObjectIndex = 0;
		_revengeBattleIndex = 0;

		_shopRandomSeed = 0;
		_shopRemainSeconds = 0;
		_shopCheckTicks = 0;

		_newDuelSeason = false;

        _currentOwnerID = string.Empty;

        _territoryList.Clear();
        _lootingTerritoryList.Clear();
		_shopBuyIndexList.Clear();
    }

	public static void InsertInven ( TerritoryInvenBasic _invenBasic )
	{
		// Matching is by object index in the own list only. An existing slot takes the new loot
		// count, complete seconds and state, while the passed object itself is not stored and its
		// boost flag is not copied.
		TerritoryInvenBasic findInven = GetTerritoryInvenBasicByObjectIndex(_invenBasic.GetObjectIndex());
		if ( findInven != null )
		{
			findInven.SetLootCount(_invenBasic.GetLootCount());
			findInven.SetCompleteSeconds(_invenBasic.GetCompleteSeconds());
			findInven.SetInvenState(_invenBasic.GetInvenState());
		}
		else
		{
			// No slot with this object index exists yet, so the given instance itself is stored.
			_territoryList.Add(_invenBasic);
		}
	}

	public static void SetLootingInven ( int _objectIndex, int _lootedCount, int _completeSeconds, byte _invenState, int _boostflag )
	{
		// Same update-or-append as InsertInven but against the looting list, and it includes the
		// boost flag; the byte state is cast to TerritoryInvenState.
		TerritoryInvenBasic findInven = GetTerritoryInvenBasicByObjectIndex(_objectIndex, false);
		if ( findInven != null )
		{
			findInven.SetLootCount(_lootedCount);
			findInven.SetCompleteSeconds(_completeSeconds);
			findInven.SetInvenState((TerritoryInvenState)_invenState);
			findInven.SetBoostFlag(_boostflag);
		}
		else
		{
			_lootingTerritoryList.Add(new TerritoryInvenBasic(_objectIndex, _lootedCount, _completeSeconds, _invenState, _boostflag));
		}
	}

	/// <summary>
	/// Linear scan returning the first match or null; the default true searches the own list.
	/// </summary>
	public static TerritoryInvenBasic GetTerritoryInvenBasicByObjectIndex ( int _objectIndex, bool _isMyTerritory = true )
	{
		if ( _isMyTerritory == true )
		{
			for ( int i = 0; i < _territoryList.Count; ++i )
			{
				if ( _territoryList[i].GetObjectIndex() == _objectIndex )
				{
					return _territoryList[i];
				}
			}
		}
		else
		{
			for ( int i = 0; i < _lootingTerritoryList.Count; ++i )
			{
				if ( _lootingTerritoryList[i].GetObjectIndex() == _objectIndex )
				{
					return _lootingTerritoryList[i];
				}
			}
		}
		return null;
	}

	//트리버스 인벤 전체 수량
	public static int GetTerritoryInvenOccupiedCount()
	{
		int _occupiedCnt = 0;
		for ( int i = 0; i < _territoryList.Count; ++i )
		{
			// Only slots not in TIS_NONE are counted.
			if ( _territoryList[i].GetInvenState() != TerritoryInvenState.TIS_NONE )
			{
				++_occupiedCnt;
			}
		}
		return _occupiedCnt;
	}


	//트리버스 인벤 회수 가능 수량
	public static int GetTerritoryInvenOccupiedCompleteCount()
	{
		int _occupiedCompleteCnt = 0;
		for ( int i = 0; i < _territoryList.Count; ++i )
		{
			// A slot not in TIS_NONE whose complete seconds have reached zero counts as ready, as in
			// IsPossibleReturn.
			if ( _territoryList[i].GetInvenState() != TerritoryInvenState.TIS_NONE && _territoryList[i].GetCompleteSeconds() <= 0 )
			{
				++_occupiedCompleteCnt;
			}
		}
		return _occupiedCompleteCnt;
	}

	/// <summary>
	/// True as soon as one non-empty slot has finished, meaning its complete seconds are zero or
	/// below; an empty or missing list gives false.
	/// </summary>
	public static bool IsPossibleReturn()
	{
		if(_territoryList == null || _territoryList.Count <= 0)
			return false;

		for ( int i = 0; i < _territoryList.Count; ++i )
		{
			if ( _territoryList[i].GetInvenState() == TerritoryInvenState.TIS_NONE ) continue;

			if ( _territoryList[i].GetCompleteSeconds() <= 0 )
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Returns null rather than an empty list when there are no slots, so callers must check for
	/// null.
	/// </summary>
	public static List<TerritoryInvenBasic> GetTerritoryInvenBasicList()
	{
		if ( _territoryList == null || _territoryList.Count <= 0 )
			return null;
		return _territoryList;
	}

	/// <summary>
	/// True when any own slot is in TIS_EXTRACTION.
	/// </summary>
	public static bool CheckActiveTerritory()
	{
		if ( _territoryList == null || _territoryList.Count <= 0 )
			return false;

		for (int i = 0, icount = _territoryList.Count; i < icount; ++i)
		{
			if ( _territoryList[i].GetInvenState() == TerritoryInvenState.TIS_EXTRACTION )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 랜덤 값
	/// </summary>
	private static int _randomSeed = 0;
	private static WellRandom _wellRandom = new WellRandom();

	/// <summary>
	/// Stores the seed for GetRandomSeed and reseeds the shared WellRandom that GetRandom draws
	/// from.
	/// </summary>
	public static void CreateRandom(int _seed)
	{
		_randomSeed = _seed;
		_wellRandom.SetSeed(_randomSeed);
	}

	public static int GetRandomSeed()
	{
		return _randomSeed;
	}
	public static int GetRandom(int _min, int _max)
	{
		return _wellRandom.GetRandom(_min, _max);
	}

	/// <summary>
	/// Linear scan of the goods indexes recorded since the last ClearShopBuyList or Clear.
	/// </summary>
	public static bool IsBuyShopItem(int _goodsIndex)
	{
		for(int i = 0, icount = _shopBuyIndexList.Count; i < icount; ++i)
		{
			if(_shopBuyIndexList[i] == _goodsIndex)
				return true;
		}

		return false;
	}

}

/// <summary>
/// Ranking row: rank and previous rank are kept here, while name, level and owner index are read
/// from a player card fetched from GamePlayerInfoManager.
/// </summary>
public class TotalRankingDataBasic
{
    private int _userRank;
    private int _userPrevRank;
    private GamePlayerInfoCardBasic _playerInfoBasic;

    public TotalRankingDataBasic
    (
        uint _ownerIndex,
        int _userRank,
        int _userPrevRank,
        string _userID,
        short _userLevel,
        int _userLeaderCode,
        int _userLeaderFrameCode,
        int _rating
    )
    {
        this._userRank = _userRank;
        this._userPrevRank = _userPrevRank;

		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex ( _ownerIndex );
		// The local user's own card keeps its ID, level and leader. Other players get the sent ID
		// and level, and non-friends also get a leader built from the sent codes. Rating is set in
		// every case.
		if ( _playerInfoBasic.GetUserIndex() != UserDataManager.UserData.GetUserIndex () )
		{
			_playerInfoBasic.SetPlayerInfoID ( _userID );
			_playerInfoBasic.SetPlayerInfoLevel ( _userLevel );

			if ( FriendManager.IsFriend ( _ownerIndex ) == false )
			{
				_playerInfoBasic.SetPlayerLeaderChar(GameUtil.CreateSimpleByLeaderInfo(_userLeaderCode, _userLeaderFrameCode, 0));
			}
		}
		_playerInfoBasic.SetArenaRating ( _rating );
    }

    public uint GetOwnerIndex()
    {
        return _playerInfoBasic.GetUserIndex();
    }

    public int GetUserRank()
    {
        return _userRank;
    }

    public int GetUserPrevRank()
    {
        return _userPrevRank;
    }

    public string GetUserID()
    {
        return _playerInfoBasic.GetPlayerName();
    }

    public Int16 GetUserLevel()
    {
        return _playerInfoBasic.GetPlayerLevel();
    }

    public void SetUserPrevRank ( int _prev )
    {
        _userPrevRank = _prev;
    }

    /// <summary>
    /// Refetches the card for the owner and updates its level. For non-friends it writes the leader
    /// code and frame code into the card's existing leader data instead of building a new leader.
    /// </summary>
    public void UpdatePlayerInfoBasic(uint _ownerIndex, string _userID, short _userLevel, int _userLeaderCode, int _userLeaderFrameCode, int _userRating)
	{
		_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex ( _ownerIndex );
		_playerInfoBasic.SetPlayerInfoLevel ( _userLevel );

		if ( FriendManager.IsFriend ( _ownerIndex ) == false )
		{
			SimpleBattleData data = _playerInfoBasic.GetLeaderCharData();
			data.SetCharCode(_userLeaderCode);
			_playerInfoBasic.GetLeaderCharData().SetMagicValue1(_userLeaderFrameCode);
		}
	}


    public GamePlayerInfoCardBasic GetPlayerInfoBasic()
    {
        return _playerInfoBasic;
    }
}

public static class TotalRankingManage
{
    // 1회당 랭킹 요청 수.
    static public readonly int _MAX_RANKING_REQUEST_COUNT = 40;

    static bool _isRequest = false;

    /// <summary>
    /// Largest rank per ranking type, indexed by the enum value, with TRIT_END entries.
    /// </summary>
    static int[] _maxRankingByType = new int[(int)TotalRankingItemType.TRIT_END];
    
    static Dictionary<int, List<TotalRankingDataBasic>> _rankingDictionary = new Dictionary<int, List<TotalRankingDataBasic>>();

    public static void SetRequestList ( bool _request )
    {
        _isRequest = _request;
    }

    public static bool IsRequestList()
    {
        return _isRequest;
    }

    /// <summary>
    /// Must run before InsertRequestRankingListByType or IsExistRankingListByType, whose dictionary
    /// indexer throws KeyNotFoundException for a type with no list; repeat calls keep the existing
    /// lists.
    /// </summary>
    public static void SetInitDictionaryKey()
    {
        for ( int i = 0; i < (int)TotalRankingItemType.TRIT_END; ++i )
        {
            if ( _rankingDictionary.ContainsKey ( i ) == false )
            {
                _rankingDictionary.Add ( i, new List<TotalRankingDataBasic>() );
            }
        }
   }

    /// <summary>
    /// Empties each list but keeps the keys, so SetInitDictionaryKey need not run again.
    /// </summary>
    public static void ClearRankingList()
    {
        foreach ( KeyValuePair<int, List<TotalRankingDataBasic>> pair in _rankingDictionary )
        {
            pair.Value.Clear();
        }
    }

    // 전체 랭킹 리스트를 받아옵니다.
    public static List<TotalRankingDataBasic> GetRankingTotalListByType ( TotalRankingItemType _type)
    {
        if ( _rankingDictionary.ContainsKey ( (int)_type ) == true )
        {
            return _rankingDictionary[ (int)_type ];
        }
        return null;
    }

    // 순위에 해당하는 정보 list 모두 있는지 확인
    public static bool IsExistRankingListByType ( TotalRankingItemType _type, int _minRanking, int _maxRanking )
    {
        int count = 0;
        // Counts entries with rank in the half-open range [min, max) and compares that count with
        // max - min. For min 1 and max 41 it needs 40 such rows.
        int needcount = _maxRanking -_minRanking;
        List<TotalRankingDataBasic> rankingList = _rankingDictionary[(int)_type];

        for ( int i = 0; i < rankingList.Count; ++i )
        {
            if ( rankingList[i].GetUserRank() < _minRanking )
                continue;

            if ( rankingList[i].GetUserRank() >= _maxRanking )
                continue;

            count++;
        }

        if ( count < needcount )
            return false;

        return true;
    }

    // MinRank ~ MaxRank 까지의 정보 리스트를 받아옵니다.
    public static List<TotalRankingDataBasic> GetRankingListByType(TotalRankingItemType _type, int _startRanking, int _rankingCount)
    {
        List<TotalRankingDataBasic> returnList = new List<TotalRankingDataBasic>();

        if ( _rankingDictionary.ContainsKey((int)_type) == true )
        {
            List<TotalRankingDataBasic> rankingList = _rankingDictionary[(int)_type];
            for (int i = 0; i < rankingList.Count; ++i )
            {
                // Skips ranks below the start, then adds rows until it has added one whose rank is
                // at least _rankingCount. That value therefore acts as an inclusive last rank, and
                // the list must be in ascending rank order (RankingSort). Start 41 with count 80
                // returns ranks 41 to 80.
                if ( _startRanking > rankingList[i].GetUserRank() )
                {
                    continue;
                }
                returnList.Add(rankingList[i]);
                if(rankingList[i].GetUserRank() >= _rankingCount)
                    break;
            }
        }

        return returnList;
    }
    
    
    public static void InsertRequestRankingListByType(TotalRankingItemType _type, uint _ownerIndex, int _userRank, int _userPrevRank, string _userID, Int16 _userLevel, int _userLeaderCode, int _userLeaderFrameCode, int _userRating)
    {
        // An owner already present keeps its stored rank; only its previous rank and card details
        // are refreshed. A new owner is appended unsorted, so RankingSort is needed before paged
        // reads.
        List<TotalRankingDataBasic> rankingList = _rankingDictionary[(int)_type];

        for ( int i = 0; i < rankingList.Count; ++i )
        {
            if ( rankingList[i].GetOwnerIndex() == _ownerIndex )
            {
                rankingList[i].SetUserPrevRank ( _userPrevRank );
                rankingList[i].UpdatePlayerInfoBasic ( _ownerIndex, _userID, _userLevel, _userLeaderCode, _userLeaderFrameCode, _userRating );
                return;
            }
        }

        TotalRankingDataBasic data =
            new TotalRankingDataBasic
            (
                _ownerIndex,
                _userRank,
                _userPrevRank,
                _userID,
                _userLevel,
                _userLeaderCode,
                _userLeaderFrameCode,
                _userRating
            );
        rankingList.Add ( data );
    }

    public static void SetMaxRankingByType ( TotalRankingItemType _type, int _max )
    {
        _maxRankingByType [(int)_type] = _max;
    }

    public static int GetMaxRankingByType ( TotalRankingItemType _type )
    {
        return _maxRankingByType [(int)_type];
    }

    public static void RankingSort()
    {
        foreach ( KeyValuePair<int, List<TotalRankingDataBasic>> pair in _rankingDictionary )
        {
            List<TotalRankingDataBasic> list = pair.Value;

            // Negating y.CompareTo(x) equals x.CompareTo(y), which gives ascending rank: ranks 3,
            // 1, 2 become 1, 2, 3.
            list.Sort ( ( x, y ) => { return -(y.GetUserRank().CompareTo ( x.GetUserRank() )); });
        }
    }
}

/// <summary>
/// Tracks whether UI objects are moved off screen and sends each change to the objects listed by
/// UIDisableObjectList.
/// </summary>
public static class UIDisableManager
{
	static private bool	_bUIOut;
	static private bool	_bUIoutBackUp;

	public static bool IsUIOut()
	{
		return _bUIOut;
	}
	
	public static void SetUIOut(bool _bOut)
	{
		UpdateUIOut(_bOut);
		// The backup copies the state actually applied. If UpdateUIOut returned early because no
		// UIDisableObjectList exists, the previous state is what gets kept.
		_bUIoutBackUp = _bUIOut;
	}

	/// <summary>
	/// Forces the UI back in for the result screen without touching the backup that SetBattleStart
	/// restores.
	/// </summary>
	public static void SetBattlResult()
	{
		UpdateUIOut(false);
	}

	public static void SetBattleStart()
	{
		UpdateUIOut(_bUIoutBackUp);
	}

	/// <summary>
	/// Resets both flags directly without notifying any object.
	/// </summary>
	public static void SetLobbyMoveInitionliaze()
	{
		_bUIOut = false;
		_bUIoutBackUp = false;
	}


	private static void UpdateUIOut(bool _bOut)
	{
		if(UIDisableObjectList.instance == null) return;

		// An unchanged state sends nothing, so repeated calls do not resend the message.
		if (_bUIOut == _bOut)
			return;
		
		UIDisableObjectList.instance.SetUnDisableObjectButtonActive(_bOut);
		List<GameObject> objList = UIDisableObjectList.instance.GetDisableObjectList();
		
		// Updated before the messages go out. SendMessage calls the receivers synchronously, so
		// IsUIOut already reports the new state inside them.
		_bUIOut = _bOut;

		for(int i=0, iCount = objList.Count; i < iCount; ++i)
		{
			// Destroyed or inactive objects are skipped; each remaining one receives
			// SetMoveScreenInOut with the new flag.
			if(objList[i] == null || objList[i].activeInHierarchy == false)
				continue;

			objList[i].SendMessage("SetMoveScreenInOut", _bOut);
		}
	}
}
