/*
 * Holds the client's arena state in static fields: ranking rows, the player's rating, rank, tier
 * and win/loss counts, the current match and its server address, an AI opponent, the registered
 * character lists and a friendly-match cool time. Server responses feed it through the Set methods
 * such as SetArenaData, SetArenaRating, SetArenaRank and SetArenaMatchData. Setting rank or rating
 * re-resolves the current tier through CreateCurrentArenaTierIndex. The new-season,
 * new-phase-ranking and open-mode checks persist a value in PlayerPrefs under a key suffixed with
 * the user index, so each account on a device keeps its own record. ReGameInit returns the
 * per-account fields to their defaults.
 */
using UnityEngine;
using System.Collections.Generic;


//-------------------------------------------------------------------------------
//-- 랭크 매칭 관련 
//-------------------------------------------------------------------------------
public static class ArenaManager
{
	/// <summary>
	/// GetArenaTopRankingList reuses this one list and clears it on every call, so a list a caller
	/// kept from an earlier call changes along with it.
	/// </summary>
	static List<ArenaRankingDataBasic> _arenaTopRankingList = new List<ArenaRankingDataBasic>();

	static ArenaBattleMode _matchBattleVSMode;
	static ArenaAIModeType _matchAIModeType;
	static List<SimpleBattleData> _matchAIDeckList = null;
	static int _matchAICode = 0;
	static int _matchAISeed = 0;

	/// <summary>
	/// The current season's ranking rows, as ArenaRankingListRequest files them in ModeTopRankingManager.
	/// </summary>
	public static List<ArenaRankingDataBasic> GetArenaTopRankingList()
	{
		_arenaTopRankingList.Clear();
		List<ModeTopRankingBasic> rankingList = ModeTopRankingManager.GetModeTopRankingDictionary((int)TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT, ModeTopRankingManager.SeasonListTopNumber(TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT));
		// With no ranking data for this season the emptied list is returned, never null.
		if (rankingList == null)
			return _arenaTopRankingList;
		foreach (ModeTopRankingBasic basic in rankingList)
			_arenaTopRankingList.Add(new ArenaRankingDataBasic(basic._index, basic._rank, basic._prevRank, basic._name, (short)basic._level, basic._code, basic._lineCode, basic._costumeCode, basic._recordScore));
		return _arenaTopRankingList;
	}

	public static void SetMatchBattleVSMode(ArenaBattleMode _mode)
	{
		_matchBattleVSMode = _mode;
	}

	/// <summary>
	/// The AI opponent of the next arena battle: its mode, deck, code and random seed.
	/// </summary>
	public static void SetArenaAIMatchData(ArenaAIModeType _modeType, List<SimpleBattleData> _deckList, int _aiCode, int _seed)
	{
		_matchAIModeType = _modeType;
		// Keeps the caller's list reference, so later edits to that list show through
		// GetMatchAIDeckList.
		_matchAIDeckList = _deckList;
		_matchAICode = _aiCode;
		_matchAISeed = _seed;
	}

	public static List<SimpleBattleData> GetMatchAIDeckList()	{ return _matchAIDeckList; }
	public static int GetMatchAISeed()							{ return _matchAISeed; }

	
	static int _arenaTopRating              = 0;
    static int _arenaRating                 = 0;
    static int _userRank                    = 0;
    static int _weekRank					= 0;
	static int _weekRating					= 0;
	static int _weekRewardAcquire			= 1;  	//0 수령가능, 1 이미 수령함.
	static int _totalWinCount               = 0;
    static int _totalLoseCount              = 0;
    static int _dailyWinCount               = 0;
    static int _phaseRankingIndex          = 0;

    /// <summary>
    /// SetArenaMatchData alone fills the match fields below, the getters read them, and ReGameInit
    /// zeroes them.
    /// </summary>
    static uint _matchRoomIndex             = 0;
    static TeamType _matchOwnerTeam         = TeamType.TEAM_NONE;
    static uint _matchEnemyIndex            = 0;
    static int _matchEnemyRating             = 0;
    static string _matchEnemyID             = string.Empty;
    static short _matchEnemyLevel           = 0;
    static int _matchEnemyRank              = 0;
	static int _matchEnemyLeaderCode		= 0;
	static int _matchEnemyLeaderFrame		= 0;
	
    static string _matchServerIP            = string.Empty;
    static int _matchServerPort             = 0;
	
	/// <summary>
	/// Set only through the optional last argument of SetArenaMatchData; ReGameInit does not reset
	/// it.
	/// </summary>
	static int _observerCount				= 0;
	
	static int _weekTotalUserCount			= 0;
	static int _todayTotalUserCount			= 0;

	static string _prevSeasonRanker			= string.Empty;
	
	static ArenaPhaseInfo _arenaPhaseInfo	= new ArenaPhaseInfo();
	static int _increaseRating              = 0;

	//--current tierIndex
	static int _prevTierIndex               = 0;
    /// <summary>
    /// Tier resolved from the current rank and rating. It stays null until ArenaBattleInfoData
    /// finds one, and while it is null GetPrevArenaTierIndex returns 0.
    /// </summary>
    static ArenaBattleTierBasic _currentTierBasic = null;
	/// <summary>
	/// -1 means no open-mode value is stored for this user; see LoadModeStateData.
	/// </summary>
	static int _newOpenMode					= -1;
    /// <summary>
    /// Stays -1 until SetSeason runs, so the first SetSeason call always counts as a season change.
    /// </summary>
    static int _arenaSeason					= -1;

	/// <summary>
	/// Length in seconds of the window that IsRankingSync measures from _rankingListSyncTicks.
	/// </summary>
	static readonly int _rankingUpdateSec	= 600;
    static long _rankingListSyncTicks       = 0L;

    //--pvp
	//--친선대결 있는지 없는지
	static long _friendlyMatchingTicks = 0;
	/// <summary>
	/// Cool time in seconds as last set; the property subtracts the whole seconds elapsed since
	/// _friendlyMatchingTicks.
	/// </summary>
	static int _friendlyMatchingCoolTime = 0;
	public static int FriendlyMatchingCoolTime {
		// DateTime ticks are 100 ns, so dividing by 10,000,000 gives seconds. Example: set to 30
		// and read 12 s later gives 18; from 30 s on it stays at 0.
		get { return (int)Mathf.Max ( 0, _friendlyMatchingCoolTime - (( System.DateTime.Now.Ticks - _friendlyMatchingTicks ) / 10000000) ) ; }
		set {
			_friendlyMatchingTicks = System.DateTime.Now.Ticks; 
			_friendlyMatchingCoolTime = value;
		}
	}

	/// <summary>
	/// Owner indices of the characters registered for arena, as parsed by SetUsableCharList;
	/// entries may name characters that are no longer in the inventory.
	/// </summary>
	static List<uint> _usableCharList		= new List<uint>();
	static List<SimpleBattleData> _enemyUsableCharList = new List <SimpleBattleData>();   //상대방 char리스트..
	public static List<uint> GetUsableCharList() { return _usableCharList; }
	/// <summary>
	/// Parses a '*'-separated list of owner indices. Empty entries are dropped, so "12**34*" yields
	/// 12 and 34. A non-numeric entry makes Convert.ToUInt32 throw.
	/// </summary>
	public static void SetUsableCharList(string _strCharList) 
	{
		_usableCharList.Clear();
		
		if( string.IsNullOrEmpty(_strCharList) == true )
			return;

		string[] splitList = _strCharList.Split(new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries);
		
		// Too many entries rejects the whole list rather than truncating it. The list was already
		// cleared, so the player ends up with no characters registered.
		if( splitList.Length > ArenaBattleInfoData.Info._maxRegisterCharCount )
		{
			GameUtil.LogWarning("SetUsableCharList - _list.Length > ArenaBattleInfoData.Info._maxRegisterCharCount");
			return;
		}
		
		int index = 0;
		while(index < splitList.Length )
			_usableCharList.Add( System.Convert.ToUInt32( splitList[index++] ));
		
		GameUtil.Log("SetUsableCharList Count : " + _usableCharList.Count);
	}
	public static List<SimpleBattleData> GetEnemyUsableCharList() { return _enemyUsableCharList; }
	/// <summary>
	/// Fills the enemy deck from a '*'-separated string of nine fields per character: code, level,
	/// HP, two item codes, costume, skin, event code and grade. Link skill level, slot index, the
	/// leader flag and the last values are fixed at zero or false. The field count must be a
	/// multiple of nine, or reading past the array throws.
	/// </summary>
	public static void ParseEnemyUsableDeck( string _parseDeck )
	{
		_enemyUsableCharList.Clear();
		if( string.IsNullOrEmpty(_parseDeck) == true )
			return;
		
		string[] splitList = _parseDeck.Split(new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries);
		int index = 0;
		
		while(index < splitList.Length )
		{
			_enemyUsableCharList.Add( new SimpleBattleData( System.Convert.ToInt32( splitList[index++] ),		// aCode
			                                               System.Convert.ToInt16( splitList[index++] ), 		// aLv
			                                               System.Convert.ToInt32( splitList[index++] ), 		// aHp
			                                               System.Convert.ToInt32( splitList[index++] ), 		// aItemA
			                                               System.Convert.ToInt32( splitList[index++] ), 		// aItemB
			                                               0, 													// aLinkSkillLv
			                                               ( byte )0, 											// aSlotIndex
			                                               System.Convert.ToInt32( splitList[index++] ), 		// aCostumCode
			                                               System.Convert.ToInt32(splitList[index++]),			//--skincode
			                                               System.Convert.ToInt32(splitList[index++]),			//--eventcode
			                                               System.Convert.ToInt32(splitList[index++]),			//--grade   ev
			                                               false, 0, 											//leader
												 			0));												//lssr
		}
	}
	/// <summary>
	/// Counts only the registered characters that CharInvenManager still finds in the inventory, so
	/// characters removed since registration are not counted.
	/// </summary>
	public static int GetRealUsableCharCount()
	{
		int usableCnt = 0;
		
		for(int i=0, count=_usableCharList.Count; i<count; i++)
		{
			if(CharInvenManager.GetCharInvenByIndex(_usableCharList[i])!=null)
				usableCnt++;
		}

		return usableCnt;
	}
	/// <summary>
	/// Returns true when the inventory-backed count reaches _minRegisterCharCount. With _isMsg set
	/// and FindObjectManager.instance present, a failing check also shows a message box in which
	/// '@' is replaced by that minimum.
	/// </summary>
	public static bool IsAbleMatching(bool _isMsg=false)
	{
		//- 없는 케릭들이 등록되어있기도 하다. (출격 유저 매칭!)
		int newRealCount = GetRealUsableCharCount();
		int minSettingCount = ArenaBattleInfoData.Info._minRegisterCharCount;

		if(newRealCount < minSettingCount)
		{
			if(_isMsg)
			{
				if(FindObjectManager.instance)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1800).Replace("@", ArenaBattleInfoData.Info._minRegisterCharCount.ToString()), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// 공격가능한 케릭이 있는지 체크
	/// </summary>
	/// <returns><c>true</c>, if able attack char check was ised, <c>false</c> otherwise.</returns>
	public static bool IsAbleAttackCharCheck()
	{
		// Returns true on the first registered character that is in the inventory and is not of
		// type ETHER. Missing characters are skipped, and an empty list gives false.
		for(int i=0, count=_usableCharList.Count; i<count; i++)
		{
			CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_usableCharList[i]);

			if(charInven==null)
				continue;

			if(charInven.GetCharType()!=(byte)ECharType.ETHER)
				return true;
		}

		return false;
	}

    //-- etc--			
    public static void LoadModeStateData()
    {
        // Reads this user's stored open mode; a missing key gives an empty string and resets
        // _newOpenMode to -1. The stored text must be an integer, as SaveModeStateData writes it.
        string _data = PlayerPrefs.GetString("_arenaModeStateData" + UserDataManager.UserData.GetUserIndex().ToString());

        if(_data==null || _data==string.Empty)
		{
			_newOpenMode = -1;
            return;
		}

        _newOpenMode = System.Convert.ToInt32(_data);

        GameUtil.Log("UserArenaData::LoadData :" + _data);
    }
	
	public static void SaveModeStateData()
	{
		// Writes _newOpenMode as decimal text under the same per-user key that LoadModeStateData
		// reads, then saves PlayerPrefs immediately.
		string _data = string.Empty;
        	
		_data += _newOpenMode.ToString();
        	
        PlayerPrefs.SetString("_arenaModeStateData" + UserDataManager.UserData.GetUserIndex().ToString(), _data);
        PlayerPrefs.Save();
	}

	//--게임 초기화시 반드시 호출해줘야함.
	public static void ReGameInit() {
		// Resets the per-account fields to their declared defaults, with _newOpenMode and
		// _arenaSeason back at -1. The ranking list, battle mode, AI match data, observer count,
		// previous-season ranker, phase info, friendly cool time and both character lists keep
		// their values.
		_arenaTopRating								= 0;
		_arenaRating								= 0;
		_userRank                    				= 0;
		_weekRank									= 0;
		_weekRating									= 0;
		_weekRewardAcquire							= 1;
		_totalWinCount								= 0;
		_totalLoseCount								= 0;
		_dailyWinCount								= 0;
		_phaseRankingIndex							= 0;
		_matchRoomIndex								= 0;
		_matchOwnerTeam								= TeamType.TEAM_NONE;
		_matchEnemyIndex							= 0;
		_matchEnemyRating							= 0;
		_matchEnemyID								= string.Empty;
		_matchEnemyLevel							= 0;
		_matchEnemyRank								= 0;
		_matchEnemyLeaderCode						= 0;
		_matchEnemyLeaderFrame						= 0;
		_matchServerIP								= string.Empty;
		_matchServerPort							= 0;
		_weekTotalUserCount							= 0;
		_todayTotalUserCount						= 0;
		_prevTierIndex								= 0;
		_currentTierBasic							= null;
		_increaseRating								= 0;
		_newOpenMode								= -1;
		_arenaSeason								= -1;

        // Zero makes the next IsRankingSync call restart its window.
        _rankingListSyncTicks                       = 0L;
	}

	public static int GetNewOpenMode()					{ return _newOpenMode; }
	public static void SetNewOpenMode(int _openMode)	
	{
		// Persisted at once so that LoadModeStateData sees the value on the next load.
		_newOpenMode = _openMode;
		SaveModeStateData();
	}

	//--Weak Connection
	public static void SetWinCountAddByClient()			{ _totalWinCount++;		}
	public static void SetLoseCountAddByClient()		{ _totalLoseCount++;	}

	//--UATR 시즌변경
	public static void SetSeason(int _aSeason)			{ 
		// A change of season clears the stored ranking season info before the new value is kept.
		// This includes the first call, made while _arenaSeason is still -1.
		if(_arenaSeason != _aSeason)
			ModeTopRankingManager.ClearTargetSeasonInfo((int)EBAND_SET_TYPE.WEAK, ModeTopRankingManager.SeasonListTopNumber(TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT));

		_arenaSeason = _aSeason;
	}
	
	public static void SetArenaRank(int _rank)
	{ 
		_userRank = _rank;
		CreateCurrentArenaTierIndex();	//-rank가 바뀌면 tier도 변경되니 이값을 확인하자.
	}
	
	public static void SetPrevSeasonRanker(string _id)	{ _prevSeasonRanker = _id;			}

	public static int GetArenaTopRating()				{ return _arenaTopRating;			}
    public static int GetArenaRating()					{ return _arenaRating;				}
	public static int GetArenaRank()					{ return _userRank;					}
	public static int GetWeekRank()						{ return _weekRank;					}
	public static int GetWeekRating()					{ return _weekRating;				}
	public static int GetWeekRewardAcquire()			{ return _weekRewardAcquire;		}
	public static int GetWeekTotalUserCount()			{ return _weekTotalUserCount;		}
	public static int GetTodayTotalUserCount()			{ return _todayTotalUserCount;		}
	public static int GetTotalWinCount()				{ return _totalWinCount;			}
	public static int GetTotalLoseCount()				{ return _totalLoseCount;			}
    public static int GetSeason()                       { return _arenaSeason;              }
    public static int GetDailyWinCount()                { return _dailyWinCount;            }
    public static string GetPrevSeasonRanker()          { return _prevSeasonRanker;         }
	public static ArenaPhaseInfo GetArenaPhaseInfo()	{ return _arenaPhaseInfo;			}

	public static int GetPhaseRankingIndex()			{ return _phaseRankingIndex;		}
	/// <summary>
	/// Compares the phase ranking index stored for this user with _phaseRankingIndex. With nothing
	/// stored, it stores the current index and returns false; otherwise it returns true when the
	/// two differ. A differing stored index is not overwritten here, so repeated calls keep
	/// returning true.
	/// </summary>
	public static bool IsNewPhaseRanking() 
	{ 
		bool isNew = true;
		int index = -1;

		string _data = PlayerPrefs.GetString("_arenaPhaseRanking" + UserDataManager.UserData.GetUserIndex().ToString());
		
		if(_data==null || _data==string.Empty)
		{
			isNew = false;
			PlayerPrefs.SetString("_arenaPhaseRanking" + UserDataManager.UserData.GetUserIndex().ToString(), _phaseRankingIndex.ToString());
			
			PlayerPrefs.Save();
			
			GameUtil.LogWarning("IsNewPhaseRanking::SaveData :" + _phaseRankingIndex.ToString());
		}
		else
		{
			index = System.Convert.ToInt32(_data);
			
			if(index==_phaseRankingIndex)
				isNew = false;
		}
			
		return isNew;
	}

    /// <summary>
    /// Returns 0 while no tier is resolved; otherwise returns the tier index recorded on the first
    /// resolve or by the last CommitTierIndex.
    /// </summary>
    public static int GetPrevArenaTierIndex() 
    {
        if(_currentTierBasic == null)
            return 0;

        return _prevTierIndex;
    }

    public static ArenaBattleTierBasic GetCurrentArenaTierBasic() { return _currentTierBasic; }
	/// <summary>
	/// Looks up the tier for the current rank and rating. The first tier found while _prevTierIndex
	/// is 0 becomes the baseline, and later lookups leave the baseline alone. Comparing the
	/// baseline with _currentTierBasic._index therefore shows a tier change until CommitTierIndex
	/// runs.
	/// </summary>
	public static void CreateCurrentArenaTierIndex() 
	{ 
        _currentTierBasic = ArenaBattleInfoData.GetTierBasicByRating(GetArenaRank(), GetArenaRating());

        if(_currentTierBasic == null)
            return;
        
        if(_prevTierIndex==0)
            _prevTierIndex = _currentTierBasic._index;
	}

	public static void CommitTierIndex()
	{
		// Reads _currentTierBasic._index directly, so a tier must have been resolved first.
		// Afterwards GetPrevArenaTierIndex matches the current tier.
		_prevTierIndex = _currentTierBasic._index;
	}

	/// <summary>
	/// Stores a full arena status from positional arguments in the order of the fields below. It
	/// then re-resolves the tier and reports the top rating to MissionManager.
	/// </summary>
	public static void SetArenaData(int _atr, int _ar, int _ur, int _wur, int _wr, int _wra, int _wc, int _lc, int _dwc, int _pri)
	{
		_arenaTopRating							= _atr;
		_arenaRating                            = _ar; 
        _userRank                               = _ur;
        _weekRank                               = _wur;
		_weekRating								= _wr;
		_weekRewardAcquire						= _wra;
        _totalWinCount                          = _wc; 
		_totalLoseCount                         = _lc; 
		_dailyWinCount                          = _dwc; 
        _phaseRankingIndex                      = _pri;
		
		CreateCurrentArenaTierIndex();

		MissionManager.CompleteMission((int)EMissionTarget.MISSION_GET_ARENA_SCORE, 0, _arenaTopRating);
	}

	//--주간종료보상 수령 
	public static void SetWeekRewardAcquireComplete()	{ _weekRewardAcquire = (int)EArenaWeekReward.COMPLETE;		}

	//--match info (단방향 참조)
	public static uint GetMatchRoomIndex()				{ return _matchRoomIndex;			}
	public static TeamType GetMatchOwnerTeam()			{ return _matchOwnerTeam;			}
	public static uint GetMatchEnemyIndex()				{ return _matchEnemyIndex;			}
	public static int GetMatchEnemyRating()				{ return _matchEnemyRating;			}
	public static string GetMatchEnemyID()				{ return _matchEnemyID;				}
	public static short GetMatchEnemyLevel()			{ return _matchEnemyLevel;			}
	public static int GetMatchEnemyRank()				{ return _matchEnemyRank;			}
	public static int GetMatchEnemyLeaderCode()			{ return _matchEnemyLeaderCode;		}
	public static int GetMatchEnemyLeaderFrame()		{ return _matchEnemyLeaderFrame;	}
	public static string GetMatchServerIP()				{ return _matchServerIP;			}
	public static int GetMatchServerPort()				{ return _matchServerPort;			}
	public static int GetObserverCount()				{ return _observerCount;			}

	public static void SetArenaMatchData(uint _mri, TeamType _mot, uint _mei, int _mer, string _meid, short _mel, int _merk, int _melc, int _melf, string _msi, int _msp, int _oc=0)
	{
		_matchRoomIndex                         = _mri; 
		_matchOwnerTeam                         = _mot;
		_matchEnemyIndex                        = _mei;
		_matchEnemyRating                       = _mer;
		_matchEnemyID                           = _meid;
		_matchEnemyLevel                        = _mel;
		_matchEnemyRank                         = _merk;
		_matchEnemyLeaderCode					= _melc;
		_matchEnemyLeaderFrame					= _melf;
		_matchServerIP                          = _msi;
		_matchServerPort                        = _msp;
		
		_observerCount							= _oc;
	}

    public static void SetArenaRating(int _tRating) 
    { 
        // Negative ratings are clamped to 0 before the tier is recomputed.
        _arenaRating = Mathf.Max(0, _tRating);
		CreateCurrentArenaTierIndex();
		
		// Only a new best raises the top rating and reports it. Example: with a top of 1500, a new
		// rating of 1520 gives a top of 1520 and a mission report, while a new rating of 1480
		// changes neither.
		if(_arenaTopRating < _arenaRating) {
			_arenaTopRating = _arenaRating;
			MissionManager.CompleteMission((int)EMissionTarget.MISSION_GET_ARENA_SCORE, 0, _arenaTopRating);
		}
    }

    public static void SetIncreaseRating(int _value)    { _increaseRating = _value;   } 
	public static int GetIncreaseRating() {  return _increaseRating; }
	
	public static void ExceptionLeaveRoomProcess() 
	{
		// Counts a loss on the client and lowers the rating by the loss amount that
		// ArenaBattleInfoData computes from the enemy's and the player's ratings. SetArenaRating
		// keeps the result at 0 or above.
		SetLoseCountAddByClient();
		SetArenaRating(GetArenaRating() - ArenaBattleInfoData.Info.GetIncreaseRating(GetMatchEnemyRating(), GetArenaRating(), ArenaBattleInfoData.GetChangeRatingByResult(false)));
	}

	/// <summary>
	/// Tells whether the stored season number differs from _arenaSeason, and stores the current
	/// season whenever it differs. Nothing stored returns false but still records the season,
	/// unless the season is still -1. Example: stored 3 and season 4 returns true and stores 4, so
	/// the next call returns false.
	/// </summary>
	public static bool IsNewSeason()
	{
		bool isNewSeason = true;
		int _arenaSeasonNum = -1;

		string _data = PlayerPrefs.GetString("_arenaSeasonNum" + UserDataManager.UserData.GetUserIndex().ToString());
		
		if(_data==null || _data==string.Empty)
		{
			isNewSeason = false;
		}
		else
		{
			_arenaSeasonNum = System.Convert.ToInt32(_data);
			
			if(_arenaSeasonNum == _arenaSeason)
				isNewSeason = false;
		}

		if(_arenaSeasonNum != _arenaSeason)
		{
			PlayerPrefs.SetString("_arenaSeasonNum" + UserDataManager.UserData.GetUserIndex().ToString(), _arenaSeason.ToString());
			
			PlayerPrefs.Save();
			
			GameUtil.LogWarning("IsNewSeason::SaveData :" + _arenaSeason.ToString());
		}

		return isNewSeason;
	}
	
	/// <summary>
	/// Returns false and restarts the window in three cases: the player's rating has reached the
	/// last listed ranker's record score, this is the first call after a reset, or more than
	/// _rankingUpdateSec seconds have passed. Otherwise it returns true. Example: a window started
	/// 700 s ago gives false; one started 100 s ago, with a rating below the last ranker, gives
	/// true.
	/// </summary>
	public static bool IsRankingSync()
	{
		bool newSync = true;
		ModeTopRankingBasic lastUserRankerDataBasic  = ModeTopRankingManager.GetLastRankerDataBasic((int)EBAND_SET_TYPE.WEAK, ModeTopRankingManager.SeasonListTopNumber(TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT));
		if(lastUserRankerDataBasic == null)
		{
			GameUtil.Log("CheckArenaRankingList lastRankerDataBasic null");
		}
		else
		{
			if(GetArenaRating() >= lastUserRankerDataBasic._recordScore) 
			{
				newSync = false;
				_rankingListSyncTicks = System.DateTime.Now.Ticks;
			}
			
		}

        if(_rankingListSyncTicks == 0)
        {
            newSync = false;
            _rankingListSyncTicks = System.DateTime.Now.Ticks;
        }

		// Converts ticks to whole seconds; Mathf.Max keeps a clock moved backwards from giving a
		// negative value.
		int diffSec = Mathf.Max(0, (int)(( System.DateTime.Now.Ticks - _rankingListSyncTicks ) / 10000000L));
		if(diffSec>_rankingUpdateSec) 
		{
			newSync = false;
			_rankingListSyncTicks = System.DateTime.Now.Ticks;
		}
		
		return newSync;
	}
	
	/// <summary>
	/// Returns false when there is no phase data or when today's date from GlobalDateManager is
	/// already later than the first phase's start. It returns true only before the first phase
	/// starts.
	/// </summary>
	public static bool IsPhaseInfoSync()
	{
		if(_arenaPhaseInfo==null) return false;
		
		List<ArenaPhaseData> list = _arenaPhaseInfo.PhaseDataList;
		
		if(list.Count==0) return false;
		
		System.DateTime now = System.Convert.ToDateTime(GlobalDateManager.GetTodayDate());
        if(now.Ticks > list[0].GetStartDateTime().Ticks) return false;
		
        return true;
	}

	/// <summary>
	/// 요청횟수를 이용한 등급 계산.
	/// </summary>
	/// <returns>The match rating by request count.</returns>
	/// <param name="_requestCount">Request count.</param>
	public static int GetMatchRatingByRequestCount(int _requestCount)
	{
		// Scales linearly: with a configured step of 50, three requests give 150.
		return _requestCount * ArenaBattleInfoData.Info._matchingRatingIncrease; 
	}
	
	/// <summary>
	/// Gets the random team.
	/// </summary>
	/// <returns>The random team.</returns>
	public static TeamType GetRandomTeam()
	{
		// Random.Range with int bounds excludes the upper bound, so the result is 0 or 1 and each
		// team has equal odds.
		int rValue = Random.Range(0, 2);
		
		if(rValue == 0)
			return TeamType.TEAM_BLUE;
		else
			return TeamType.TEAM_RED;
	}
}
