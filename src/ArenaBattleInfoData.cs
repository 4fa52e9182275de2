/*
 * Lazily loads the arena battle XML tables into static fields and answers lookups against them.
 * Info and EmoticonData each load their own table on first read. The tier and mode tables are
 * loaded together by LoadXml, which every tier or mode accessor calls first. The AI table is
 * loaded by GetArenaBattleAIBasicList. Loading Info also runs SetLocalTextCode, and loading the
 * tiers runs SetTierName on each row, so text from those records is ready before any caller reads
 * it.
 */
using UnityEngine;

public static class ArenaBattleInfoData
{
    private static ArenaBattleInfoBasic _arenaBattleInfoBasic;
    private static ArenaBattleTierBasicList _arenaBattleTierBasicList;
    private static ArenaBattleModeBasicList _arenaBattleModeBasicList;
    private static ArenaEmoticonBasicList _arenaEmoticonBasicList;
    private static ArenaBattleAIBasicList _arenaBattleAIBasicList;

    /// <summary>
    /// Loads the info record on first read and runs SetLocalTextCode on it once; later reads return
    /// the cached object until ReGameInit nulls it.
    /// </summary>
    public static ArenaBattleInfoBasic Info { get { if (_arenaBattleInfoBasic == null) { _arenaBattleInfoBasic = XmlManager.LoadXML("ArenaBattleInfoBasic", typeof(ArenaBattleInfoBasic)) as ArenaBattleInfoBasic; _arenaBattleInfoBasic.SetLocalTextCode(); } return _arenaBattleInfoBasic; } }
    /// <summary>
    /// Loaded once on first read; ReGameInit does not reset this field, so the emoticon table
    /// survives a re-init.
    /// </summary>
    public static ArenaEmoticonBasicList EmoticonData { get { if (_arenaEmoticonBasicList == null) { _arenaEmoticonBasicList = XmlManager.LoadXML("ArenaEmoticonBasicList", typeof(ArenaEmoticonBasicList)) as ArenaEmoticonBasicList; } return _arenaEmoticonBasicList; } }

    /// <summary>
    /// Fills whichever of the tier and mode tables is still null, so it is cheap to call before
    /// every lookup; SetTierName runs on each tier row only right after a fresh load.
    /// </summary>
    private static void LoadXml()
    {
        int i = 0;
        if (_arenaBattleTierBasicList == null)
        {
            _arenaBattleTierBasicList = XmlManager.LoadXML("ArenaBattleTierBasicList", typeof(ArenaBattleTierBasicList)) as ArenaBattleTierBasicList;
            for (i = 0; i < _arenaBattleTierBasicList._itemList.Count; i++)
            {
                _arenaBattleTierBasicList._itemList[i].SetTierName();
            }
        }

        if (_arenaBattleModeBasicList == null)
        {
            _arenaBattleModeBasicList = XmlManager.LoadXML("ArenaBattleModeBasicList", typeof(ArenaBattleModeBasicList)) as ArenaBattleModeBasicList;
        }
    }

    /// <summary>
    /// Nulls the info, tier, mode and AI tables so the next accessor reloads them from XmlManager;
    /// the emoticon table is left as it is.
    /// </summary>
    public static void ReGameInit()
    {
        _arenaBattleInfoBasic = null;
        _arenaBattleTierBasicList = null;
        _arenaBattleModeBasicList = null;
        _arenaBattleAIBasicList = null;
    }

    /// <summary>
    /// Returns the loaded list itself, not a copy, so changes made by the caller are seen by every
    /// later tier lookup.
    /// </summary>
    public static System.Collections.Generic.List<ArenaBattleTierBasic> GetTierBasicList()
    {
        LoadXml();
        return _arenaBattleTierBasicList._itemList;
    }

    /// <summary>
    /// #14641 FUI_ArenaTournament : 해당 랭크와 랭크 점수를 가지고 어떤 점수에 해당하는 등급인지 반환
    /// </summary>
    /// <param name="_rank"></param>
    /// <param name="_rating"></param>
    /// <returns></returns>
    public static ArenaBattleTierBasic GetTierBasicByRating(int _rank, int _rating)
    {
        LoadXml();

        int iCount = _arenaBattleTierBasicList._itemList.Count;
        // Returns the first row, in table order, whose rank limit the rank meets and whose rating
        // floor the rating reaches. Example: with rows (rank 1, rating 3000) then (rank 0, rating
        // 2000), rank 1 at 3200 gets the first row, while rank 5 at 3200 skips it (5 > 1) and gets
        // the second.
        for (int i = 0; i < iCount; i++)
        {
            // #14641 FUI_ArenaTournament : 첫번째 등급은 rankMax가 1임. (1위 유저의 점수 이상이면 되기 때문)
            int rankMax = _arenaBattleTierBasicList._itemList[i]._tierRank;
            // A _tierRank of 0 skips the rank test, so that row depends on rating alone.
            if (rankMax != 0)
            {
                if (_rank > rankMax)
                    continue;
            }

            if (_rating < _arenaBattleTierBasicList._itemList[i]._tierRating)
                continue;

            return _arenaBattleTierBasicList._itemList[i];
        }

        // No row matched: falls back to the last row, or logs and returns null when the table is
        // empty.
        GameUtil.Log("Exception Xml Return LastBasic");
        if(_arenaBattleTierBasicList._itemList.Count > 0)
            return _arenaBattleTierBasicList._itemList[iCount - 1]; // Error
        else
            GameUtil.Log("Error _arenaBattleTierBasicList._itemList.Count " + _arenaBattleTierBasicList._itemList.Count);
        return null;
    }

    public static ArenaBattleTierBasic GetTierBasicByIndex(int _index)
    {
        LoadXml();
        // Indexes of zero or below return null without a search; otherwise the first row with an
        // equal _index is returned.
        if (_index <= 0)
            return null;

        int iTierCount = _arenaBattleTierBasicList._itemList.Count;

        for (int i = 0; i < iTierCount; i++)
        {
            if( _arenaBattleTierBasicList._itemList[i]._index != _index)
                continue;

            return _arenaBattleTierBasicList._itemList[i];
        }

        GameUtil.Log("ArenabattleInfoData GetTierBasicByIndex null : _index =  " + _index);

        return null;
    }

    /// <summary>
    /// 승리 시 일일 최대 보상 갯수 
    /// </summary>
    /// <returns></returns>
    public static int GetArenaDailyWinRewardCount()
    {
        LoadXml();
        
        // Falls back to 0 with a warning when the tier table is null.
        if(_arenaBattleTierBasicList != null)
        {   
            return _arenaBattleTierBasicList._resultDailyRewardCount;
        }

        GameUtil.LogWarning("GetArenaDailyWinRewardCount() - _arenaBattleTierBasicList is null");
        return 0;
    }

    /// <summary>
    /// 아레나 배틀 모드 맵 인덱스 
    /// </summary>
    /// <returns></returns>
    public static int GetArenaBattleModeMap()
    {
        LoadXml();

        if(_arenaBattleModeBasicList!=null)
        {
            return _arenaBattleModeBasicList._arenaBattleMapIndex;
        }

        GameUtil.LogWarning("GetArenaBattleModeBasicList _arenaBattleModeBasicList is null");

        return 9;
    }

    /// <summary>
    /// 아레나 배틀모드  _arenaBattleModeBasicList
    /// </summary>
    public static ArenaBattleModeBasicList GetArenaBattleModeBasicList()
    {
        LoadXml();

        if (_arenaBattleModeBasicList != null)
        {
            return _arenaBattleModeBasicList;
        }

        GameUtil.LogWarning("GetArenaBattleModeBasicList _arenaBattleModeBasicList is null");
        return null;
    }

    /// <summary>
    /// 아레나 승리/패배시에 변경되는 점수
    /// </summary>
    /// <param name="_isWin"></param>
    /// <returns></returns>
    public static int GetChangeRatingByResult(bool _isWin)
    {
        // Info loads its table on first access; a loss returns _losePoint and a win returns
        // _winPoint, with 0 only when the table is null.
        if(Info != null)
        {
            return _isWin == false ? Info._losePoint : Info._winPoint;
        }

        GameUtil.LogWarning("GetArenaBattleModeBasicList _arenaBattleInfoBasic is null");
        return 0;
    }

    /// <summary>
    /// The arena AI table, loaded on first use like the other arena tables.
    /// </summary>
    public static ArenaBattleAIBasicList GetArenaBattleAIBasicList()
    {
        if (_arenaBattleAIBasicList == null)
        {
            _arenaBattleAIBasicList = XmlManager.LoadXML("ArenaBattleAIBasicList", typeof(ArenaBattleAIBasicList)) as ArenaBattleAIBasicList;
        }
        return _arenaBattleAIBasicList;
    }

    public static System.Collections.Generic.List<ArenaBattleAIBasic> GetPvEModeArenaBattleAIBasicList()
    {
        return GetArenaBattleAIBasicList()._itemList;
    }

    /// <summary>
    /// Reading the count loads the AI table if it is not loaded yet.
    /// </summary>
    public static int GetPvEArenaBattleAIBasicCount()
    {
        return GetPvEModeArenaBattleAIBasicList().Count;
    }
}
