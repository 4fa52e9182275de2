/*
 * Caches top-ranking data for four ranking modes: per-season ranker lists, a first-place list per
 * mode, each mode's season numbers, and the previous season's winners, all in static collections
 * shared by every caller. Rankers arrive through InsertModeTopRankingBeforInfo or
 * AddModeTopRanking, are ordered by SortRankingList, and are read back as the stored lists
 * themselves. Two int arrays record, per mode, the season at which data was last stored. The
 * Is...Sync checks compare those arrays with GetCurrentSeason, so a season change makes cached
 * data count as stale. Localized labels are fetched once and cached, and ReGameInit resets all of
 * this state.
 */
using System.Collections.Generic;
using System;

public static class ModeTopRankingManager
{
    /// <summary>
    /// Mode key to season key to that season's ranker list; the inner dictionary and list are
    /// created on the first insert for a key.
    /// </summary>
    private static Dictionary<int, Dictionary<int, List<ModeTopRankingBasic>>> _modeSeasonTopRankingDic = 
        new Dictionary<int, Dictionary<int, List<ModeTopRankingBasic>>>();

    /// <summary>
    /// Mode key to the first-place list, kept as the same list object handed to
    /// AddModeTop1stRanking.
    /// </summary>
    private static Dictionary<int, List<ModeTopRankingBasic>> _modeTop1stRankingDic = 
        new Dictionary<int, List<ModeTopRankingBasic>>(){};

    /// <summary>
    /// Mode key to that mode's season numbers, kept in descending order so index 0 is the newest
    /// season.
    /// </summary>
    private static Dictionary<int, List<int>> _modeSeasonInfoDic =
        new Dictionary<int, List<int>>();

    /// <summary>
    /// Previous-season winners of every mode in one flat list; lookups return the first entry whose
    /// mode matches.
    /// </summary>
    private static List<ModeBeforeSeasonTopBasic> _modeBeforeSeasonTopBasicList = 
        new List<ModeBeforeSeasonTopBasic>(){};

    // 시즌 정보, 1클 정보, 고정 시즌 1등 정보 등의 주기 문제 컨트롤.
    private static int[] _seasonSync = new int[4]; // 모드별 현재 시즌 수신 안되는 현상 때문에 추가.
    /// <summary>
    /// Both arrays are indexed by mode key, so only keys 0 to 3 are valid, and every slot starts at
    /// zero.
    /// </summary>
    private static int[] _lobby1StSync = new int[4]; // 모드별 1클 정보 반영 안되는 현상

    /// <summary>
    /// Returns the manager to its startup state: zeroed sync slots, emptied label caches that the
    /// getters reload on next use, and cleared collections.
    /// </summary>
    public static void ReGameInit()
    {
        _seasonSync = new int[4];
        _lobby1StSync = new int[4];

        _localTextLevel = string.Empty;
        _localTextScore = string.Empty;
        _localTextCount = string.Empty;
        _localEmptyText = string.Empty;

        // Empty arrays rather than null, so GetSeasonGridText sees Length 0 and rebuilds them.
        _seasonGridText = new string[]{};
        _currentSeasonText = new string[]{};

        _modeSeasonTopRankingDic.Clear();
        _modeTop1stRankingDic.Clear();
        _modeSeasonInfoDic.Clear();
        _modeBeforeSeasonTopBasicList.Clear();
    }

    //------------------------------------------------------------------------------------

    // 모드별 랭커 리스트 //
    
    // 랭킹 정보 정렬에 사용//
    public static void InsertModeTopRankingBeforInfo(int _modeKey, int _seasonKey, ModeTopRankingBasic _basic)
    {
        // An entry with _index 0 counts as empty and is dropped with a log line.
        if(_basic._index == 0)
        {
            GameUtil.Log("Empty Data Mode = " + _modeKey + " Season = " + _seasonKey);
            return;
        }

        List<ModeTopRankingBasic> rankingList = null;
        if(_modeSeasonTopRankingDic.ContainsKey(_modeKey) == true)
        {  
            var seasonDic = _modeSeasonTopRankingDic[_modeKey];
            if(seasonDic.ContainsKey(_seasonKey) == true)
            {
                rankingList = seasonDic[_seasonKey];

                // For TRST_BEFORE entries, the first stored entry with the same _index is removed
                // before the new one goes to the front, so that ranker is listed once. Other
                // states go to the front without this check. Example: [A(5), B(7)] plus B'(7) as
                // TRST_BEFORE gives [B', A].
                if(_basic._stateType == TopRankingStateType.TRST_BEFORE)
                {
                    for(int i = 0; i < rankingList.Count; ++i)
                    {   
                        if(rankingList[i]._index != _basic._index)
                            continue;

                        // Removing inside the loop is sound here only because the break follows at
                        // once.
                        rankingList.Remove(rankingList[i]);
                        break;
                    }
                }

                // New entries always go to index 0, so the list is in reverse arrival order until
                // SortRankingList runs.
                rankingList.Insert(0, _basic);
            }
            else
            {
                rankingList = new List<ModeTopRankingBasic>();
                rankingList.Add(_basic);
                seasonDic.Add(_seasonKey, rankingList);
            }
        }
        else
        {
            // An unknown mode gets a fresh season dictionary holding a one-entry list.
            Dictionary<int, List<ModeTopRankingBasic>> newSeasonDic =new Dictionary<int, List<ModeTopRankingBasic>>();
            rankingList = new List<ModeTopRankingBasic>();
            rankingList.Add(_basic);
            newSeasonDic.Add(_seasonKey, rankingList);
            _modeSeasonTopRankingDic.Add(_modeKey, newSeasonDic);
        }
    }

    // 일반적 룰대로 데이터 추가 //
    public static void AddModeTopRanking(int _modeKey, int _seasonKey, ModeTopRankingBasic _basic)
    {
        // Appends at the end with no empty-index or duplicate check, unlike
        // InsertModeTopRankingBeforInfo.
        List<ModeTopRankingBasic> rankingList = null;
        if(_modeSeasonTopRankingDic.ContainsKey(_modeKey) == true)
        {  
            var seasonDic = _modeSeasonTopRankingDic[_modeKey];
            if(seasonDic.ContainsKey(_seasonKey) == true)
            {
                rankingList = seasonDic[_seasonKey];
                rankingList.Add(_basic);
            }
            else
            {
                rankingList = new List<ModeTopRankingBasic>();
                rankingList.Add(_basic);
                seasonDic.Add(_seasonKey, rankingList);
            }
        }
        else
        {
            Dictionary<int, List<ModeTopRankingBasic>> newSeasonDic =new Dictionary<int, List<ModeTopRankingBasic>>();
            rankingList = new List<ModeTopRankingBasic>();
            rankingList.Add(_basic);
            newSeasonDic.Add(_seasonKey, rankingList);
            _modeSeasonTopRankingDic.Add(_modeKey, newSeasonDic);
        }
    }

    public static void SortRankingList(int _modeKey, int _seasonKey)
    {
        List<ModeTopRankingBasic> rankingList = null;
        if(_modeSeasonTopRankingDic.ContainsKey(_modeKey) == true)
        {  
            var seasonDic = _modeSeasonTopRankingDic[_modeKey];
            if(seasonDic.ContainsKey(_seasonKey) == true)
            {
                rankingList = seasonDic[_seasonKey];
                // Ascending by _rank, so rank 1 comes first and the last element has the largest
                // rank number. List.Sort is unstable, so entries with equal _rank may change
                // places.
                rankingList.Sort((x, y) => x._rank.CompareTo(y._rank));
            }
        }
    }

    /// <summary>
    /// Drops one season's list; the mode's dictionary stays even when it becomes empty, and unknown
    /// keys are ignored.
    /// </summary>
    public static void ClearTargetSeasonInfo(int _modeKey, int _seasonKey)
    {
        if(_modeSeasonTopRankingDic.ContainsKey(_modeKey) == true)
        {  
            var seasonDic = _modeSeasonTopRankingDic[_modeKey];
            if(seasonDic.ContainsKey(_seasonKey) == true)
            {
                seasonDic.Remove(_seasonKey);
            }
        }
    }

    /// <summary>
    /// Returns the stored list itself, so a caller's changes show up in the cache. Returns null,
    /// with a log line, when the mode or season is missing.
    /// </summary>
    public static List<ModeTopRankingBasic> GetModeTopRankingDictionary(int _modeKey, int _seasonKey)
    {
        if(_modeSeasonTopRankingDic.ContainsKey(_modeKey) == true)
        {  
            var seasonDic = _modeSeasonTopRankingDic[_modeKey];
            if(seasonDic.ContainsKey(_seasonKey) == true)
            {
                return seasonDic[_seasonKey];
            }
        }

        GameUtil.Log("GetModeTopRankingDictionary null modeKey " + _modeKey + " _seasonKey " + _seasonKey);
        return null;
    }

    //------------------------------------------------------------------------------------

    // 모드별 1등 리스트 // 
    public static void AddModeTop1stRanking(int _modeKey, List<ModeTopRankingBasic> _list)
    {
        // Replaces any earlier list for the mode, then stamps the current season so
        // IsModeTop1stRankingDictionary treats the data as fresh.
        if(_modeTop1stRankingDic.ContainsKey(_modeKey) == true)
        {
            _modeTop1stRankingDic[_modeKey] = _list; 
        }
        else
        {
            _modeTop1stRankingDic.Add(_modeKey, _list);
        }

        ModeTop1stRankingDataSync(_modeKey);
    }

    public static void Clear1sdTargetModeInfo(int _modeKey)
    {
        if(_modeTop1stRankingDic.ContainsKey(_modeKey) == true)
        {
            _modeTop1stRankingDic.Remove(_modeKey);
        }
    }

    public static List<ModeTopRankingBasic> GetModeTop1stRankingDictionary(int _modeKey)
    {
        if(_modeTop1stRankingDic.ContainsKey(_modeKey) == true)
        {  
            return _modeTop1stRankingDic[_modeKey];
        }

        GameUtil.Log("GetModeTop1stRankingDictionary null modeKey" + _modeKey);
        return null;
    }

    /// <summary>
    /// True only when a non-null first-place list is held and it was stored in the current season.
    /// Example: stored in season 4 with the current season now 5 gives false, even though the old
    /// list is still held.
    /// </summary>
    public static bool IsModeTop1stRankingDictionary(int _modeKey)
    {
        if(_seasonSync[_modeKey] != GetCurrentSeason((TopRankingModeType)_modeKey))
        {
            return false;
        }

        if(_modeTop1stRankingDic.ContainsKey(_modeKey) == true && _modeTop1stRankingDic[_modeKey] != null)
        {  
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stamps the mode with the season GetCurrentSeason reports now.
    /// </summary>
    public static void ModeTop1stRankingDataSync(int _modeKey)
    {
        _seasonSync[_modeKey] = GetCurrentSeason((TopRankingModeType)_modeKey);
    }

    //------------------------------------------------------------------------------------

    // 모드별 시즌 리스트 //
    public static void AddModeSeasonList(int _modeKey, List<int> _list)
    {
        // Sorts the caller's list in place, newest first, and stores that same list object; for
        // example [3, 5, 4] becomes [5, 4, 3].
        _list.Sort((x, y) => y.CompareTo(x));

        if(_modeSeasonInfoDic.ContainsKey(_modeKey) == true)
        {
            _modeSeasonInfoDic[_modeKey] = _list;
        }
        else
        {
            _modeSeasonInfoDic.Add(_modeKey, _list);
        }
    }

    public static List<int> GetModeSeasonList(int _modeKey)
    {
        if(_modeSeasonInfoDic.ContainsKey(_modeKey) == true)
        {   
            return _modeSeasonInfoDic[_modeKey];
        }

        GameUtil.Log("GetModeSeasonList null");
        return null;
    }

    //------------------------------------------------------------------------------------

    // 모드별 시즌 우승자 리스트 //
    public static bool IsModeModeBeforeSeasonTopInfoSync()
    {
        // True only when all four slots match their mode's current season; slot indices 0 to 3 are
        // cast to the mode type.
        for(int i = 0; i < _lobby1StSync.Length; ++i)
        {
            if(_lobby1StSync[i] != GetCurrentSeason((TopRankingModeType)i))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Stamps all four modes at once, making the check above pass until some mode's season changes.
    /// </summary>
    public static void ModeModeBeforeSeasonTopInfoSync()
    {
        for(int i = 0; i < _lobby1StSync.Length; ++i)
        {
            _lobby1StSync[i] = GetCurrentSeason((TopRankingModeType)i);
        }
    }

    /// <summary>
    /// Appends without checking for an existing entry of the same mode. Clearing with
    /// ClearModeBeforeSeasonTopInfoList before a refill keeps the lookup below from finding an
    /// older entry first.
    /// </summary>
    public static void SetModeBeforeSeasonTopInfo(string _name, int _modeType, int _season)
    {
        _modeBeforeSeasonTopBasicList.Add(new ModeBeforeSeasonTopBasic(_modeType, _season, _name));
    }

    public static ModeBeforeSeasonTopBasic GetModeBeforeSeasonTopInfoByModeType(int _battleModeType)
    {
        // Linear scan in insertion order; null when no entry has that mode.
        for(int i = 0; i < _modeBeforeSeasonTopBasicList.Count; ++i)
        {
            if(_modeBeforeSeasonTopBasicList[i]._modeType == _battleModeType)
            {
                return _modeBeforeSeasonTopBasicList[i];
            }
        }

        return null;
    }

    public static void ClearModeBeforeSeasonTopInfoList()
    {
        _modeBeforeSeasonTopBasicList.Clear();
    }

    //------------------------------------------------------------------------------------

    // 주피터 시즌 정보 처리 //
    public static int SeasonListTopNumber(TopRankingModeType _type)
    {
        // AddModeSeasonList sorts descending, so index 0 is the largest season number; 0 when no
        // list or an empty list is stored.
        var seasonList = GetModeSeasonList((int)_type);
        if(seasonList != null && seasonList.Count != 0)
        {
            return seasonList[0];
        }

        return 0;
    }

    public static int GetCurrentSeason(TopRankingModeType _type)
    {
        // Each mode asks its own manager for its season; a type that no case matches yields 0.
        switch(_type)
        {  
            case TopRankingModeType.TRMT_RANK_DUEL:
            {
                return DuelModeManager.GetSeason();
            }

            case TopRankingModeType.TRMT_RANK_NEW_STAR_DUEL:
            {
                return NewStarDuelManager.GetSeason();
            }

            case TopRankingModeType.TRMT_RANK_GUILD_WAR:
            {
                return GuildWarManager.GetSeason();
            }

            case TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT:
            {
                return ArenaTournamentManager.ArenaTournamentInfo.SeasonIndex; 
            }
        }

        return 0;
    }

    //------------------------------------------------------------------------------------

    // 글짜들.
    public static string[] _seasonGridText = new string[]{};
    /// <summary>
    /// Filled on first use by GetSeasonGridText with one label per mode, indexed by the mode's int
    /// value.
    /// </summary>
    public static string[] _currentSeasonText = new string[]{};

    /// <summary>
    /// Each label is cached on first use; if the fetch gives an empty string, it is fetched again
    /// on the next call.
    /// </summary>
    private static string _localTextLevel = string.Empty;
    private static string _localTextScore = string.Empty;
    private static string _localTextCount = string.Empty;
    private static string _localEmptyText = string.Empty;

    // 발판 시즌 글자.
    public static string GetSeasonGridText(TopRankingModeType _modeType, int _season)
    {
        string retValue = string.Empty;

        // The newest season gets a fixed label and older seasons get a template. With no season
        // list stored, SeasonListTopNumber returns 0, so season 0 is then treated as the newest.
        if(_season == SeasonListTopNumber(_modeType))
        {
            if(_currentSeasonText == null || _currentSeasonText.Length == 0)
            {
                // Four slots, one per mode, so (int)_modeType must be 0 to 3.
                _currentSeasonText = new string[4];
                _currentSeasonText[0] = LocalTextData.GetLocalText(1965);
                _currentSeasonText[1] = LocalTextData.GetLocalText(1965);
                _currentSeasonText[2] = LocalTextData.GetLocalText(1965);
                _currentSeasonText[3] = LocalTextData.GetLocalText(1352);
            }

            retValue = _currentSeasonText[(int)_modeType];
        }
        else
        {
            if(_seasonGridText == null || _seasonGridText.Length == 0)
            {
                _seasonGridText = new string[4];
                _seasonGridText[0] = LocalTextData.GetLocalText(1966);
                _seasonGridText[1] = LocalTextData.GetLocalText(1966);
                _seasonGridText[2] = LocalTextData.GetLocalText(1966);
                _seasonGridText[3] = LocalTextData.GetLocalText(1977);
            }

            // Every "@" in the template becomes the season number, so for season 3 the placeholder
            // reads "3".
            retValue = _seasonGridText[(int)_modeType].Replace("@", _season.ToString());
        }

        return retValue;
    }

    public static string GetLevelText()
    {
        if(string.IsNullOrEmpty(_localTextLevel) == true)
        {
            _localTextLevel = LocalTextData.GetLocalText(1121);
        }

        return _localTextLevel;
    }

    public static string GetRankingGridScoreText(TopRankingModeType _modeType, int _score)
    {
        if(string.IsNullOrEmpty(_localTextScore) == true)
        {
            _localTextScore = LocalTextData.GetLocalText(1927);
        }

        // Every "@" becomes the score; for 1520 the placeholder reads "1520".
        return _localTextScore.Replace("@", _score.ToString());
    }

    public static string GetRankingGridCountText(TopRankingModeType _modeType, int _score)
    {
        if(string.IsNullOrEmpty(_localTextCount) == true)
        {
            _localTextCount = LocalTextData.GetLocalText(4007);
        }

        // Same placeholder rule, filled with the count passed as _score.
        return _localTextCount.Replace("@", _score.ToString());
    }

    public static string GetEmptyFrameName()
    {
        if(string.IsNullOrEmpty(_localEmptyText) == true)
        {
            _localEmptyText = LocalTextData.GetLocalText(1760);
        }

        return _localEmptyText;
    }

    //------------------------------------------------------------------------------------

    // 마지막 랭커 정보 얻어오기.
    public static ModeTopRankingBasic GetLastRankerDataBasic(int _modeType, int _season)
    {
        // Null when the mode or season has no list, and also when the list is empty.
        List<ModeTopRankingBasic> rankerList = GetModeTopRankingDictionary(_modeType, _season);
        if(rankerList == null)
        {
            return null;
        }

        if(rankerList.Count > 0)
        {
            // With Count above 0 this index is Count - 1, the last element, which after
            // SortRankingList is the entry with the largest _rank.
            var ranker = rankerList[UnityEngine.Mathf.Max(0, rankerList.Count - 1)];
            return ranker;
        }
        
        return null;
    }
}
