/*
 * Keeps the player's mission inventory in memory, grouped by mission term, and moves each
 * mission's progress forward as game events report in. Entries enter through
 * InsertMissionInvenBasic, which drops duplicates by mission code and, for non-daily terms,
 * replays progress the player already has. CheckPossibleMission and CheckPossibleEventMission
 * build new entries from mission data and send insert requests to the server. CompleteMission and
 * WeekRankCompleteMission find matching in-progress missions, raise their counts, send update or
 * batched insert requests, and react to clears. The remaining methods count, look up and pick the
 * current main quest per campaign season, partly from mission codes saved in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class MissionManager
{
    /// <summary>
    /// Mission terms as MissionDataBasic._term holds them; 3 is the character mission event
    /// term (MissionTerm.MT_CHAR_MISSION_EVENT), whose missions carry the character's icon.
    /// </summary>
    public enum _termEnum
    {
        MTE_PERSONN = 3,
    }

    /// <summary>
    /// Success conditions completed by name; a rank match counts toward the new star duel
    /// rating missions.
    /// </summary>
    public static class MissionType
    {
        public const int RankMatch = (int)MissionSuccessType.MST_STAR_DUEL_RATING;
    }

    /// <summary>
    /// Maps a term to its inventory entries in insertion order. A mission code appears in at most
    /// one list, because InsertMissionInvenBasic searches every list before adding. Lists are
    /// emptied but keys are not removed, except by ReGameInit, so once a term is seen it stays
    /// present.
    /// </summary>
    private static Dictionary<int, List<MissionInvenBasic>> _missionInvenBaicDic = new Dictionary<int, List<MissionInvenBasic>>();

    /// <summary>
    /// Scratch batch of entries that still need a server insert. CompleteMission and
    /// WeekRankCompleteMission each clear it on entry, fill it, and send it as one
    /// MissionInvenInsert at the end.
    /// </summary>
    private static List<MissionInvenBasic> _insertAcheivementList = new List<MissionInvenBasic>();

    /// <summary>
    /// Indexed directly by term value. UpdateClearCount fills it and GetClearCount reads it.
    /// </summary>
    private static int[] _missionClearCount = new int[6];                           // MissionTerm 크기 (각 미션 종류별 클리어 갯수)

    /// <summary>
    /// Drops every mission entry, the pending insert batch and all clear counts.
    /// </summary>
    public static void ReGameInit()
    {
        _missionInvenBaicDic.Clear();
        _insertAcheivementList.Clear();

        for (int i = 0; i < _missionClearCount.Length; ++i)
        {
            _missionClearCount[i] = 0;
        }
    }

    /// <summary>
    /// Empties the DAY, THANKS_DAY and IATPB_DAY lists but keeps their keys, zeroes their clear
    /// counts, then calls CheckPossibleMission. The lists must be empty first, or the recreated
    /// missions would be found by code and treated as duplicates instead of being inserted again.
    /// </summary>
    public static void ResetOneDayEventMission()
    {
        //DAY, THANKS_DAY
        foreach (KeyValuePair<int, List<MissionInvenBasic>> item in _missionInvenBaicDic)
        {
            if (item.Key != (int)MissionTerm.DAY && item.Key != (int)MissionTerm.THANKS_DAY && item.Key != (int)MissionTerm.IATPB_DAY)
                continue;

            item.Value.Clear();
        }

        _missionClearCount[(int)MissionTerm.DAY] = 0;
        _missionClearCount[(int)MissionTerm.THANKS_DAY] = 0;
        _missionClearCount[(int)MissionTerm.IATPB_DAY] = 0;

        CheckPossibleMission();
    }

    /// <summary>
    /// A value of -1 sums every term; any other value counts only that term. A term with no entry
    /// gives 0.
    /// </summary>
    public static int GetCount(int _category)
    {
        int count = 0;
        foreach (KeyValuePair<int, List<MissionInvenBasic>> item in _missionInvenBaicDic)
        {
            if (_category == -1 || _category == item.Key)
            {
                count = count + item.Value.Count;
            }
        }
        return count;
    }

    /// <summary>
    /// Per term, counts entries that are both MIS_CLEAR and MDS_ENABLE; with -1 every present term
    /// is recounted. Terms with no dictionary entry keep their previous count.
    /// </summary>
    public static void UpdateClearCount(int _category)
    {
        List<MissionInvenBasic> list = null;
        int clearCount = 0;
        foreach (KeyValuePair<int, List<MissionInvenBasic>> item in _missionInvenBaicDic)
        {
            if (_category == -1 || _category == item.Key)
            {
                list = item.Value;
                for (int i = 0; i < list.Count; ++i)
                {
					if (list[i].GetMissionInvenState() == MissionInvenState.MIS_CLEAR && list[i].GetMissionDisplayType() == MissionDisplayState.MDS_ENABLE)
                    {
                        clearCount += 1;
                    }
                }
                // The term key is used directly as the index into the six-slot count array.
                _missionClearCount[item.Key] = clearCount;
                clearCount = 0;
            }
        }
    }

    /// <summary>
    /// Values are as of the last UpdateClearCount call.
    /// </summary>
    public static int GetClearCount(int _category)
    {
        // -1 returns only DAY plus WEEK, not every term: 2 daily and 3 weekly clears give 5.
        if (_category == -1)
            return _missionClearCount[(int)MissionTerm.DAY] + _missionClearCount[(int)MissionTerm.WEEK];

        return _missionClearCount[_category];
    }

    public static bool IsSpecialMissionClear()
    {
        // The festival entry's _magicValue1 is used as the mission code to look up. If there is no
        // festival or no such mission, the result is false.
        FestivalDataBasic festivalBasic = FestivalData.GetFestivalDataBasicByPackageType((int)PackageKindType.SPECIAL_MISSION_BONUS_EVENT);
        if (festivalBasic == null)
            return false;

        MissionInvenBasic invenBasic = MissionManager.GetMissionBasicByCode(festivalBasic._magicValue1);
        if (invenBasic != null && invenBasic.GetMissionInvenState() == MissionInvenState.MIS_CLEAR)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the DAY term is counted; THANKS_DAY and IATPB_DAY entries are left out.
    /// </summary>
    public static int GetOneDayMissionCountByState(MissionInvenState _state)
    {
        int count = 0;
        int len = 0;
        if (_missionInvenBaicDic.ContainsKey((int)MissionTerm.DAY))
        {
            len = _missionInvenBaicDic[(int)MissionTerm.DAY].Count;
            for (int i = 0; i < len; ++i)
            {
                if (_missionInvenBaicDic[(int)MissionTerm.DAY][i].GetMissionInvenState() == _state)
                {
                    count += 1;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Returns the stored list itself, so callers see later changes and any change they make lands
    /// here. Returns null only for a term that was never added.
    /// </summary>
    public static List<MissionInvenBasic> GetMissionInvenBasicListByTerm(int _term)
    {
        if (_missionInvenBaicDic.ContainsKey(_term))
        {
            return _missionInvenBaicDic[_term];
        }
        return null;
    }

    /// <summary>
    /// Scans every term linearly and returns the first match. Entries not yet inserted on the
    /// server have index 0 (see CompleteMission), so a search for 0 returns the first such entry.
    /// </summary>
    public static MissionInvenBasic GetMissionBasicByIndex(uint _index)
    {
        List<MissionInvenBasic> list = null;
        int len = 0;
        foreach (KeyValuePair<int, List<MissionInvenBasic>> item in _missionInvenBaicDic)
        {
            list = item.Value;
            len = list.Count;
            for (int i = 0; i < len; ++i)
            {
                if (list[i].GetMissionInvenIndex() == _index)
                {
                    return list[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Codes are unique across terms because InsertMissionInvenBasic checks here first, so the
    /// first match is the only one.
    /// </summary>
    public static MissionInvenBasic GetMissionBasicByCode(int _code)
    {
        List<MissionInvenBasic> list = null;
        int len = 0;
        foreach (KeyValuePair<int, List<MissionInvenBasic>> item in _missionInvenBaicDic)
        {
            list = item.Value;
            len = list.Count;
            for (int i = 0; i < len; ++i)
            {
                if (list[i].GetMissionInvenCode() == _code)
                {
                    return list[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps the key, so GetMissionInvenBasicListByTerm afterwards returns an empty list, not null.
    /// </summary>
    public static void ClearMissionInvenBasicListByTerm(int _term)
    {
        if (_missionInvenBaicDic.ContainsKey(_term))
        {
            _missionInvenBaicDic[_term].Clear();
        }
    }

    /// <summary>
    /// If an entry with the same code already exists, it is refreshed from _basic through
    /// CopyMissionInvenBasic and _basic itself is not stored. Otherwise _basic is appended to its
    /// term's list. For non-daily terms whose prior mission is complete, the player's existing
    /// progress is then reported through CompleteMission, so the new entry reflects what was
    /// achieved before it existed.
    /// </summary>
    public static void InsertMissionInvenBasic(MissionInvenBasic _basic)
    {
        MissionDataBasic dataBasic = _basic.GetMissionDataBasic();

        MissionInvenBasic invenBasic = GetMissionBasicByCode(_basic.GetMissionInvenCode());
        if (invenBasic == null)
        {
            if (!_missionInvenBaicDic.ContainsKey(dataBasic._term))
            {
                _missionInvenBaicDic.Add(dataBasic._term, new List<MissionInvenBasic>());
            }
            _missionInvenBaicDic[dataBasic._term].Add(_basic);

            // 선행과제가 완료된 경우만 진행상태로 변경함.
            if (MissionData.IsPriorMissionComplete(dataBasic._priorMissionCode)
                && dataBasic._term != (int)MissionTerm.DAY
                && dataBasic._term != (int)MissionTerm.IATPB_DAY
                && dataBasic._term != (int)MissionTerm.THANKS_DAY)
            {
                // MainQuestHelper.instance is a Unity object, so this test also skips the call
                // when it is missing or destroyed.
                if (IsMainQuestMissionTerm(dataBasic._term) && MainQuestHelper.instance)
                {
                    MainQuestHelper.instance.SetMissionInvenBasic(_basic);
                }
                // Each branch below reads the current value from the system that owns it. A
                // condition not listed gets no check at insert time. Every call passes the
                // mission's own _successItemValue, or 0, as subType, so that CompleteMission's
                // exact match finds it.
                if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_STORY_CLEAR ||
                    _basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_AUTO_BATTLE_CAMPAIGN_STAGE_CLEAR)
                {
                    int campaignType = 0;
                    if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_STORY_CLEAR)
                        campaignType = (int)CampaignIndexType.STAGE_MODE;
                    else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_AUTO_BATTLE_CAMPAIGN_STAGE_CLEAR)
                        campaignType = (int)CampaignIndexType.AUTOBATTLE;

                    // Strictly greater: with stage number 12, missions for stage values up to 11
                    // are completed, but one for 12 is not.
                    if (UserCampaignManager.GetStageNumber(campaignType) > _basic.GetMissionDataBasic()._successItemValue)
                    {
                        CompleteMission(_basic.GetMissionDataBasic()._successCondition, _basic.GetMissionDataBasic()._successItemValue, 1);
                    }
                }
                else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_STAR_COUNT ||
                         _basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_AUTO_BATTLE_STAR_COUNT)
                {
                    // 3.2.0 Update : 100000000(Chapter) + 10000(Season) + 100(Mode)
                    int campaignType = 0;
                    if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_STAR_COUNT)
                        campaignType = (int)CampaignIndexType.STAGE_MODE;
                    else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_AUTO_BATTLE_STAR_COUNT)
                        campaignType = (int)CampaignIndexType.AUTOBATTLE;

                    // The value packs chapter, season and mode in decimal. For example, 30205
                    // gives chapter 3 (30205/10000), season 2 ((30205 % 10000)/100 = 205/100) and
                    // mode 5. The division is already integer, so Math.Floor changes nothing.
                    int chapter = (int)Math.Floor((double)(_basic.GetMissionDataBasic()._successItemValue / 10000));
                    int season = (int)Math.Floor((double)((_basic.GetMissionDataBasic()._successItemValue % 10000) / 100));
                    int mode = (int)(_basic.GetMissionDataBasic()._successItemValue % 100);
                    int stage = CampaignModeData.Data(campaignType).GetStageNumberByChapterIndexToStageNumber(chapter, season);

                    // Season 0 marks a whole-chapter mission. The stars from each battle in the
                    // chapter are summed and reported if any exist; CompleteMission sets the count
                    // to that total rather than adding it.
                    if (season == 0) // Chapter
                    {
                        var data = CampaignModeData.Data(campaignType).GetChapterBasicbyIndex(chapter);

                        if (data != null)
                        {
                            int allStageStarCount = 0;

                            for (int i = 0; i < data._campaignModeBattleList.Count; i++)
                            {
                                allStageStarCount += UserCampaignManager.GetStageClearStar(campaignType, mode, data._campaignModeBattleList[i]._index);
                            }

                            if (allStageStarCount > 0)
                            {
                                CompleteMission(_basic.GetMissionDataBasic()._successCondition, _basic.GetMissionDataBasic()._successItemValue, allStageStarCount);
                            }
                        }
                    }
                    else // Stage
                    {
                        // A single stage is reported only when it already has at least
                        // _successItemCount stars; below that, nothing is sent.
                        int starCount = UserCampaignManager.GetStageClearStar(campaignType, mode, stage);

                        if (starCount >= _basic.GetMissionDataBasic()._successItemCount)
                        {
                            CompleteMission(_basic.GetMissionDataBasic()._successCondition, _basic.GetMissionDataBasic()._successItemValue, starCount);
                        }
                    }
                }
                else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_USER_LEVEL)
                {
                    // Reports once, with count 1, when the user's level has reached the mission's
                    // level value.
                    if (UserDataManager.UserData.GetLevel() >= _basic.GetMissionDataBasic()._successItemValue)
                    {
                        CompleteMission((int)MissionSuccessType.MST_USER_LEVEL, _basic.GetMissionDataBasic()._successItemValue, 1);
                    }
                }
                else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_PVP_RATING)
                {
                    // Rating conditions pass subType 0, so only missions whose _successItemValue
                    // is 0 match. The count is set to the top rating, not added to.
                    CompleteMission(_basic.GetMissionDataBasic()._successCondition
                        , 0
                        , ArenaManager.GetArenaTopRating());
                }
                else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_DUEL_RATING)
                {
                    CompleteMission(_basic.GetMissionDataBasic()._successCondition
                        , 0
                        , DuelModeManager.GetTopDuelRating());
                }
                else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_ACCOUNT_CONTINUE_DAY)
                {
                    // A day count of 0 is not reported.
                    if (UserDataManager.UserData.GetCreateAccountDay() > 0)
                    {
                        CompleteMission(_basic.GetMissionDataBasic()._successCondition
                            , 0
                            , UserDataManager.UserData.GetCreateAccountDay());
                    }
                }
                else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_RUNE_DUNGUN_STAGE_CLEAR)
                {
                    if (SpecialModeManager.IsSpecialDungunClear(SpecialModeType.SMT_RUNE, _basic.GetMissionDataBasic()._successItemValue))
                    {
                        CompleteMission((int)MissionSuccessType.MST_RUNE_DUNGUN_STAGE_CLEAR
                            , _basic.GetMissionDataBasic()._successItemValue
                            , 1);
                    }
                }
                else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_CURRENT_THANKS_POINT_COUNT)
                {
                    CompleteMission((int)MissionSuccessType.MST_CURRENT_THANKS_POINT_COUNT
                            ,0
                            , UserDataManager.UserData.GetTotalThanksPoint());
                }
                else if ( _basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_DEVIL_CASTLE_CLEAR_SPECIAL_TERMS_COUNT)
                {
                    // If there is no castle data for the mission's value, nothing is reported.
                    // Otherwise the count is set to that castle's special-terms clear count.
                    DevilCastleInvenBasic castleInvenBasic = DevilCastleManager.GetCastleInvenBasic(_basic.GetMissionDataBasic()._successItemValue);
                    if (castleInvenBasic != null)
                    {
                        CompleteMission((int)MissionSuccessType.MST_DEVIL_CASTLE_CLEAR_SPECIAL_TERMS_COUNT
                            , _basic.GetMissionDataBasic()._successItemValue
                            , castleInvenBasic.GetClearSpecialTermsCount());
                    }
                }
                else if (_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_DEVIL_CASTLE_CLEAR)
                {
                    // Having castle inventory data for that value is enough to report one clear.
                    DevilCastleInvenBasic castleInvenBasic = DevilCastleManager.GetCastleInvenBasic(_basic.GetMissionDataBasic()._successItemValue);
                    if (castleInvenBasic != null)
                    {
                         CompleteMission((int)MissionSuccessType.MST_DEVIL_CASTLE_CLEAR, _basic.GetMissionDataBasic()._successItemValue, 1);
                    }
                }
                else if(_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_WORLD_BOSS_RATING_CHALLENGE_POINT) 
                {
                    // Reports only after world boss data has synced, and only when the current
                    // boss's type equals the mission's value. The count is then set to the total
                    // point.
                    if(WorldBossManager.UserInfo.IsDataSync)
                    {
                        var bossData = WorldBossData.GetWorldBossBasic(WorldBossManager.BossInfo.BossCode);
                        if (bossData != null && bossData._bossType == _basic.GetMissionDataBasic()._successItemValue) 
                        {
                            CompleteMission((int)MissionSuccessType.MST_WORLD_BOSS_RATING_CHALLENGE_POINT,
                                _basic.GetMissionDataBasic()._successItemValue,
                                WorldBossManager.UserInfo.TotalPoint);
                        }
                    }
                }
                else if(_basic.GetMissionDataBasic()._successCondition == (int)MissionSuccessType.MST_STAR_DUEL_RATING)
                {
                    CompleteMission(_basic.GetMissionDataBasic()._successCondition
                        , 0
                        , NewStarDuelManager.UserInfo.TopDuelRating);
                }
            }
        }
        else
        {
            invenBasic.CopyMissionInvenBasic(_basic);
        }
    }

    /// <summary>
    /// Same outcome as GetMissionBasicByCode(_code) != null.
    /// </summary>
    public static bool IsExistMissionInvenBasic(int _code)
    {
        List<MissionInvenBasic> list = null;
        int len = 0;
        foreach (KeyValuePair<int, List<MissionInvenBasic>> item in _missionInvenBaicDic)
        {
            list = item.Value;
            len = list.Count;

            for (int i = 0; i < len; ++i)
            {
                if (list[i].GetMissionInvenCode() == _code)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Creates each currently possible mission as MIS_GOING with index 0 and inserts it. Only DAY
    /// and THANKS_DAY entries, and IATPB_DAY entries other than MST_COMPLETE_WEEKLY_DUNGEON, are
    /// sent in this request. WEEK and main-term entries are inserted later, by CompleteMission or
    /// WeekRankCompleteMission, when they first gain progress.
    /// </summary>
    public static void CheckPossibleMission()
    {
        List<MissionDataBasic> basicList = MissionData.GetPossibleMissionBasicList();
        List<MissionInvenBasic> reqList = new List<MissionInvenBasic>();

        MissionInvenBasic missionInvenBasic = null;
        int len = 0;
        if (basicList.Count > 0)
        {
            // 최초 진행가능한 일일,주간 미션 리스트 생성
            len = basicList.Count;
            for (int i = 0; i < len; ++i)
            {
                missionInvenBasic = new MissionInvenBasic(0, basicList[i]._code, (int)MissionInvenState.MIS_GOING);
                InsertMissionInvenBasic(missionInvenBasic);

                if (missionInvenBasic.GetMissionDataBasic()._term == (int)MissionTerm.DAY
                    || missionInvenBasic.GetMissionDataBasic()._term == (int)MissionTerm.THANKS_DAY
                    || (missionInvenBasic.GetMissionDataBasic()._term == (int)MissionTerm.IATPB_DAY 
                    && missionInvenBasic.GetMissionDataBasic()._successCondition != (int)MissionSuccessType.MST_COMPLETE_WEEKLY_DUNGEON))
                {
                    reqList.Add(missionInvenBasic);
                }
            }

            //MissionInvenInsert(보낼 리스트, 없음:null)
            if (reqList.Count > 0)
            {
                // A single request carries every collected entry; none is sent when only other
                // terms were created.
                WebServerModule.instance.Request(new MissionInvenInsert(reqList, null));
            }
        }
    }

    /// <summary>
    /// Returns false without any request if THANKS_DAY already has entries. Otherwise it creates
    /// and inserts the character event missions and sends them together with _afterCallBack. It
    /// returns true only when that request was sent, so false means the callback was not handed to
    /// any request.
    /// </summary>
    public static bool CheckPossibleEventMission(WebRequestBasic.RequestCompleteDelegate _afterCallBack)
    {
        if (_missionInvenBaicDic.ContainsKey((int)MissionTerm.THANKS_DAY)
            && _missionInvenBaicDic[(int)MissionTerm.THANKS_DAY].Count > 0)
        {
            return false;
        }

        List<MissionDataBasic> basicList = MissionData.GetPossibleCharEventMissionBasicList();
        List<MissionInvenBasic> reqList = new List<MissionInvenBasic>();

        MissionInvenBasic missionInvenBasic = null;
        if (basicList.Count > 0)
        {
            for (int i = 0; i < basicList.Count; ++i)
            {
                missionInvenBasic = new MissionInvenBasic(0, basicList[i]._code, (int)MissionInvenState.MIS_GOING);
                InsertMissionInvenBasic(missionInvenBasic);
                reqList.Add(missionInvenBasic);
            }

            //MissionInvenInsert(보낼 리스트, 없음:null)
            if (reqList.Count > 0)
            {
                WebServerModule.instance.Request(new MissionInvenInsert(reqList, _afterCallBack));
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts toward WEEK missions with the given condition whose _successItemValue is at least 1
    /// and at least _subType. For example, a mission with value 3 matches _subType 1, 2 or 3, but
    /// not 4. Unlike CompleteMission, the count is always added, never set. The WEEK entry must
    /// exist, since the dictionary indexer throws KeyNotFoundException otherwise.
    /// </summary>
    public static void WeekRankCompleteMission(int _condition, int _subType, int _addCount = 1)
    {
        _insertAcheivementList.Clear();

        List<MissionInvenBasic> list = _missionInvenBaicDic[(int)MissionTerm.WEEK].FindAll(r => r.GetMissionDataBasic()._successCondition == _condition
                                                                                             && r.GetMissionDataBasic()._successItemValue >= 1);

        int len = list.Count;
        for (int i = 0; i < len; ++i)
        {
            if (list[i].GetMissionInvenState() == MissionInvenState.MIS_GOING
                &&
                list[i].GetMissionDataBasic()._successItemValue >= _subType) //변경범위			
            {
                bool isInsertOrUpdate = false;
                // Index 0 marks an entry not yet inserted: it joins the batch insert and
                // InsertWaitBasic is called. Entries already stored get a MissionInvenUpdate right
                // after their count changes instead.
                if (list[i].GetMissionInvenIndex() == 0)
                {
                    isInsertOrUpdate = true;
                    _insertAcheivementList.Add(list[i]);
                    list[i].InsertWaitBasic();
                }

                list[i].AddMissionCount(_addCount);
                if (!isInsertOrUpdate)
                {
                    WebServerModule.instance.Request(new MissionInvenUpdate(list[i].GetMissionInvenCode(), null));
                }

                // 미션을 다 깼을 경우
                if (list[i].GetMissionInvenState() == MissionInvenState.MIS_CLEAR)
                {
                    // A main-term clear saves the mission code under the "_lcmc_" key for this
                    // user, which GetClearStateMainQuest reads. Any other clear raises an event
                    // alarm showing the name and current/required count, such as "name 5/5".
                    if (IsMainQuestMissionTerm(list[i].GetMissionDataBasic()._term))
                    {
                        if (MainQuestHelper.instance)
                        {
                            MainQuestHelper.instance.SetMissionInvenBasic(list[i]);
                        }

                        // 최근 완료한 미션 저장(빅또리 메인미션 클리어 연출 출력 위해 LocalCompleteMissionCode)
                        PlayerPrefs.SetInt("_lcmc_" + UserDataManager.UserData.GetUserIndex(), list[i].GetMissionDataBasic()._code);
                        PlayerPrefs.Save();
                    }
                    else
                    {
                        //EventAlarm 처리
                        string str = string.Format("{0} {1}/{2}", list[i].GetMissionDataBasic()._name, list[i].GetCurrentMissionCount(), list[i].GetMissionDataBasic()._successItemCount);
                        EventAlarmManager.InsertEventAlarmItem(new EventAlarmBasic(list[i].GetMissionInvenCode(), EventAlarmType.ET_MISSION_COMPLET, LocalTextData.GetLocalText(1097), str));
                    }

                }
            }
        }

        if (_insertAcheivementList.Count > 0)
        {
            WebServerModule.instance.Request(new MissionInvenInsert(_insertAcheivementList, null));
        }
    }
    /// <summary>
    /// Applies one progress event to every MIS_GOING mission, in any term, whose condition equals
    /// _condition and whose _successItemValue equals _subType exactly. With the default _subType of
    /// 0, only missions with value 0 match.
    /// </summary>
    public static void CompleteMission(int _condition, int _subType = 0, int _addCount = 1)
    {
        _insertAcheivementList.Clear();
        foreach (KeyValuePair<int, List<MissionInvenBasic>> item in _missionInvenBaicDic)
        {
            List<MissionInvenBasic> list = item.Value;

            int len = list.Count;
            for (int i = 0; i < len; ++i)
            {
                if (list[i].GetMissionInvenState() == MissionInvenState.MIS_GOING
                    &&
                    list[i].GetMissionDataBasic()._successCondition == _condition
                    &&
                    list[i].GetMissionDataBasic()._successItemValue == _subType) //변경범위
                {
                    bool isInsertOrUpdate = false;
                    // Only WEEK and main-term entries with index 0 are batched for insert. Index-0
                    // entries of other terms fall through to a plain MissionInvenUpdate.
                    if (list[i].GetMissionDataBasic()._term == (int)MissionTerm.WEEK
                        || list[i].GetMissionDataBasic()._term == (int)MissionTerm.MAIN
                        || list[i].GetMissionDataBasic()._term == (int)MissionTerm.MAIN_SEASON_2)
                    {
                        if (list[i].GetMissionInvenIndex() == 0)
                        {
                            isInsertOrUpdate = true;
                            _insertAcheivementList.Add(list[i]);
                            list[i].InsertWaitBasic();
                        }
                    }

                    // These conditions report an absolute value, such as a rating or a star total,
                    // so the count is set rather than added. When the value equals the current
                    // count, no update request is sent: reporting rating 1500 twice produces one
                    // update. Every other condition adds _addCount.
                    bool isNotComparison = true;
                    switch (_condition)
                    {
                        case (int)MissionSuccessType.MST_STAR_COUNT:
                        case (int)MissionSuccessType.MST_AUTO_BATTLE_STAR_COUNT:
                        case (int)MissionSuccessType.MST_ACCOUNT_CONTINUE_DAY:
                        case (int)MissionSuccessType.MST_PVP_RATING:
                        case (int)MissionSuccessType.MST_DUEL_RATING:
                        case (int)MissionSuccessType.MST_TOTAL_COMBAT_POWER:
                        case (int)MissionSuccessType.MST_CURRENT_THANKS_POINT_COUNT:
                        case (int)MissionSuccessType.MST_DEVIL_CASTLE_CLEAR_SPECIAL_TERMS_COUNT:
                        case (int)MissionSuccessType.MST_WORLD_BOSS_RATING_CHALLENGE_POINT:
                        case (int)MissionSuccessType.MST_STAR_DUEL_RATING:
                            {
                                if (list[i].GetCurrentMissionCount() == _addCount)
                                    isNotComparison = false;

                                list[i].SetCurrentMissionCount(_addCount); 
                                break;
                            }
                        default:
                            {
                                list[i].AddMissionCount(_addCount);
                                break;
                            }
                    }

                    // Entries queued for insert skip the separate update, because the batch insert
                    // at the end carries them.
                    if (!isInsertOrUpdate)
                    {
                        if (isNotComparison)
                        {
                            WebServerModule.instance.Request(new MissionInvenUpdate(list[i].GetMissionInvenCode(), null));
                        }
                    }
                    // 미션을 다 깼을 경우
                    if (list[i].GetMissionInvenState() == MissionInvenState.MIS_CLEAR)
                    {
                        // This is the same clear handling as in WeekRankCompleteMission, except
                        // that here the code is saved before MainQuestHelper is notified.
                        if (IsMainQuestMissionTerm(list[i].GetMissionDataBasic()._term))
                        {
                            // 최근 완료한 미션 저장(빅또리 메인미션 클리어 연출 출력 위해 LocalCompleteMissionCode)
                            PlayerPrefs.SetInt("_lcmc_" + UserDataManager.UserData.GetUserIndex(), list[i].GetMissionDataBasic()._code);
                            PlayerPrefs.Save();

                            if (MainQuestHelper.instance)
                            {
                                MainQuestHelper.instance.SetMissionInvenBasic(list[i]);
                            }
                        }
                        else
                        {
                            //EventAlarm 처리
                            string str = string.Format("{0} {1}/{2}", list[i].GetMissionDataBasic()._name, list[i].GetCurrentMissionCount(), list[i].GetMissionDataBasic()._successItemCount);
                            EventAlarmManager.InsertEventAlarmItem(new EventAlarmBasic(list[i].GetMissionInvenCode(), EventAlarmType.ET_MISSION_COMPLET, LocalTextData.GetLocalText(1097), str));
                        }
                    }
                }
            }
        }

        // One insert request covers every entry queued in the loop above.
        if (_insertAcheivementList.Count > 0)
        {
            WebServerModule.instance.Request(new MissionInvenInsert(_insertAcheivementList, null));
        }
    }

    /// <summary>
    /// Picks the main quest to show. It first takes a cleared main quest, preferring the season of
    /// the code under "_lcmc_". Failing that, it takes the first uncleared one, preferring the
    /// season of the code under "_lgrmc_". If neither exists, it takes the last entry of the season
    /// found from "_lgrmc_".
    /// </summary>
    public static MissionInvenBasic GetCurrentMainQuestInvenBasicAllSeason()
    {
        // 진행중인&완료상태 메인퀘스트
        MissionInvenBasic missionInvenBasic = MissionManager.GetClearStateMainQuest();

        if (missionInvenBasic == null)
        {
            // 모두 클리어 했으면 다음미션~
            missionInvenBasic = MissionManager.GetNextMainQuest();
        }

        if (missionInvenBasic == null)
        {
            // 다음미션 자체가 없는 경우 --> Last
            int lastLocalCompleteMainQuestCode = PlayerPrefs.GetInt("_lgrmc_" + UserDataManager.UserData.GetUserIndex());
            int seasonType = CampaignModeData.GetCampaignSeasonTypeByMissionCode(lastLocalCompleteMainQuestCode);
            missionInvenBasic = MissionManager.GetLastMainQuestInvenBasic((CampaignModeSeasonType)seasonType);
        }

        return missionInvenBasic;
    }

    // 3.2.0 Update
    public static MissionInvenBasic GetCurrentMainQuestInvenBasic(int _seasonType = -1)
    {
        // -1 searches every season. Any other value looks only at that season and has no
        // last-quest fallback, so it can return null.
        if (_seasonType == -1)
            return GetCurrentMainQuestInvenBasicAllSeason();

        MissionInvenBasic missionInvenBasic = GetClearStateMainQuestByCampaignModeSeason(_seasonType);

        if (missionInvenBasic == null)
        {
            return GetNextMainQuestByCampaignModeSeasonType(_seasonType);
        }
        else
        {
            return missionInvenBasic;
        }
    }

    public static MissionInvenBasic GetLastMainQuestInvenBasic(CampaignModeSeasonType _seasonType = CampaignModeSeasonType.MAX)
    {
        // The default MAX maps to MAIN. Returns the last entry in insertion order, whether cleared
        // or not; a missing or empty term is logged and gives null.
        int missionTerm = GetMainQuestMissionTermByCampaignModeSeasonType(_seasonType);

        if (_missionInvenBaicDic.ContainsKey(missionTerm) && _missionInvenBaicDic[missionTerm].Count > 0)
        {
            int len = _missionInvenBaicDic[missionTerm].Count;
            return _missionInvenBaicDic[missionTerm][len - 1];
        }
        else
        {
            GameUtil.Log("GetCurrentMainQuestInvenBasic null : " + (MissionTerm)missionTerm);
        }

        return null;
    }

    // 3.2.0 Update
    public static int GetMainQuestMissionTermByCampaignModeSeasonType(CampaignModeSeasonType _seasonType)
    {
        // Season 1 and MAX map to MAIN, and season 2 to MAIN_SEASON_2. Any other value is resolved
        // through the season of the code stored under "_lgrmc_" and then mapped again.
        switch(_seasonType)
        {
            case CampaignModeSeasonType.CMST_SEASON_1: return (int)MissionTerm.MAIN;
            case CampaignModeSeasonType.CMST_SEASON_2: return (int)MissionTerm.MAIN_SEASON_2; 
            case CampaignModeSeasonType.MAX: return (int)MissionTerm.MAIN;
            default:
                {
                    int lastLocalCompleteMainQuestCode = PlayerPrefs.GetInt("_lgrmc_" + UserDataManager.UserData.GetUserIndex());
                    return GetMainQuestMissionTermByCampaignModeSeasonType(
                        (CampaignModeSeasonType)CampaignModeData.GetCampaignSeasonTypeByMissionCode(lastLocalCompleteMainQuestCode));
                }
        }
    }

    /// <summary>
    /// Counts the MIS_CLEAR entries held for the season's term. Paired with GetTotalMainQuestCount,
    /// this gives progress such as 7 of 20.
    /// </summary>
    public static int GetCurrentClearMainQuestCount(CampaignModeSeasonType _seasonType)
    {
        int missionTerm = GetMainQuestMissionTermByCampaignModeSeasonType(_seasonType);

        int count = 0;
        if (_missionInvenBaicDic.ContainsKey(missionTerm))
        {
            int len = _missionInvenBaicDic[missionTerm].Count;
            for (int i = 0; i < len; ++i)
            {
                if (_missionInvenBaicDic[missionTerm][i].GetMissionInvenState() != MissionInvenState.MIS_CLEAR)
                    continue;

                count += 1;
            }
        }

        return count;
    }

    public static int GetTotalMainQuestCount(CampaignModeSeasonType _seasonType)
    {
        int missionTerm = GetMainQuestMissionTermByCampaignModeSeasonType(_seasonType);
        int count = 0;

        // Counts from mission data, not the inventory, so missions not yet received are included.
        // A missing term logs a warning and gives 0.
        List<MissionDataBasic> missionDataList = MissionData.GetMissionBasicListByTerm(missionTerm);
        if (missionDataList != null)
        {
            count = missionDataList.Count;
        }
        else
        {
            GameUtil.LogWarning("GetTotalMainQuestCount - Not Found Key : " + (MissionTerm)missionTerm);
        }
            
        return count;
    }

    // 3.2.0 Update : MAIN_SEASON_2 추가시 수정
    public static bool IsMainQuestMissionTerm(int _term)
    {
        // Only these two terms count as main quests. This decides where CompleteMission saves the
        // code and notifies MainQuestHelper.
        if(_term == (int)MissionTerm.MAIN || _term == (int)MissionTerm.MAIN_SEASON_2)
        {
            return true;
        }

        return false;
    }

    // 3.2.0 Update
    public static MissionInvenBasic GetClearStateMainQuest()
    {
        // The season of the code saved by CompleteMission or WeekRankCompleteMission is tried
        // first. Then every other season index from 0 up to MAX - 1 is tried, stopping at the
        // first hit.
        int lastLocalCompleteMainQuestCode = PlayerPrefs.GetInt("_lcmc_" + UserDataManager.UserData.GetUserIndex());
        int seasonType = CampaignModeData.GetCampaignSeasonTypeByMissionCode(lastLocalCompleteMainQuestCode);
        MissionInvenBasic missionInvenBasic = GetClearStateMainQuestByCampaignModeSeason(seasonType);

        if(missionInvenBasic == null)
        {
            // 다른 시즌의 미션을 확인 (@note 키 추가로 확장이 필요할 경우 변경)
            for (int i = 0, end = (int)CampaignModeSeasonType.MAX; i < end; ++i)
            {
                if (i == seasonType)
                    continue;

                missionInvenBasic = GetClearStateMainQuestByCampaignModeSeason(i);
                if (missionInvenBasic != null)
                    break;
            }
        }

        return missionInvenBasic;
    }

    /// <summary>
    /// Returns the first MIS_CLEAR entry in list order, or null when none is cleared or the term is
    /// missing.
    /// </summary>
    private static MissionInvenBasic GetClearStateMainQuestByCampaignModeSeason(int _campaignModeSeasonType) 
    {
        int missionTerm = GetMainQuestMissionTermByCampaignModeSeasonType((CampaignModeSeasonType)_campaignModeSeasonType);

        if (IsMainQuestMissionTerm(missionTerm) && _missionInvenBaicDic.ContainsKey(missionTerm))
        {
            int len = _missionInvenBaicDic[missionTerm].Count;
            for (int i = 0; i < len; ++i)
            {
                if (_missionInvenBaicDic[missionTerm][i].GetMissionInvenState() != MissionInvenState.MIS_CLEAR)
                    continue;

                return _missionInvenBaicDic[missionTerm][i];
            }
        }
        return null;
    }

    // 3.2.0 Update
    public static MissionInvenBasic GetNextMainQuest()
    {
        // Same season-first search as GetClearStateMainQuest, but it starts from the code under
        // "_lgrmc_" instead of "_lcmc_".
        int lastLocalCompleteMainQuestCode = PlayerPrefs.GetInt("_lgrmc_" + UserDataManager.UserData.GetUserIndex());
        int seasonType = CampaignModeData.GetCampaignSeasonTypeByMissionCode(lastLocalCompleteMainQuestCode);
        MissionInvenBasic missionInvenBasic = GetNextMainQuestByCampaignModeSeasonType(seasonType);

        if (missionInvenBasic == null)
        {
            // 다른 시즌의 미션을 확인 (@note 키 추가로 확장이 필요할 경우 변경)
            for (int i = 0, end = (int)CampaignModeSeasonType.MAX; i < end; ++i)
            {
                if (i == seasonType)
                    continue;

                missionInvenBasic = GetNextMainQuestByCampaignModeSeasonType(i);
                if (missionInvenBasic != null)
                    break;
            }
        }

        return missionInvenBasic;
    }

    // 3.2.0 Update
    private static MissionInvenBasic GetNextMainQuestByCampaignModeSeasonType(int _campaignModeSeasonType) 
    {
        // Returns the first entry that is not MIS_CLEAR, in list order. With cleared, cleared,
        // going, it returns the third. It returns null when all are cleared or the term is
        // missing.
        int missionTerm = GetMainQuestMissionTermByCampaignModeSeasonType((CampaignModeSeasonType)_campaignModeSeasonType);

        if (IsMainQuestMissionTerm(missionTerm) && _missionInvenBaicDic.ContainsKey(missionTerm))
        {
            int len = _missionInvenBaicDic[missionTerm].Count;
            for (int i = 0; i < len; ++i)
            {
                if (_missionInvenBaicDic[missionTerm][i].GetMissionInvenState() == MissionInvenState.MIS_CLEAR)
                    continue;

                return _missionInvenBaicDic[missionTerm][i];
            }
        }
        return null;
    }
}
