/*
 * Holds the player's duel-mode state in static fields: current, weekly and season-end rating and
 * rank; attack and defence win/loss counts; the current match opponent; restart and sync timers;
 * the season; and a cached tier. Values come in through setters, and ReGameInit resets most fields
 * to their defaults. Tier tracking runs in this order: CreateCurrentDuelTierIndex finds the tier
 * for the current rank and rating and records the first one found as the previous tier.
 * IsDuelTierChange compares the two, and CommitTierIndex accepts the new tier. Season changes
 * clear duel data held in other managers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DuelModeManager
{
    private static int _duelRating = 0; //듀얼 나의 레이팅
    private static int _duelRank = 0;  //듀얼 나의 랭킹
    private static int _weekRating = 0; //주간 종료 듀얼 나의 레이팅
    private static int _weekRank = 0; //주간 종료 듀얼 나의 랭킹
    private static int _endTopRating = 0; //시즌 종료 최대 레이팅
    private static int _endTopRank = 0; //시즌 종료 최대 레이팅 순위
    private static int _weekRewardAcquire = 0; //주간 종료 보상 획득 여부
    private static int _topDuelRating = 0; //내 최대 레이팅
    private static int _duelTotalAttackWinCount = 0; // duel total attack win
    private static int _duelTotalAttackLoseCount = 0; // duel total attack lose
    private static int _duelTotalDefenceWinCount = 0; // duel total defence win
    private static int _duelTotalDefenceLoseCount = 0; // duel total defence lose

    private static int _duelWeekAttackWinCount = 0; // duel week attack win
    private static int _duelWeekAttackLoseCount = 0; // duel week attack lose
    private static int _duelWeekDefenceWinCount = 0; // duel week defence win
    private static int _duelWeekDefenceLoseCount = 0; // duel week defence lose
    private static int _battleStartTierIndex = 0;
    private static int _prevTierIndex = 0;
    /// <summary>
    /// _duelRestartableSec is the cooldown length passed to SetRestartableSec, and
    /// _duelRestartableTick is the local time it was set. GetRestartableSec works out the remaining
    /// time from both.
    /// </summary>
    private static float _duelRestartableSec = 0;
    private static long _duelRestartableTick = 0;

    private static TeamType _matchOwnerTeam = TeamType.TEAM_NONE;
    private static uint _matchEnemyIndex = 0;
    private static string _matchEnemyId = string.Empty;
    private static int _matchEnemyRating = 0;
    private static int _matchEnemyRank = 0;
    private static string _matchEnemyDeck = string.Empty;
    private static DuelReulstState _battleResult = DuelReulstState.NONE;
    private static int _increaseRating = 0;
    /// <summary>
    /// -1 means no season is known yet, so the first SetSeason call with any real season counts as
    /// a change.
    /// </summary>
    private static int _duelSeason = -1;
    /// <summary>
    /// Built by CreateCurrentDuelTierIndex; null until then and again after ReGameInit.
    /// </summary>
    private static DuelBattleTierBasic _currentTierBasic=null;
    private static List<SimpleBattleData> _enemySimpleBattleDataList = new List<SimpleBattleData>();
    private static bool _matchSyncDelay = false;
    /// <summary>
    /// 0 means never synced; IsOwnerBattleCountSync uses this as its throttle timestamp.
    /// </summary>
    private static long _battleCountSyncTick = 0;

    public static void ReGameInit()
    {
      _matchSyncDelay = false;
      _currentTierBasic = null;
      _battleStartTierIndex = 0;
      _prevTierIndex = 0;

      _duelRating = 0;
      _duelRank = 0;
      _weekRating = 0;
      _weekRank = 0;
      _endTopRating = 0;
      _endTopRank = 0;
      // The reset treats the week reward as already acquired (1), the same value
      // SetWeekRewardAcquireComplete writes.
      _weekRewardAcquire = 1;
      _topDuelRating = 0;

      _duelTotalAttackWinCount = 0;
      _duelTotalAttackLoseCount = 0;
      _duelTotalDefenceWinCount = 0;
      _duelTotalDefenceLoseCount = 0;
      _duelWeekAttackWinCount = 0;
      _duelWeekAttackLoseCount = 0;
      _duelWeekDefenceWinCount = 0;
      _duelWeekDefenceLoseCount = 0;
      _battleCountSyncTick = 0;
      _battleResult = DuelReulstState.NONE;
      _increaseRating = 0;
      _matchOwnerTeam = TeamType.TEAM_NONE;
      _matchEnemyIndex = 0;
      _matchEnemyId = string.Empty;
      _matchEnemyRating = 0;
      _matchEnemyRank = 0;
      _matchEnemyDeck = string.Empty;
      _duelSeason = -1;
      _enemySimpleBattleDataList.Clear();
    }

    public static bool IsDuelTierChange()
    {
      // Builds the tier on demand and returns false when no tier matches. On the first build the
      // previous index is set equal to the new one, so the result stays false until a later
      // CreateCurrentDuelTierIndex finds a different tier.
      DuelBattleTierBasic _basic = GetCurrentDuelTierBasic();
      if(_basic == null){
        return false;
      }
      if(GetPrevDuelTierIndex() == _basic._index){
        return false;
      }
      return true;
    }

  public static bool IsMatchSyncDelay()
  {
    return _matchSyncDelay;
  }

  public static void SetMatchSyncDelay(bool _complete)
  {
    _matchSyncDelay = _complete;
  }

  public static DuelBattleTierBasic GetCurrentDuelTierBasic()
  {
    // The tier is cached, so later rating or rank setters do not rebuild it.
    // CreateCurrentDuelTierIndex must run again to refresh it.
    if(_currentTierBasic == null){
      CreateCurrentDuelTierIndex();
    }
    return _currentTierBasic;
  }

  public static void SetDuelRating(int _rating)
  {
    _duelRating = _rating;
  }

  public static void SetWeekRating(int _rating)
  {
    _weekRating = _rating;
  }

  public static void SetEndTopRating(int _rating)
  {
    _endTopRating = _rating;
  }

  public static void SetDuelRank(int _rank)
  {
    _duelRank = _rank;
  }

  public static void SetWeekRank(int _rank)
  {
    _weekRank = _rank;
  }

  public static void SetEndTopRank(int _rank)
  {
    _endTopRank = _rank;
  }

  public static void SetWeekRewardAcquire(int _value)
  {
    _weekRewardAcquire = _value;
  }

  public static void SetTopDuelRating(int _rating)
  {
    _topDuelRating = _rating;

    // The rating is reported to MissionManager on every call, even when it has not changed.
    MissionManager.CompleteMission(56, 0, _topDuelRating);
  }

  public static int GetDuelRating()
  {
    return _duelRating;
  }

  public static int GetWeekRating()
  {
    return _weekRating;
  }

  public static int GetEndTopRating()
  {
    return _endTopRating;
  }

  public static int GetDuelRank()
  {
    return _duelRank;
  }

  public static int GetWeekRank()
  {
    return _weekRank;
  }

  public static int GetEndTopRank()
  {
    return _endTopRank;
  }

  public static int GetWeekRewardAcquire()
  {
    return _weekRewardAcquire;
  }

  public static int GetTopDuelRating()
  {
    return _topDuelRating;
  }

  public static void SetDuelTotalAttackWinCount(int _count)
  {
    _duelTotalAttackWinCount = _count;
  }

  public static void SetDuelTotalAttackLoseCount(int _count)
  {
    _duelTotalAttackLoseCount = _count;
  }

  public static void SetDuelTotalDefenceWinCount(int _count)
  {
    _duelTotalDefenceWinCount = _count;
  }

  public static void SetDuelTotalDefenceLoseCount(int _count)
  {
    _duelTotalDefenceLoseCount = _count;
  }

  public static int GetDuelTotalAttackWinCount()
  {
    return _duelTotalAttackWinCount;
  }

  public static int GetDuelTotalAttackLoseCount()
  {
    return _duelTotalAttackLoseCount;
  }

  public static int GetDuelTotalDefenceWinCount()
  {
    return _duelTotalDefenceWinCount;
  }

  public static int GetDuelTotalDefenceLoseCount()
  {
    return _duelTotalDefenceLoseCount;
  }

  public static void SetDuelWeekAttackWinCount(int _count)
  {
    _duelWeekAttackWinCount = _count;
  }

  public static void SetDuelWeekAttackLoseCount(int _count)
  {
    _duelWeekAttackLoseCount = _count;
  }

  public static void SetDuelWeekDefenceWinCount(int _count)
  {
    _duelWeekDefenceWinCount = _count;
  }

  public static void SetDuelWeekDefenceLoseCount(int _count)
  {
    _duelWeekDefenceLoseCount = _count;
  }

  public static int GetDuelWeekAttackWinCount()
  {
    return _duelWeekAttackWinCount;
  }

  public static int GetDuelWeekAttackLoseCount()
  {
    return _duelWeekAttackLoseCount;
  }

  public static int GetDuelWeekDefenceWinCount()
  {
    return _duelWeekDefenceWinCount;
  }

  public static int GetDuelWeekDefenceLoseCount()
  {
    return _duelWeekDefenceLoseCount;
  }

  public static void SetMatchOwnerTeam(TeamType _type)
  {
    _matchOwnerTeam = _type;
  }

  public static TeamType GetMatchOwnerTeam()
  {
    return _matchOwnerTeam;
  }

  public static void SetMatchEnemyIndex(uint _index)
  {
    _matchEnemyIndex = _index;
  }

  public static void SetMatchEnemyId(string _id)
  {
    _matchEnemyId = _id;
  }

  public static void SetMatchEnemyRating(int _rating)
  {
    _matchEnemyRating = _rating;
  }

  public static void SetMatchEnemyRank(int _rank)
  {
    _matchEnemyRank = _rank;
  }

  public static uint GetMatchEnemyIndex()
  {
    return _matchEnemyIndex;
  }

  public static string GetMatchEnemyId()
  {
    return _matchEnemyId;
  }

  public static int GetMatchEnemyRating()
  {
    return _matchEnemyRating;
  }

  public static int GetMatchEnemyRank()
  {
    return _matchEnemyRank;
  }

  public static string GetMatchEnemyDeck()
  {
    return _matchEnemyDeck;
  }

  public static DuelReulstState GetBattleResult()
  {
    return _battleResult;
  }

  public static void SetIncreaseRating(int _rating)
  {
    _increaseRating = _rating;
  }

  public static int GetIncreaseRating()
  {
    return _increaseRating;
  }

  public static float GetRestartableSec()
  {
    // Only whole seconds count. Example: 30 s set, read 12.7 s later, gives 18. The result is
    // clamped at 0 once the cooldown has passed.
    long _rSec = (System.DateTime.Now.Ticks - _duelRestartableTick) / System.TimeSpan.TicksPerSecond;
    return Mathf.Max(0, _duelRestartableSec - _rSec);
  }
  public static void SetRestartableSec(float _sec)
  {
    _duelRestartableSec = _sec;

    _duelRestartableTick = System.DateTime.Now.Ticks;
  }

  public static bool IsOwnerBattleCountSync()
  {
    // The first call after a reset always allows a sync and starts the timer.
    if(_battleCountSyncTick==0){
      _battleCountSyncTick = System.DateTime.Now.Ticks;
      return true;
    }

    // Example: with _duelInfoRequestSec at 60, calls at 0 s, 30 s and 61 s return true, false and
    // true, and each true result restarts the timer.
    int _tSec = Mathf.Max(0, (int)((System.DateTime.Now.Ticks - _battleCountSyncTick) / System.TimeSpan.TicksPerSecond));
    if(_tSec >= GameDefaultData._duelInfoRequestSec){
      _battleCountSyncTick = System.DateTime.Now.Ticks;
      return true;
    }

    return false;
  }

  public static void SetWeekRewardAcquireComplete()
  {
    _weekRewardAcquire = 1;
  }

  public static void SetSeason(int _season)
  {
    // Any change, including the first one away from -1, clears the duel popular-character tab and
    // flags a new duel season for TerritorialManager.
    if(_duelSeason != _season)
    {
      PopularCharManager.Clear(PopularCharTabType.PCTT_DUEL);
    	TerritorialManager.NewDuelSeason = true;
      // _duelSeason still holds the old season at this point, so the ranking info cleared is the
      // old season's.
      ModeTopRankingManager.ClearTargetSeasonInfo(0, _duelSeason);
    }
    _duelSeason = _season;
  }
  public static int GetSeason()
  {
    return _duelSeason;
  }
  /// <summary>
  /// The current season's top ranking, filed by the ranking list request, as rows for the ranking
  /// grid; empty while none is loaded.
  /// </summary>
  public static List<DuelRankingDataBasic> GetDuelTopRankingList()
  {
    List<DuelRankingDataBasic> list = new List<DuelRankingDataBasic>();
    // A new list is built on each call from the duel-mode ranking stored for the current season.
    List<ModeTopRankingBasic> rankingList = ModeTopRankingManager.GetModeTopRankingDictionary((int)TopRankingModeType.TRMT_RANK_DUEL, _duelSeason);
    if (rankingList == null)
      return list;
    foreach (ModeTopRankingBasic basic in rankingList)
      list.Add(new DuelRankingDataBasic(basic._index, basic._rank, basic._name, (short)basic._level, basic._code, basic._costumeCode, basic._lineCode, basic._recordScore));
    return list;
  }
  public static void SetBattleStartTierIndex(int _index)
  {
    _battleStartTierIndex = _index;
  }

  public static int GetBattleStartTierIndex()
  {
    return _battleStartTierIndex;
  }

  public static int GetPrevDuelTierIndex()
  {
    // Stays 0 until a tier has been built, even if _prevTierIndex holds a value.
    if(_currentTierBasic == null){
      return 0;
    }
    return _prevTierIndex;
  }

  public static void CreateCurrentDuelTierIndex()
  {
    _currentTierBasic = DuelModeData.GetTierBasic(GetDuelRank(), GetDuelRating());
    if(_currentTierBasic == null){
      return;
    }
    // Only the first tier built becomes the baseline; later rebuilds keep the old previous index
    // so that a change can be detected.
    if(_prevTierIndex == 0){
        _prevTierIndex = _currentTierBasic._index;
    }
  }

  public static void CommitTierIndex()
  {
    // Reads _currentTierBasic directly, so a tier must already have been built.
    _prevTierIndex = _currentTierBasic._index;
  }

  public static void SetMatchEnemyDeck(string _deck)
  {
    _matchEnemyDeck = _deck;
    // The enemy deck uses the same '*'-separated format as history decks, and the raw string is
    // kept in _matchEnemyDeck.
    string[] _splitString = _deck.Split('*');
    if(_splitString.Length==0){
      return;
    }
    // The field is replaced by the converted list rather than cleared.
    _enemySimpleBattleDataList=null;
    _enemySimpleBattleDataList = GameUtil.ConvertSimpleListByString(_splitString, 0);
  }

  public static List<SimpleBattleData> GetEnemySimpleBattleData()
  {
    return _enemySimpleBattleDataList;
  }

  public static bool IsNewSeason()
  {
      bool bRst = true;

      int _i = -1;
      string _duelSeasonData = UnityEngine.PlayerPrefs.GetString("_duelSeasonData"+UserDataManager.UserData.GetUserIndex());
      // Nothing stored counts as not new. A stored value different from the current season counts
      // as new. Example: stored "3" and season 4 returns true and saves "4", so the next call
      // returns false.
      if (_duelSeasonData == null || _duelSeasonData == string.Empty)
      {
          bRst = false;
      }
      else 
      {
          _i = Convert.ToInt32(_duelSeasonData);
          if (_i == _duelSeason) 
          {
              bRst = false;
          }
      }

      // This runs whenever the stored season differs, including when nothing was stored and a real
      // season is known, so the first run records the season without reporting it as new.
      if(_i != _duelSeason)
      {
          PopularCharManager.Clear(PopularCharTabType.PCTT_DUEL);
          UnityEngine.PlayerPrefs.SetString("_duelSeasonData" + UserDataManager.UserData.GetUserIndex(), _duelSeason.ToString() );
          UnityEngine.PlayerPrefs.Save();

          GameUtil.Log("IsNewSeason::SaveData :" + _duelSeason.ToString());
      }

    return bRst;
  }
}
