/*
 * Lazily loads the tournament settings, step and cheer XML tables into static fields and answers
 * tournament lookups from them. The lookup methods call LoadXml first, and GetPrevCheerReward
 * calls it only after its early exits. LoadXml fills whichever table is still null and runs
 * SetItemList on a freshly loaded settings table, so titles and reward lists are ready. Title
 * lookups match a win count against reward row _index values. _maxWinCount marks the champion and
 * _maxWinCount - 1 marks the final.
 */
using UnityEngine;

public static class ArenaTournamentData
{
    private static ArenaTournamentBasicList _arenaTournamentBasicList;
    private static ArenaTournamentStepBasicList _arenaTournamentStepBasicList;
    private static ArenaTournamentCheerBasicList _arenaTournamentCheerBasicList;

    /// <summary>
    /// Nulls all three tables so the next accessor reloads them.
    /// </summary>
    public static void ReGameInit()
    {
        _arenaTournamentBasicList = null;
        _arenaTournamentStepBasicList = null;
        _arenaTournamentCheerBasicList = null;
    }

    public static ArenaTournamentBasicList GetArenaTournamentBasicList()
    {
        LoadXml();
        
        if(_arenaTournamentBasicList != null)
        {
            return _arenaTournamentBasicList;
        }

        GameUtil.LogWarning("GetArenaTournamentBasicList - _arenaTournamentBasicList is null");

        return null;
    }

    public static ArenaTournamentCheerBasicList GetArenaTournamentCheerBasicList()
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            return _arenaTournamentCheerBasicList;
        }

        GameUtil.LogWarning("GetArenaTournamentBasicList - _arenaTournamentCheerBasicList is null");

        return null;
    }

    /// <summary>
    /// 최대 그룹 응원 갯수
    /// </summary>
    /// <returns></returns>
    public static int GetMaxCheerGroupCount()
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            return _arenaTournamentCheerBasicList._maxCheerGroupCount;
        }

        GameUtil.LogWarning("GetArenaTournamentBasicList - _arenaTournamentCheerBasicList is null");

        return 0;
    }

    /// <summary>
    /// 최종 우승자를 뽑는 갯수
    /// </summary>
    /// <returns></returns>
    public static int GetMaxCheerFinalCount()
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            return _arenaTournamentCheerBasicList._maxCheerFinalCount;
        }

        GameUtil.LogWarning("GetArenaTournamentBasicList - _arenaTournamentCheerBasicList is null");

        return 0;
    }

    /// <summary>
    /// Linear scan for the first row with an equal _step; null when none matches or the step table
    /// is null.
    /// </summary>
    public static ArenaTournamentStepBasic GetArenaTournamentStepBasicByStep(int _step)
    {
        LoadXml();

        if(_arenaTournamentStepBasicList != null)
        {
            for(int i = 0, iMax = _arenaTournamentStepBasicList._itemList.Count; i < iMax; i++)
            {
                if (_arenaTournamentStepBasicList._itemList[i]._step == _step)
                {
                    return _arenaTournamentStepBasicList._itemList[i];
                }
            }

            return null;
        }

        GameUtil.LogWarning("GetArenaTournamentStepBasicList - _arenaTournamentStepBasicList is null");

        return null;
    }

    /// <summary>
    /// 이전에 받았어야할 최소 보상.
    /// </summary>
    /// <param name="_elementType"></param>
    /// <returns></returns>
    public static int GetPrevCheerReward(ElementType _elementType)
    {
        // Only gold and jewel rewards are computed; every other element type returns 0.
        if (_elementType != ElementType.ET_GOLD && _elementType != ElementType.ET_JEWELRY)
            return 0;

        int iCheerRight = ArenaTournamentManager.PrevCheerRightCount;
        // The zero checks on correct picks and cheering users return before any table is loaded,
        // and they keep iUserCount nonzero for the division below.
        if (iCheerRight == 0)
            return 0;

        // 이전에 메인 탭에서 응원한 유저의 수
        int iUserCount = ArenaTournamentManager.PrevCheerRightUserCount;
        if (iUserCount == 0)
            return 0;

        LoadXml();

        // 나의 응원 갯수에 해당하는 베이스
        ArenaTournamentCheerBasic cheerBasic = _arenaTournamentCheerBasicList.GetCheerBasicByRightCount(iCheerRight);
        if (cheerBasic == null)
            return 0;

        int iUserPer = _elementType == ElementType.ET_GOLD ? _arenaTournamentCheerBasicList._userPerGold : _arenaTournamentCheerBasicList._userPerDia;
        // 적당히 배당될 보상
        int iBasicReward = ArenaTournamentManager.PrevCheerCompleteUserCount * iUserPer;
        int iResult = (int)(cheerBasic._rateVariable / iUserCount * iBasicReward);
        // 최소 보장 보상
        int iMinResult = _elementType == ElementType.ET_GOLD ? cheerBasic._goldMinGet : cheerBasic._diaMinGet;
        return Mathf.Max(iResult, iMinResult);
    }

    /// <summary>
    /// 아레나 토너먼트 배틀 맵 인덱스 
    /// </summary>
    /// <returns></returns>
    public static int GetArenaTournamentBattleMap()
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            return _arenaTournamentBasicList._battleMapIndex;
        }

        GameUtil.LogWarning("GetArenaTournamentBattleMap - _arenaTournamentBasicList is null");

        return 0;
    }

    /// <summary>
    /// 아레나 토너먼트 스토리 코드
    /// </summary>
    /// <returns></returns>
    public static int GetStoryCode()
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            // Tournament players get the entry story code; everyone else gets the crowd story
            // code.
            return ArenaTournamentManager.IsTournamentPlayer() ? _arenaTournamentBasicList._entryStoryCode : _arenaTournamentBasicList._crowdStoryCode;
        }

        GameUtil.LogWarning("GetStoryCode - _arenaTournamentBasicList is null");

        return 0;
    }

    public static int GetMaxWinCount()
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            return _arenaTournamentBasicList._maxWinCount;
        }

        GameUtil.LogWarning("GetMaxWinCount - _arenaTournamentBasicList is null");

        return 0;
    }

    public static int GetMaxObserverCount()
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            return _arenaTournamentBasicList._maxObserverCount;
        }

        GameUtil.LogWarning("GetMaxObserverCount - _arenaTournamentBasicList is null");

        return 0;
    }

    // #16835 FUI_ArenaTournament_Victory
    public static string GetRoundTitle(ArenaTournamentRewardBasic _rewardBasic, bool _isWinReward)
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            // 결승.
            int winningRound = _arenaTournamentBasicList._maxWinCount - 1;
            if (_rewardBasic._index == winningRound)
            {
                return LocalTextData.GetLocalText(_isWinReward ? 1905 : 1937);
            }

            return _rewardBasic._rewardTitleText; 
        }

        GameUtil.LogWarning("GetRewardTitle - _arenaTournamentBasicList is null");

        return string.Empty;
    }

    public static string GetResultTitleByWinCount(int _winCount)
    {
        LoadXml();

        if (_arenaTournamentBasicList != null)
        {
            // 우승.
            bool isWinner = _winCount == _arenaTournamentBasicList._maxWinCount;
            if (_winCount == _arenaTournamentBasicList._maxWinCount)
                _winCount = _arenaTournamentBasicList._maxWinCount - 1;

            for (int i = 0, iMax = _arenaTournamentBasicList._itemList.Count; i < iMax; i++)
            {
                if (_arenaTournamentBasicList._itemList[i]._index == _winCount)
                {
                    return GetRoundTitle(_arenaTournamentBasicList._itemList[i], isWinner);
                }
            }
        }

        GameUtil.LogWarning("GetRewardTitleByWinCount - _arenaTournamentBasicList is null");

        return string.Empty;
    }

    // #16835 FUI_ArenaTournament_Victory
    public static string GetRoundTitleByWinCount(int _winCount)
    {
        LoadXml();

        // Counts at or past the final row's index return one fixed local text; lower counts return
        // the matching row's title, or an empty string with a warning.
        if (_winCount >= _arenaTournamentBasicList._maxWinCount - 1)
        {
            return LocalTextData.GetLocalText(1948);
        }

        for (int i = 0, iMax = _arenaTournamentBasicList._itemList.Count; i < iMax; i++)
        {
            if (_arenaTournamentBasicList._itemList[i]._index == _winCount)
            {
                return _arenaTournamentBasicList._itemList[i]._rewardTitleText;
            }
        }

        GameUtil.LogWarning("GetTitleByWinCount Not Found Index : " + _winCount);

        return string.Empty;
    }

    /// <summary>
    /// Each table loads only while its field is null; SetItemList runs right after the settings
    /// table loads, so no reader sees unfilled titles or goods lists.
    /// </summary>
    private static void LoadXml()
    {
        if(_arenaTournamentBasicList == null)
        {
            _arenaTournamentBasicList = XmlManager.LoadXML("ArenaTournamentBasicList", typeof(ArenaTournamentBasicList)) as ArenaTournamentBasicList;
            _arenaTournamentBasicList.SetItemList();
        }

        if(_arenaTournamentStepBasicList == null)
        {
            _arenaTournamentStepBasicList = XmlManager.LoadXML("ArenaTournamentStepBasicList", typeof(ArenaTournamentStepBasicList)) as ArenaTournamentStepBasicList;
        }

        if (_arenaTournamentCheerBasicList == null)
        {
            _arenaTournamentCheerBasicList = XmlManager.LoadXML("ArenaTournamentCheerBasicList", typeof(ArenaTournamentCheerBasicList)) as ArenaTournamentCheerBasicList;
        }


    }


}
