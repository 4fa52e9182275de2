/*
 * Holds the client's runtime guild war state and the data classes around it. GuildWarManager is a
 * static cache of season timing, match and global state, rankings, the enemy deck, selected
 * members and reward flags. Remaining times are stored as server-sent seconds plus the local tick
 * at which they were set, and getters subtract whole elapsed seconds and clamp at zero. The two
 * ranking checks return true when a refresh is due and restart their own countdown at that moment.
 * Own-side and enemy-side decisions compare guild indexes against GuildManager's stored own guild
 * index and the index stored by SetEnemyGuildInfo, so both must be current for these results to be
 * right.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

// 이전 길드전 정보
public class GuildwarPrevResultData
{
    /// <summary>
    /// Read by GetBattleResultState as 1 for a blue win and 2 for a red win; any other value counts
    /// as a draw.
    /// </summary>
    public int                  _winTeam        = 0;    //승리 팀
    public RandomGoodsBasic     _goodsBasic     = null; //오늘 작전
    public GuildwarGuildinfo    _blueGuildData  = null; //파란 팀 정보
    public GuildwarGuildinfo    _redGuildData   = null; //붉은 팀 정보
    public bool                 _isprevBattleLog = false; // 전투를 진행했는지
    public GuildwarPrevResultData(GuildwarGuildinfo _blueGuildData,GuildwarGuildinfo _redGuildData,int _winTeam,RandomGoodsBasic _goodsBasic,bool _isprevBattleLog)
    {
        this._blueGuildData = _blueGuildData;
        this._redGuildData  = _redGuildData;
        this._winTeam       = _winTeam;
        this._goodsBasic    = _goodsBasic;
        this._isprevBattleLog = _isprevBattleLog;
    }
    //보상에 관련한 팀정보
    public GuildwarBattleResultState GetBattleResultState()
    {
        // The blue side is checked first, so if my guild is blue and _winTeam is 2 the result is
        // GBRS_LOSE.
        if (_blueGuildData._guildIndex == GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
        {
            if(_winTeam == 1)
                return GuildwarBattleResultState.GBRS_WIN;
            else if(_winTeam == 2)
                return GuildwarBattleResultState.GBRS_LOSE;
            else
                return GuildwarBattleResultState.GBRS_DROW;
        }
        else if(_redGuildData._guildIndex == GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
        {
            // The red side mirrors the blue mapping: _winTeam 1 means blue won, so it is a loss
            // here, and 2 is a win.
            if(_winTeam == 1)
                return GuildwarBattleResultState.GBRS_LOSE;
            else if(_winTeam == 2)
                return GuildwarBattleResultState.GBRS_WIN;
            else
                return GuildwarBattleResultState.GBRS_DROW;
        }
        else
        {
            // Neither side carries my guild index, so the mismatch is logged and reported as a
            // draw.
            GameUtil.Log(" NoneGuild ? BlueGuildIndex :" + _blueGuildData._guildIndex + " RedGuildIndex :" + _redGuildData._guildIndex + " OwnerGuildIndex :" + GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex());
            return GuildwarBattleResultState.GBRS_DROW;
        }
    }

    // 내길드 보상을 위한 정보
    public GuildwarGuildinfo GetOwnerGuildInfo()
    {
        // Anything other than a blue match returns red, including the case where my guild is on
        // neither side.
        if (_blueGuildData._guildIndex == GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
            return _blueGuildData;
        return _redGuildData;
    }

    // 상대 길드전 전투 정보
    public GuildwarGuildinfo GetEnemyGuildInfo()
    {
        // Complements GetOwnerGuildInfo: blue is the enemy whenever its index differs from mine,
        // so if neither side is mine this returns blue while GetOwnerGuildInfo returns red.
        if (_blueGuildData._guildIndex != GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
            return _blueGuildData;
        else
            return _redGuildData;
    }
}


// -------------------------------------------------
// Name : GuildWarManager
// Desc : 길드전 관련 클라이언트 전용 Runtime 데이터
// -------------------------------------------------
public static class GuildWarManager
{
    #region Member
    /// <summary>
    /// Holds only other guilds; AddGuildBattleTopRanking routes my own guild's entry into
    /// _ownerGuildwarRankingBasic instead.
    /// </summary>
    static List<GuildwarRankingBasic>   _guildwarTopRankingList = new List<GuildwarRankingBasic>();    // 길드전 랭킹 리스트
    static GuildwarRankingBasic         _ownerGuildwarRankingBasic = null;  // 길드전 랭킹 정보
    /// <summary>
    /// Derived from the own ranking's rank by CreateCurrentGuildBattleRankIndex and left unchanged
    /// until that method runs again.
    /// </summary>
    static GuildBattleRewardBasic       _currentRankingRewardBasic = null;  // 현재 랭킹에 따른 보상 정보
    
    static GuildWarMatchType            _guildWarMatchType          = GuildWarMatchType.NONE;   // 출전여부
    static GuildWarGlobalStateType      _guildWarGlobalStateType    = GuildWarGlobalStateType.GWST_CLOSE;   // 상태
    static GuildwarPrevResultData       _resultData                 = null; // 이전 길드전 정보
    /// <summary>
    /// SetMatchEnemyDeck replaces this list with a newly parsed one rather than clearing it.
    /// </summary>
    static List<SimpleBattleData>      _enemySimpleBattleDataList = new List<SimpleBattleData>();   //상대 덱 정보 미리 요청해둔다 (새로고침을 하더라도 로비에서 가지고 있든지 어떻게 하든지 갱신한다)
    static int                          _guildWarModeType   = 0;    // 길드전 타입
    static int                          _guildWarSeason     = 0;    // 현재 길드전 시즌정보
    /// <summary>
    /// Seconds left in the current global state as sent by the server, measured from
    /// _guildWarSettingTicks.
    /// </summary>
    static int                          _guildWarGlobalTypeRemainSec    = 0;
    /// <summary>
    /// Local DateTime.Now ticks from the last SetGuildWarDateInfo call; 0 means no date info has
    /// arrived yet, and the remaining-time getters then return 0.
    /// </summary>
    static long                         _guildWarSettingTicks   = 0;
    static int                          _seasonDay          = 0;    // 하루 지났는지 체크
    static int                          _maxGuildCount      = 0;
    static int                          _remainSec          = 0;    // 남은 시간
    static uint                         _enemyGuildIndex    = 0;    // 적길드 인덱스 기본 0
    static List<uint>                   _selectBattleMemberList     = new List<uint>();    // 출전을 위한 맴버 선택

    /// <summary>
    /// Countdown length in seconds for the next own-guild ranking refresh, counted from
    /// _ownerGuildRankingSyncTick.
    /// </summary>
    static int                          _ownerGuildRankingUpdateRemainSec = 0;   // 길드전 자신 길드 기본정보 동기화
    /// <summary>
    /// Countdown length in seconds for the next full ranking refresh, counted from
    /// _guildRankingSyncTick.
    /// </summary>
    static int                          _guildRankingUpdateRemainSec      = 0;  // 길드전 전체 길드 기본정보 동기화

    /// <summary>
    /// A value of 0 makes the next IsOwnerGuildRankingSync call report a sync as due.
    /// </summary>
    static long                         _ownerGuildRankingSyncTick = 0; // 유저 길드 랭킹 동기화 시간 (5분에한번)
    static long                         _guildRankingSyncTick = 0;  // 길드 랭킹 동기화 시간 (5분에 한번)

    static int                          _guildwarReward         = 0;    //일일보상 버튼이 활성화 되어 있을 경우에 이 값이 0 이다. 나머지 보상버튼이 비활성화
    static int                          _guildwarSeasonReward   = 0;    //시즌보상 버튼이 활성화 되어 있을 경우에 이 값이 0 이다. 나머지 보상버튼이 비활성화

    /// <summary>
    /// Base refresh interval of 300 seconds, to which the remaining global-state time is added.
    /// </summary>
    static readonly int                 _rankingUpdateRemainSec     = 300;
    #endregion

    /// <summary>
    /// Resets the session state; zero sync ticks make both ranking checks report a refresh on their
    /// next call, and zero setting ticks make the remaining-time getters return 0.
    /// </summary>
    public static void ReGameInit()
    {
        _guildWarMatchType          = GuildWarMatchType.NONE;   // 출전여부
        _guildWarGlobalStateType    = GuildWarGlobalStateType.GWST_CLOSE;   // 상태
        _guildWarModeType   = 0;    // 길드전 타입
        _guildWarSeason     = 0;    // 현재 길드전 시즌정보
        _guildWarSettingTicks         = 0;
        _guildWarGlobalTypeRemainSec  = 0;
        _ownerGuildRankingSyncTick  = 0;//길드 랭킹 동기화 시간 (5분에한번)
        _guildRankingSyncTick       = 0;//길드 랭킹 동기화 시간 (5분에 한번)

        _seasonDay          = 0;    // 하루 지났는지 체크
        _remainSec          = 0;    // 남은 시간
        _maxGuildCount      = 0;    //최대 참여 길드 수 (확인용)
        _enemyGuildIndex    = 0;    // 적길드 인덱스 기본 0

        _ownerGuildRankingUpdateRemainSec   = 0;   // 길드전 자신 길드 기본정보 동기화
        _guildRankingUpdateRemainSec        = 0;  // 길드전 전체 길드 기본정보 동기화
        _ownerGuildRankingSyncTick          = 0;  // 유저 길드 랭킹 동기화 시간 (5분에한번)
        _guildRankingSyncTick               = 0;  // 길드 랭킹 동기화 시간 (5분에 한번)

        _selectBattleMemberList.Clear();  // 출전을 위한 맴버 선택
        _guildwarTopRankingList.Clear();  // 길드전 랭킹 리스트
        _ownerGuildwarRankingBasic = null;  // 길드전 랭킹 정보
        _currentRankingRewardBasic = null;  // 현재 랭킹에 따른 보상 정보
        _resultData                 = null; // 이전 길드전 정보

        _guildwarReward         = 0;    //일일보상 버튼이 활성화 되어 있을 경우에 이 값이 0 이다. 나머지 보상버튼이 비활성화
        _guildwarSeasonReward   = 0;    //시즌보상 버튼이 활성화 되어 있을 경우에 이 값이 0 이다. 나머지 보상버튼이 비활성화
    }
    #region Server Sync Func
    // 참여 여부 설정
    public static void SetGuildWarMatchStat(int _type)
    {
        // The raw server int is cast straight to the enum; values without a named member are kept
        // as they are.
        _guildWarMatchType = (GuildWarMatchType)_type;
    }

    // 상태 설정
    public static void SetGuildWarGlobalState(int _type)
    {
        _guildWarGlobalStateType = (GuildWarGlobalStateType)_type;
    }

    // 길드전 모드
    public static void SetGuildWarMode(int _mode)
    {
        _guildWarModeType = _mode;
    }

    // 길드전 우선 Day Update
    public static void SetGuildWarDateInfo(int _season,int _gStateType,int _gMatchTypeRemainSec, int _gDay, int _seasonRemainSec)
    {
        // On a season change, the cached top ranking data under mode key 2 for the outgoing season
        // is cleared before the season is overwritten.
        if(_guildWarSeason != _season)
        {
            ModeTopRankingManager.ClearTargetSeasonInfo(2, _guildWarSeason);
        }
        _guildWarSeason = _season;
        _seasonDay      = _gDay;

        // The state is stored before the OPEN check below, so the alarm reacts to the new state
        // and not the old one.
        SetGuildWarGlobalState(_gStateType);
        _guildWarGlobalTypeRemainSec = _gMatchTypeRemainSec;

        _remainSec      = _seasonRemainSec;
        // Captured after the remaining-second values are stored; every elapsed-time getter
        // measures from this tick.
        _guildWarSettingTicks = System.DateTime.Now.Ticks;

        // Each call that arrives in the OPEN state raises in-game alarm 15, provided a
        // NotificationManager instance exists.
        if (_guildWarGlobalStateType == GuildWarGlobalStateType.GWST_OPEN && NotificationManager.instance != null)
        {
            NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic(15));
        }
    }

    public static void InitOwnerRankingSync()
    {
        _ownerGuildRankingSyncTick = 0;
    }

    public static void CreateRankingSyncSec()
    {
        // Interval is 300 plus the remaining global-state seconds; for example, 600 seconds left
        // gives 900.
        _ownerGuildRankingUpdateRemainSec = _rankingUpdateRemainSec + GetGlobalTypeRemainSec();
        if( _guildWarGlobalStateType == GuildWarGlobalStateType.GWST_OPEN)
        {
            // While OPEN, the interval is lengthened by today's settlement window. Abs makes the
            // hour order irrelevant, so start 22 and end 23 adds 3600 either way. Both hours must
            // be 0 to 23, or the DateTime constructor throws.
            DateTime _date = System.DateTime.Today;
            // 정산시간
            System.DateTime _calcStartTime  = new System.DateTime(_date.Year, _date.Month, _date.Day, GuildInfoData.GetGuildBattleModeData()._guildBattleCalculateStartTime, 0, 0);
            System.DateTime _calcEndTime    = new System.DateTime(_date.Year, _date.Month, _date.Day, GuildInfoData.GetGuildBattleModeData()._guildBattleCalculateEndTime, 0, 0);
            var _calcRemainSec              = _calcEndTime - _calcStartTime;
            _ownerGuildRankingUpdateRemainSec += Mathf.Abs((int)_calcRemainSec.TotalSeconds);
        }

        // The countdown restarts from now, so the interval above is measured from this call.
        _ownerGuildRankingSyncTick = System.DateTime.Now.Ticks;
    }

    public static bool IsOwnerGuildRankingSync()
    {
        // The first call, or the first after InitOwnerRankingSync, always reports a sync as due
        // and starts the countdown.
        if(_ownerGuildRankingSyncTick == 0)
        {
            CreateRankingSyncSec();
            return true;
        }

        // Whole elapsed seconds come from ticks divided by SystemDefine.SecondTicks and are
        // clamped at 0; with a 900-second interval, any check after 900 seconds yields 0, restarts
        // the countdown and returns true.
        if(Mathf.Max(0, _ownerGuildRankingUpdateRemainSec - (int)((System.DateTime.Now.Ticks - _ownerGuildRankingSyncTick)/ SystemDefine.SecondTicks))== 0)
        {
            CreateRankingSyncSec();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same interval formula as CreateRankingSyncSec, but feeds the full-ranking
    /// countdown.
    /// </summary>
    public static void CreateTotalRankingSyncSec()
    {
        _guildRankingUpdateRemainSec = _rankingUpdateRemainSec + GetGlobalTypeRemainSec();
        if (_guildWarGlobalStateType == GuildWarGlobalStateType.GWST_OPEN)
        {
            DateTime _date = System.DateTime.Today;
            // 정산시간
            System.DateTime _calcStartTime  = new System.DateTime(_date.Year, _date.Month, _date.Day, GuildInfoData.GetGuildBattleModeData()._guildBattleCalculateStartTime, 0, 0);
            System.DateTime _calcEndTime    = new System.DateTime(_date.Year, _date.Month, _date.Day, GuildInfoData.GetGuildBattleModeData()._guildBattleCalculateEndTime, 0, 0);
            var _calcRemainSec              = _calcEndTime - _calcStartTime;
            _guildRankingUpdateRemainSec += Mathf.Abs((int)_calcRemainSec.TotalSeconds);
        }

        _guildRankingSyncTick = System.DateTime.Now.Ticks;
    }

    public static bool IsTotalGuildRankingSync()
    {
        if (_guildRankingSyncTick == 0)
        {
            CreateTotalRankingSyncSec();
            return true;
        }
        
        // A missing cached ranking table for mode key 2 and the current season also forces a sync,
        // for instance right after a season change cleared the table.
        if(ModeTopRankingManager.GetModeTopRankingDictionary(2,GetSeason()) == null)
        {
            CreateTotalRankingSyncSec();
            return true;
        }

        // Remaining seconds are the interval minus elapsed whole seconds, floored at 0; the value
        // is computed once so the log and the check agree.
        var _syncRemainSec = Mathf.Max(0, _guildRankingUpdateRemainSec - (int)((System.DateTime.Now.Ticks - _guildRankingSyncTick) / SystemDefine.SecondTicks));
        GameUtil.Log("IsTotalGuildRankingSync D:" + GameUtil.GetRemainDay(_syncRemainSec) + " H:" + GameUtil.GetRemainHour(_syncRemainSec) 
                                                          + " M:" + GameUtil.GetRemainMin(_syncRemainSec) + "_remainSec:" + _remainSec);

        if (_syncRemainSec == 0)
        {
            CreateTotalRankingSyncSec();
            return true;
        }
        
        return false;
    }

    public static void SetGuildWarLobbyInfo(int _modeType)
    {
        SetGuildWarMode(_modeType);
    }
    #endregion

    public static GuildWarMatchType GetGuildWarMatchType()
    {
        return _guildWarMatchType;
    }

    public static GuildWarGlobalStateType GetGuildWarGlobalStateType()
    {
        return _guildWarGlobalStateType;
    }

    public static int GetGuildWarModeType()
    {
        return _guildWarModeType;
    }
    
    public static void SetSeason(int _season)
    {
        _guildWarSeason = _season;
    }

    public static int GetSeason()
    {
        return _guildWarSeason;
    }
    
    /// <summary>
    /// Season seconds left are the server value minus time since it was set, clamped; 3600 set 100
    /// seconds ago gives 3500.
    /// </summary>
    public static int GetSeasonRemainSec()
    {
        // 서버와 싱크가 맞지 않안 경우 
        if(_guildWarSettingTicks == 0)
        {
            return 0;
        }

        return Mathf.Max(0, _remainSec - (int)((System.DateTime.Now.Ticks - _guildWarSettingTicks) / SystemDefine.SecondTicks));
    }

    /// <summary>
    /// Works like GetSeasonRemainSec, but on the global-state value that was stored in the same
    /// call.
    /// </summary>
    public static int GetGlobalTypeRemainSec()
    {
        // 서버와 싱크가 맞지 않안 경우 
        if (_guildWarSettingTicks == 0)
        {
            return 0;
        }

        return Mathf.Max(0, _guildWarGlobalTypeRemainSec - (int)((System.DateTime.Now.Ticks - _guildWarSettingTicks) / SystemDefine.SecondTicks));
    }

    public static int GetSeasonDay()
    {
        return _seasonDay;
    }

    public static void InitSelectBattleMemeberList()
    {
        _selectBattleMemberList.Clear();
    }

    /// <summary>
    /// Stores the caller's list reference, so later edits by the caller show here and
    /// InitSelectBattleMemeberList empties the caller's list as well.
    /// </summary>
    public static void SetSelectBattleMemberList(List<uint> _indexList)
    {
        _selectBattleMemberList = _indexList;
    }

    public static List<uint> GetSelectBattleMemberList()
    {
        return _selectBattleMemberList;
    }

    public static void SetEnemyGuildInfo(uint _index)
    {
        _enemyGuildIndex = _index;
    }

    public static uint GetEnemyGuildIndex()
    {
        return _enemyGuildIndex;
    }

    /// <summary>
    /// Does nothing until my guild's ranking entry has arrived; otherwise it looks up the reward
    /// tier for my current rank.
    /// </summary>
    public static void CreateCurrentGuildBattleRankIndex()
    {
        if (_ownerGuildwarRankingBasic == null)
            return;

        _currentRankingRewardBasic = GuildInfoData.GetGuildBattleRwardBasicByRank(_ownerGuildwarRankingBasic._guildRank);
    }

    public static void SetMaxBattleJoinGuildCount(int _max)
    {
        _maxGuildCount = _max;
    }

    public static int GetMaxBattleJoinGuildCount()
    {
        return _maxGuildCount;
    }

    // 길드전 Top 랭킹 리스트 
    public static void ClearGuildBattleTopRankingList()
    {
        _guildwarTopRankingList.Clear();
    }

    // 길드전 랭킹 리스트 추가
    public static void AddGuildBattleTopRanking(GuildwarRankingBasic _basic)
    {
        // My guild's entry is kept apart from the top list, and a later entry for it replaces the
        // earlier one.
        if(_basic._guildIndex == GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
        {
            _ownerGuildwarRankingBasic = _basic;
        }
        else
        {
            // Other guilds are appended with no duplicate check; ClearGuildBattleTopRankingList is
            // what empties the list.
            _guildwarTopRankingList.Add(_basic);
        }
    } 

    // 길드전 큐어런트 보상 정보
    public static GuildBattleRewardBasic GetCurrentRankRewardBasic()
    {
        return _currentRankingRewardBasic;
    }

    // 내 길드전 랭킹 
    public static GuildwarRankingBasic GetOwnerGuildRankingBasic()
    {
        return _ownerGuildwarRankingBasic;
    }

    // 길드전 길드 리스트 
    public static List<GuildwarRankingBasic> GetGuildwarTopRankingList()
    {
        return _guildwarTopRankingList;
    }

    // 해당 인덱스가 가지는 길드 정보
    public static GuildwarRankingBasic GetGuildwarRankingBasicByIndex(uint _guildIndex)
    {
        // Linear search over the top list only, which holds no entry that was my guild's at the
        // time it was added, so such an index finds nothing here.
        for(int i = 0; i < _guildwarTopRankingList.Count; i++)
        {
            if (_guildwarTopRankingList[i]._guildIndex == _guildIndex)
                return _guildwarTopRankingList[i];
        }
        return null;
    }

    //! 상대 큐어런트 덱 정보
    public static void SetMatchEnemyDeck(string _deck)
    {
        // Entries are separated by '*', and the parsed result starting at index 0 replaces the
        // previous enemy deck list entirely.
        string[] _decks = _deck.Split('*');
        if (_decks.Length == 0)
            return;

        _enemySimpleBattleDataList = null;
        _enemySimpleBattleDataList = GameUtil.ConvertSimpleListByString(_decks, 0);
    }

    public static List<SimpleBattleData> GetEnemySimpleBattleData()
    {
        return _enemySimpleBattleDataList;
    }

    public static void SetPrevResultData(GuildwarPrevResultData _data)
    {
        _resultData = _data;
    }

    public static GuildwarPrevResultData GetPrevResultData()
    {
        return _resultData;
    }

    //_daily 0 이면 활성화 아니면 비활성화
    public static void SetGuildwarRewardState(int _daily)
    {
        _guildwarReward = _daily;
    }

    //_season 0 이면 활성화 아니면 비활성화
    public static void SetGuildwarSeasonRewardState(int _season)
    {
        _guildwarSeasonReward = _season;
    }

    public static int GetGuildwarRewardState()
    {
        return _guildwarReward;
    }

    public static int GetGuildwarSeasonRewardState()
    {
        return _guildwarSeasonReward;
    }

    /// <summary>
    /// Total attacks equal the member cap for the current mode times the attacks allowed per
    /// member; for example, 10 members times 3 gives 30.
    /// </summary>
    public static int GetGuildwarMaxAttackCount()
    {
        return GuildInfoData.GetMaxGuildBattleMemberCountByMode(GetGuildWarModeType()) * GuildInfoData.GetGuildBattleModeData()._guildBattleMembersAttackCount;
    }

    //길드전 남은 공격 개수
    public static int GetGuildwarRemainTotalAttackCount()
    {
        // Each history entry on my guild's objects uses one attack; with a maximum of 30 and
        // histories holding 2 and 3 entries, 25 remain. The result is not clamped at zero.
        List<GuildwarBattleHistoryBasic> _attackList = GuildwarMapManager.GetGuildwarBattleHistoryBasicListByGuildIndex(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex());
        int _maxAttackCount = GetGuildwarMaxAttackCount();
        int _currentAttackCount = _maxAttackCount;
        for (int i = 0; i < _attackList.Count; i++)
            _currentAttackCount -= _attackList[i].GetHistory().Count;
        return _currentAttackCount;
    }
}


/// <summary>
/// One attack record; GuildwarBattleHistoryBasic.AddHistoryBasic keys these by _battleIndex.
/// </summary>
public class GuildwarBattleHistory
{
    public uint         _battleIndex;       // 해당 역사의 아이텍스(1.. 2.... 3)
    public int          _winTeam;           // 이긴 팀(1이면 승리, 2면 소유중이 아니라면 패배 )
    public uint         _enemyObjectIndex;  // 상대 오브젝트 인덱스(자신을 제외한 상대 오브젝트 인덱스)
    public uint         _enemyIndex;        // 상대 매칭된 오브젝트 안에 해당 유저 인덱스
    public string       _enemyId;           // 상대 아이디
    public int          _point;             // 공격시 승리해서 획득한 포인트(만약 패배했다면 0)
    public int          _count;             // 공격 몇번 했나 기록 (일정 시간이 지나면 지워지기 때문에 최대 3번만 기록)

    public GuildwarBattleHistory(uint _battleIndex, int _winTeam, uint _enemyObjectIndex, uint _enemyIndex, string _enemyId, int _point, int _count = 0)
    {
        this._battleIndex        = _battleIndex;
        this._winTeam            = _winTeam;
        this._enemyObjectIndex   = _enemyObjectIndex;
        this._enemyIndex         = _enemyIndex;
        this._enemyId            = _enemyId;
        this._point              = _point;
        this._count              = _count;
    } 
}


/// <summary>
/// Groups the attack records for one guild map object and resolves the guild member occupying it.
/// </summary>
public class GuildwarBattleHistoryBasic
{
    public uint     _guildIndex;    //해당 길드 인덱스 
    public uint     _objectIndex;   //해당 오브젝트 인덱스
    public uint     _ownerIndex;    //해당 오브젝트에 들어갔을 경우 유저 인덱스
    public string   _ownerId;       //상대 아이디

    GuildMemberBasic        _memberBasic;
    GuildMemberPosition     _memberPosition = GuildMemberPosition.GMP_WAITING;

    /// <summary>
    /// Unique per battle index through AddHistoryBasic, so its Count is the number of distinct
    /// attacks that GetGuildwarRemainTotalAttackCount subtracts.
    /// </summary>
    List<GuildwarBattleHistory> _historyList = new List<GuildwarBattleHistory>();

    public GuildwarBattleHistoryBasic(uint _guildIndex, uint _objectIndex, uint _ownerIndex, string _ownerId)
    {
        this._guildIndex    = _guildIndex;
        this._objectIndex   = _objectIndex;
        this._ownerIndex    = _ownerIndex;
        this._ownerId       = _ownerId;

        // The member is resolved once, at construction, from GuildManager's cached guild home; if
        // the home or member is missing then, _memberBasic stays null.
        GetMemberBasic();
    }

    // 해당 오브젝트 히스토리 삽입
    public void AddHistoryBasic(GuildwarBattleHistory _basic)
    {
        // A record with the same battle index is replaced in place, so a repeated result neither
        // duplicates the entry nor changes the list order.
        for(int i = 0; i < _historyList.Count; i++)
        {
            if(_historyList[i]._battleIndex == _basic._battleIndex)
            {   //이미 해당 인덱스가 들어있다면 갱신 시켜줘야한다 (배틀 결과의 문제일 수도 있다)
                _historyList[i] = _basic;
                return;
            }
        }
        _historyList.Add(_basic);
    }

    void GetMemberBasic()
    {
        // A lookup happens only when no member is cached or the cached member's index no longer
        // matches _ownerIndex.
        if(_memberBasic == null || _memberBasic.GetIndex() != _ownerIndex)
        {
            GuildHomeBasic _homeBasic = GuildManager.GetGuildHomeByIndex(_guildIndex);

            if(_homeBasic != null)
            {
                _memberBasic = _homeBasic.GetMemberByIndex(_ownerIndex);

                if (_memberBasic != null)   _memberPosition = _memberBasic.GetMemberType();
                else                        GameUtil.Log("GuildMemberBasic not Found");
            }
            else
                GameUtil.Log("GuildHomeBasic not Found");
        }
    }

    public GuildMemberPosition GetMemberPosition()
    {
        // Recomputed on every call, so it falls back to GMP_WAITING whenever no member was
        // resolved.
        _memberPosition = GuildMemberPosition.GMP_WAITING;
        if(_memberBasic != null)
            _memberPosition = _memberBasic.GetMemberType();
        return _memberPosition;
    }

    public GuildMemberBasic GetHistoryGuildMemberBasic()
    {
        return _memberBasic;
    }

    public List<GuildwarBattleHistory> GetHistory()
    {
        return _historyList;
    }
}


/// <summary>
/// One defense record against a castle, keyed by _battleIndex in
/// GuildWarCastleBasic._defHistoryList.
/// </summary>
public class SimpleGuildwarCastleHistory
{
    public uint         _battleIndex;
    public uint         _guildIndex;
    public uint         _objectIndex;
    public uint         _ownerIndex;
    public int          _winTeam;
    public string       _userId;
    public int          _point;

    public SimpleGuildwarCastleHistory(uint _battleIndex, uint _guildIndex,  uint _ownerIndex, int _winTeam, string _userId, int _point)
    {
        this._battleIndex = _battleIndex;
        this._guildIndex = _guildIndex;
        this._winTeam       = _winTeam;
        this._ownerIndex = _ownerIndex;
        this._userId = _userId;
        this._point = _point;

        // The object index is not passed in; it is looked up from the map data using the guild and
        // owner at construction time.
        this._objectIndex = GuildwarMapManager.GetUserObjectIndex(this._guildIndex, this._ownerIndex);
    }

    /// <summary>
    /// Side is decided only by the stored enemy guild index; while that is still the default 0, any
    /// nonzero guild counts as my team.
    /// </summary>
    public bool IsOwnerTeam()
    {
        if (_guildIndex == GuildWarManager.GetEnemyGuildIndex())
            return false;
        return true;
    }
}


/// <summary>
/// State of one castle object on the war map; its defense history determines the remaining points
/// and whether a user has already won here.
/// </summary>
public class GuildWarCastleBasic
{
    public int          _castleType;
    public uint         _guildIndex;    // 해당 길드 인덱스
    public uint         _objectIndex;   // 오브젝트 인덱스
    public uint         _ownerIndex;    // 소유중인 유저 인덱스
    public string       _userId;        // 성을 소유하고 있는 유저 ID
    public int          _attackCount;   // 하루 공격 횟수
    public int          _point;         // 성의 현재 점수 
    public int          _maxPoint;      // 성의 최대 점수 (100퍼센트)
    
    /// <summary>
    /// Defense records keyed by battle index; their summed points drive UpdateCastleBasic.
    /// </summary>
    public List<SimpleGuildwarCastleHistory> _defHistoryList = new List<SimpleGuildwarCastleHistory>();
    public GuildBattleObjectBasic _objectBasic = null;

    /// <summary>
    /// A value of 0 means no sync yet, so the first IsSync call returns true.
    /// </summary>
    long _syncTicks = 0;

    public GuildWarCastleBasic(int _modeType, uint _guildIndex, uint _objectIndex, uint _ownerIndex, string _userId, int _attackCount, int _point, int _maxPoint, int _castleType)
    {
        this._guildIndex        = _guildIndex;
        this._objectIndex       = _objectIndex;
        this._ownerIndex        = _ownerIndex;
        this._userId            = _userId;
        this._attackCount       = _attackCount;
        this._point             = _point;
        this._maxPoint          = _maxPoint;
        this._castleType        = _castleType;

        // Object indexes are treated as 1-based here, so index 1 looks up entry 0 for the mode.
        _objectBasic = GuildInfoData.GetObjectBasic(_modeType, (int)this._objectIndex - 1 );
    }

    // 점수 퍼센트 얻기
    public float GetPointValue()
    {
        // Returns 0 for zero points and also guards against dividing by a zero maximum.
        if (_point == 0 || _maxPoint == 0)
            return 0.0f;

        // For example, 30 points out of a maximum of 120 gives 0.25.
        return (float)_point / (float)_maxPoint;
    }

    public GuildwarsCastleType GetGuildwarsCastleType()
    {
        if (_guildIndex == GuildWarManager.GetEnemyGuildIndex())
            return GuildwarsCastleType.GCT_ENEMY;
        else
            return GuildwarsCastleType.GCT_OWNER;
    }

    // 동기화 체크
    public bool IsSync()
    {
        if (_syncTicks == 0)
        {
            _syncTicks = System.DateTime.Now.Ticks;
            return true;
        }

        long _remainTicks = (System.DateTime.Now.Ticks - _syncTicks);
        // 10,000,000 ticks make one second; with a 60-second refresh and 45 seconds elapsed this
        // returns false, and the timer restarts only when it returns true.
        long _remainTimeSec = System.Math.Max(0, _remainTicks / 10000000);
        if (_remainTimeSec < GuildInfoData.GetGuildBattleModeData()._guildBattleLogRefreshSec)
        {
            return false;
        }
        _syncTicks = System.DateTime.Now.Ticks;
        return true;
    }

    /// <summary>
    /// Re-reported battles replace their earlier record, so UpdateCastleBasic never counts one
    /// battle twice.
    /// </summary>
    public void InsertHistory(SimpleGuildwarCastleHistory _historyBasic)
    {
        for(int i = 0; i < _defHistoryList.Count; i++)
        {
            if(_defHistoryList[i]._battleIndex == _historyBasic._battleIndex)
            {
                _defHistoryList[i] = _historyBasic;
                return;
            }
        }
        _defHistoryList.Add(_historyBasic);
    }

    /// <summary>
    /// Remaining points are the maximum minus the sum of history points, clamped at 0; with a
    /// maximum of 100, histories of 30 and 50 leave 20, and 130 leaves 0.
    /// </summary>
    public void UpdateCastleBasic()
    {
        int _returnValue = 0;
        for(int i = 0; i < _defHistoryList.Count; i++)
        {
            _returnValue += _defHistoryList[i]._point;
        }

        _point = System.Math.Max(0, _maxPoint - _returnValue);
    }

    /// <summary>
    /// True only if this user has a record here with _winTeam 1; records with other results do not
    /// count.
    /// </summary>
    public bool IsAlreadyAttackObject(uint _userIndex)
    {
        for (int i = 0; i < _defHistoryList.Count; i++)
        {
            if (_defHistoryList[i]._ownerIndex == _userIndex)
            {
                if (_defHistoryList[i]._winTeam == 1) // 공격 승리를 했었다면 true
                    return true;
            }
        }
        return false;
    }

    // 동부리더를 분류
    public SimpleBattleData GetLeaderCharData()
    {
        // The owner is looked up in the enemy guild's home whatever this castle's side; if the
        // home, member or player info is missing, empty character data is returned.
        GuildHomeBasic _basic = GuildManager.GetGuildHomeByIndex(GuildWarManager.GetEnemyGuildIndex());

        if(_basic != null)
        {
            GuildMemberBasic _member = _basic.GetMemberByIndex(_ownerIndex);
            if(_member != null)
            {
                GamePlayerInfoCardBasic _playerInfo = _member.GetPlayerInfoData();
                if(_playerInfo != null)
                {
                    return _playerInfo.GetLeaderCharData();
                }
            }
        }
        return GameUtil.EmptySimpeCharData();
    }
}
