/*
 * Answers mission questions from the mission table and the achievement score table, both loaded
 * lazily into static fields. LoadXML resolves the localized texts and builds each mission's reward
 * list right after loading, so callers see prepared entries. The possible-mission queries filter
 * the table against several checks: the player's mission inventory, campaign stage, time of day or
 * week and prior mission state. Week missions are also checked against the current event festival
 * and the pickup gacha code range. The score table gives achievement tiers by score and deck
 * background paths for each player info tab.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public static class MissionData
{
    static MissionDataBasicList _missionDataBasicList;
    static ArchiveScoreBasicList _achieveScoreBasicList;

    public static void ReGameInit()
    {
        _missionDataBasicList = null;
        _achieveScoreBasicList = null;
    }

    static void LoadXML()
    {
        if (_missionDataBasicList == null)
        {
            // Reward lists are built only here, so entries must come through LoadXML before
            // GetRewardCount or GetRewardProperties is used.
            _missionDataBasicList = BinManager.LoadBIN("MissionDataBasicList", typeof(MissionDataBasicList), false) as MissionDataBasicList;
            // Text resolution runs before Initialize, and both run once per load.
            _missionDataBasicList.SetLocalText();
            for (int i = 0; i < _missionDataBasicList._itemList.Count; i++ )
                _missionDataBasicList._itemList[i].Initialize();
        }
    }

    static void LoadScoreXML()
    {
        if (_achieveScoreBasicList == null)
        {
            _achieveScoreBasicList = XmlManager.LoadXML("ArchiveScoreBasicList", typeof(ArchiveScoreBasicList)) as ArchiveScoreBasicList;
        }
    }

    public static int GetMissionLimitSeconds()
    {
        LoadXML();
        return _missionDataBasicList._missionLimitSeconds;
    }

    public static bool IsExistMissionBasicByCode(int _code)
    {
        LoadXML();

        for (int i = 0; i < _missionDataBasicList._itemList.Count; i++)
        {
            if (_missionDataBasicList._itemList[i]._code == _code)
                return true;
        }
        return false;
    }

    public static MissionDataBasic GetMissionDataBasicByCode(int _code)
    {
        LoadXML();

        for (int i = 0; i < _missionDataBasicList._itemList.Count; i++)
        {
            if (_missionDataBasicList._itemList[i]._code == _code)
                return _missionDataBasicList._itemList[i];
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on each call with every mission of the given term, in table order.
    /// </summary>
    public static List<MissionDataBasic> GetMissionBasicListByTerm(int _term)
    {
        LoadXML();

        List<MissionDataBasic> list = new List<MissionDataBasic>();
        for (int i = 0; i < _missionDataBasicList._itemList.Count; i++)
        {
            if (_missionDataBasicList._itemList[i]._term == _term)
                list.Add(_missionDataBasicList._itemList[i]);
        }
        return list;
    }

    /// <summary>
    /// Code 0 means there is no prior mission, so the check passes.
    /// </summary>
    public static bool IsPriorMissionComplete(int _code)
    {
        if (_code == 0)
            return true;

        MissionInvenBasic curPriorMissionInvenBasic = MissionManager.GetMissionBasicByCode(_code);

        if(curPriorMissionInvenBasic != null)
        {
            // Whatever the term, the prior mission passes only when its inventory state is
            // COMPLETED; a prior mission missing from the inventory fails.
            if(curPriorMissionInvenBasic.GetMissionDataBasic()._term == (int)MissionTermType.ACHIEVEMENT ||
                curPriorMissionInvenBasic.GetMissionDataBasic()._term == (int)MissionTermType.NEWSTAR_DUEL_RATE_BOSSBATTLE_EVENT)
            {
                if (curPriorMissionInvenBasic.GetMissionInvenState() == MissionStateType.COMPLETED)
                    return true;
            }
            else if (curPriorMissionInvenBasic.GetMissionInvenState() == MissionStateType.COMPLETED)
                return true;
        }
        return false;
    }

    public static bool IsCharEventMissionHappenDay(int _day)
    {
        FestivalDataBasic curBasic = FestivalData.GetFestivalDataBasicByPackageType(PackageLineType.EVENTLINE);
        if (curBasic == null)
            return false;
        EventDateData curEvent = EventDateManager.GetEventDateData(curBasic._eventType, curBasic._eventCode);
 
        if (curEvent == null)
        {
            return false;
        }
                   
        // curDay is the GetRemainDay value for the event start plus one, so a value of 2 matches a
        // _day of 3.
        int iStartDay = curEvent.GetEventStartSec();
        int iTerm = GameUtil.GetRemainDay(iStartDay);
        int curDay  = iTerm + 1;

        if (curDay == _day)
            return true;
        return false;
    }

   public static List<MissionDataBasic>  GetPossibleMissionBasicList()
    {
        LoadXML();

        List<MissionDataBasic> possibleMissionBasicList = new List<MissionDataBasic>();
        MissionDataBasic curBasic = null;
        for (int i = 0; i < _missionDataBasicList._itemList.Count; i++)
        {
            curBasic = _missionDataBasicList._itemList[i];
            // Missions already in the inventory are not offered again.
            if (MissionManager.IsExistMissionInvenBasic(curBasic._code))
                continue;
            // Day missions are withheld once today's remaining seconds drop to the table's limit
            // or below it.
            if (curBasic._term == (int)MissionTermType.DAY && GlobalDateManager.GetTodayRemainSeconds() <= GetMissionLimitSeconds())
                continue;

            int iStageNumber = UserCampaignManager.GetStageNumber(curBasic._campaignSeasonType, 0);
            // Both campaign bounds are exclusive: with min 5 and max 10, only stages 6 to 9
            // qualify.
            if (iStageNumber > curBasic._minCampaign && iStageNumber < curBasic._maxCampaign)
            {
                // A happen day of -1 allows any weekday; week missions skip this check and use the
                // event-day check next.
                if (curBasic._happenDay != -1 &&  curBasic._happenDay != GlobalDateManager.GetTodayWeek() && curBasic._term != (int)MissionTermType.WEEK)
                    continue;
                // Week missions qualify only on their event day and inside the active pickup gacha
                // code range.
                if (curBasic._term == (int)MissionTermType.WEEK && !CheckCharEventMission(curBasic))
                    continue;
                if (IsPriorMissionComplete(curBasic._priorMissionCode))
                {
                    possibleMissionBasicList.Add(curBasic);
                }
            }
            
        }
        return possibleMissionBasicList;
    }

    public static List<MissionDataBasic> GetPossibleCharEventMissionBasicList()
    {
        LoadXML();
        // If the table is still null after LoadXML, this logs and returns null.
        if (_missionDataBasicList != null)
        {
           
            List<MissionDataBasic> possibleMissionBasicList = new List<MissionDataBasic>();
            MissionDataBasic curBasic = null;
            for (int i = 0; i < _missionDataBasicList._itemList.Count; i++)
            {
                curBasic = _missionDataBasicList._itemList[i];
               
                // Unlike GetPossibleMissionBasicList, only week missions are considered, and the
                // day-mission time limit is not applied.
                if (curBasic._term != (int)MissionTermType.WEEK)
                    continue;
                if (MissionManager.IsExistMissionInvenBasic(curBasic._code))
                    continue;
              
                int iStageNumber = UserCampaignManager.GetStageNumber(curBasic._campaignSeasonType, 0);
                if (iStageNumber > curBasic._minCampaign && iStageNumber < curBasic._maxCampaign)
                {
                 
                    if (!CheckCharEventMission(curBasic))
                        continue;
                 
                    if (IsPriorMissionComplete(curBasic._priorMissionCode))
                    {
                        possibleMissionBasicList.Add(curBasic);
                    }
                }
            }
            return possibleMissionBasicList;
        }

        GameUtil.Log("MissionData - GetPossibleEventMission() _missionDataBasicList is null");
        return null;
    }

    static bool CheckCharEventMission(MissionDataBasic _basic)
    {
        // Here _happenDay is read as the event's day number, not as a weekday.
        if (!IsCharEventMissionHappenDay(_basic._happenDay))
            return false;

        FestivalDataBasic festivalBasic = FestivalData.GetFestivalDataBasicByPackageType(PackageLineType.EVENTLINE);
        if (festivalBasic == null)
            return false;
        EventDataBasic eventBasic = EventData.GetEventDataBasicByCode(festivalBasic._eventCode);
        if (eventBasic == null)
            return false;

        if(eventBasic._eventDataType != (int)EventDataType.PICKUP_GACHA)
            return false;

        // The event's second and third magic values, rounded, bound the mission codes at both ends
        // inclusively, so a range of 100 to 105 accepts code 105.
        int startCode = Mathf.RoundToInt(eventBasic._magicValue2);
        int endCode = Mathf.RoundToInt(eventBasic._magicValue3);
        if (startCode > _basic._code || endCode < _basic._code)
            return false;
        return true;
    }

    //다음번에 가장 가까운 마지막 전투의 성과임무
    public static MissionDataBasic GetNextSpecialRewardMissionDataBasic(int _currentSeasonType)
    {
        // The season's last main quest in the inventory sets the lower bound for the search.
        MissionInvenBasic lastMissionInvenBasic = MissionManager.GetLastMainQuestInvenBasic((CampaignModeSeasonType)_currentSeasonType);

        if(lastMissionInvenBasic == null)
        {
            GameUtil.Log("GetNextSpecialRewardMainQuestMissionDataBasic = null");
            return null;
        }
        
        MissionDataBasic curMissionDataBasic = null;
        for (int i = 0; i < _missionDataBasicList._itemList.Count; i++)
        {
            curMissionDataBasic = _missionDataBasicList._itemList[i];
           
            //성과 임무가 아니면 Skip
            if (curMissionDataBasic._term != (int)MissionTermType.ACHIEVEMENT && curMissionDataBasic._term != (int)MissionTermType.NEWSTAR_DUEL_RATE_BOSSBATTLE_EVENT)
                continue;

            // Codes below the last main quest's code are skipped, so the search starts at that
            // code.
            if (curMissionDataBasic._code < lastMissionInvenBasic.GetMissionDataBasic()._code)
                continue;

       
            // 특별보상 없으면 Skip
            if (string.IsNullOrEmpty(curMissionDataBasic._specialReward) )
                continue;
            // 특별보상 없으면 Skip
            if(curMissionDataBasic._specialReward == "0")
                continue;
            // 특별보상 없으면 Skip
            if (curMissionDataBasic._specialReward == "none")
                continue;
            // The first entry in table order that passes every check is returned, which is not
            // necessarily the one with the lowest code.
            return curMissionDataBasic;
        }

        return null;
    }

    public static int GetDailyMissionMainCode()
    {
        LoadXML();

        return _missionDataBasicList._mainDailyMission;
    }

    public static int GetWeekMissionToDayCount()
    {
        LoadXML();

        List<MissionDataBasic> tList = new List<MissionDataBasic>();

        // Counts week-boost missions for the current boost week whose success condition is the
        // week-quest-success type.
        tList = _missionDataBasicList._itemList.FindAll(r => (r._term == (int)MissionTermType.WEEK_BOOST && r._happenDay == WeekBoostData.CrrentWeek 
                                && r._successCondition == (int)SuccessConditionType.WEEK_QUEST_SUCCESS));        
        
        if (tList != null)
            return tList.Count;
        
        return 0;
    }

    public static AchieveScoreBasic GetAchievementScoreBasic(int _score)
    {
        LoadScoreXML();

        // Returns the first tier whose score the given score reaches, so tiers are expected from
        // highest to lowest: with tiers 500, 200 and 0, a score of 300 gives the 200 tier.
        for (int i = 0, max = _achieveScoreBasicList._itemList.Count; i < max; i++)
        {
            if (_score >= _achieveScoreBasicList._itemList[i]._score)
            {
                return _achieveScoreBasicList._itemList[i];
            }
        }

        // A score below every tier, or an empty table, is logged and yields null.
        GameUtil.Log(" AchieveScoreBasic null Score : " + _score);
        return null;
    }

    public static string GetPlayerInfoModeDeckBackgroundPath(GamePlayerInfoUITab _tabIndex)
    {
        LoadScoreXML();

        // Tabs other than these three give an empty string.
        switch (_tabIndex)
        {
            case GamePlayerInfoUITab.GPIUT_DUEL:
                return _achieveScoreBasicList._duelDeckBackgroundPath;
            case GamePlayerInfoUITab.GPIUT_GUILDWAR:
                return _achieveScoreBasicList._guildDeckBackgroundPath;
            case GamePlayerInfoUITab.GPIUT_NEWSTAR_DUEL:
                return _achieveScoreBasicList._newStarDuelDeckBackgroundPath;
        }

        return string.Empty;
    }
}
