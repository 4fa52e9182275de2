/*
 * Reports a finished season-1 campaign battle to the server and applies the reply. The constructor
 * sends the battle result, stars, turn and death counts, plus 0/1 flags for an active buff and a
 * running event. On result 0, and only when the battle result passed in was 1, OnRequestParse
 * advances stage progress, keeps the best star count and completes missions. For any result-0
 * reply it also credits gold, experience and reward items and records them in the battle result
 * data. Result 1 calls the server module's exception handler and the plugin manager's not-match
 * callback.
 */
using System;

public class OwnerCampaignSeason2StageClear : WebRequestBasic
{
    private int _seasonType = 1;

    /// <summary>
    /// The battle outcome passed to the constructor. OnRequestParse advances progress and missions
    /// only when it is 1.
    /// </summary>
    private int _bResult;

    public OwnerCampaignSeason2StageClear(int _battleResult, int _star, int _turnCount, int _dieCount, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("userCampaignSeason2StageClear", _onDelegate)
    {
        this._bResult = _battleResult;
        int expertBooster = 0;
        int eventCheck = 0;
        // Each flag becomes 1 when at least one buff of type 3 or one event of type 3 is counted,
        // and stays 0 otherwise.
        if (UseItemInvenManager.GetBuffCount(3) > 0)
        {
            expertBooster = 1;
        }
        if (EventDateManager.GetEventCountByEventType(3, -1) > 0)
        {
            eventCheck = 1;
        }
        this._requestJson.AddField("battle_result", _battleResult.ToString());
        this._requestJson.AddField("expert_booster", expertBooster.ToString());
        this._requestJson.AddField("event_check", eventCheck.ToString());
        this._requestJson.AddField("campaign_stars", _star.ToString());
        this._requestJson.AddField("turn_count", _turnCount.ToString());
        this._requestJson.AddField("die_count", _dieCount.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                {
                    int level = Convert.ToInt32(base.GetJsonToString(_json, "campaign_level"));
                    int stageNumber = Convert.ToInt32(base.GetJsonToString(_json, "campaign_number"));
                    int stars = Convert.ToInt32(base.GetJsonToString(_json, "campaign_stars"));
                    // Starts at the stars of this run and is raised below to the stored record, so
                    // a weaker replay never lowers the record.
                    int bestStars = stars;
                    int clearGold = Convert.ToInt32(base.GetJsonToString(_json, "clear_gold"));
                    uint clearExp = Convert.ToUInt32(base.GetJsonToString(_json, "clear_exp"));
                    int clearCharExp = Convert.ToInt32(base.GetJsonToString(_json, "clear_char_exp"));
                    WeekBoostData.CrrentWeek = Convert.ToInt32(base.GetJsonToString(_json, "global_week"));
                    // This is read before SetStageClearData below overwrites the stored record.
                    // Reading it afterwards would compare against the value just written.
                    int stageClearStar = UserCampaignManager.GetStageClearStar(this._seasonType, level, stageNumber);
                    if (this._bResult == 1)
                    {
                        int currentStageNumber = UserCampaignManager.GetStageNumber(this._seasonType, level);
                        CampaignModeBattleBasic currentBattle = CampaignModeData.Data(this._seasonType).GetCampaignBattleBasicByNumber(currentStageNumber, false);
                        // Progress advances only when the cleared stage is the player's current
                        // stage at this level and lies within the battle list. Replays of earlier
                        // stages leave currentStageNumber unchanged, and the SetStageNumber call
                        // below writes that same value back.
                        if (currentBattle != null && currentStageNumber == stageNumber && currentStageNumber <= CampaignModeData.Data(this._seasonType).GetBattleListCount())
                        {
                            if (level == 0)
                            {
                                // The tracking event fires only when a level-0 current stage is
                                // cleared.
                                AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CAMPAIGN_CLEAR, (float)currentStageNumber, 0f);
                            }
                            currentStageNumber++;
                            CampaignModeBattleBasic nextBattle = CampaignModeData.Data(this._seasonType).GetCampaignBattleBasicByNumber(currentStageNumber, false);
                            if (nextBattle != null)
                            {
                                // Any pending new-chapter value is cleared whenever a next battle
                                // exists, at any level. A new one is set only on level 0 when the
                                // next battle belongs to another chapter.
                                if (UserCampaignManager.GetCampaignNewChapter(this._seasonType) != 0)
                                {
                                    UserCampaignManager.SetCampaignNewChapter(this._seasonType, 0);
                                }
                                if (level == 0 && currentBattle._chapterIndex != nextBattle._chapterIndex)
                                {
                                    UserCampaignManager.SetCampaignNewChapter(this._seasonType, nextBattle._chapterIndex);
                                }
                                if (level == 0)
                                {
                                    UserCampaignManager.CheckNewSeasonOpen(this._seasonType);
                                }
                            }
                        }
                        if (stageClearStar > bestStars)
                        {
                            bestStars = stageClearStar;
                        }
                        UserCampaignManager.SetStageNumber(this._seasonType, level, currentStageNumber);
                        // The record is stored before the chapter star sum below, so the sum
                        // already includes this stage's best stars.
                        UserCampaignManager.SetStageClearData(this._seasonType, new StageClearData(level, stageNumber, bestStars));
                        int chapterStageNumberByNumber = CampaignModeData.Data(this._seasonType).GetChapterStageNumberByNumber(stageNumber);
                        // The chapter comes from the selected chapter number, not from a lookup of
                        // stageNumber.
                        CampaignModeChapterBasic chapterBasic = CampaignModeData.Data(this._seasonType).GetChapterBasicbyIndex(UserCampaignManager.GetSelectChapterNumber(this._seasonType));
                        // Example: chapter index 3, stage 5 within the chapter and level 1 give
                        // 3*10000+5*100+1 = 30501. The chapter-wide value below for the same
                        // chapter and level is 3*10000+1 = 30001.
                        int missionValue = chapterBasic._index * 10000 + chapterStageNumberByNumber * 100 + level;
                        MissionManager.CompleteMission(91, missionValue, bestStars);
                        int chapterStars = 0;
                        // Sums the stored stars of every battle in the selected chapter at this
                        // level and reports the total as the chapter-wide mission progress.
                        for (int i = 0; i < chapterBasic._campaignModeBattleList.Count; i++)
                        {
                            chapterStars += UserCampaignManager.GetStageClearStar(this._seasonType, level, chapterBasic._campaignModeBattleList[i]._index);
                        }
                        missionValue = chapterBasic._index * 10000 + level;
                        MissionManager.CompleteMission(91, missionValue, chapterStars);
                        MissionManager.CompleteMission(58, stars, 1);
                        MissionManager.CompleteMission(92, 0, 1);
                        MissionManager.CompleteMission(89, stageNumber, 1);
                        MissionManager.CheckPossibleMission();
                        UserCampaignManager.CheckNewHardOpen(this._seasonType, true);
                        IssueManager.CheckCampaignStageNew(this._seasonType);
                    }
                    GameUtil.Log("OwnerCampaignStageClear : " + level + ", " + stageNumber + ", " + bestStars);
                    // Gold, experience and character experience are credited for every result-0
                    // reply, whether the battle was won or not.
                    UserDataManager.UserData.AddGoldByClient(clearGold);
                    UserDataManager.UserData.AddExpByClient(clearExp, false);
                    BattlePlayManager.ResultData.SetCurrency(clearGold, clearExp, clearCharExp, 0, 0);
                    // Reward items are the top-level children with a count field. Each one goes
                    // both into the user's items and into the battle result data shown afterwards.
                    for (int j = 0; j < _json.Count; j++)
                    {
                        JSONObject goodsJson = _json[j];
                        if (goodsJson.GetField("count") != null)
                        {
                            RandomGoodsBasic goods = new RandomGoodsBasic();
                            uint itemIndex = Convert.ToUInt32(base.GetJsonToString(goodsJson, "index"));
                            goods._type = Convert.ToInt32(base.GetJsonToString(goodsJson, "type"));
                            goods._code = Convert.ToInt32(base.GetJsonToString(goodsJson, "code"));
                            goods._count = Convert.ToInt32(base.GetJsonToString(goodsJson, "count"));
                            UserDataManager.AddUserItemByClient(itemIndex, goods._type, goods._code, goods._count, false);
                            BattlePlayManager.ResultData.AddGoodsBasic(goods);
                        }
                    }
                    break;
                }
            case 1:
                // Result 1 leaves progress, currency and items untouched, calls the two handlers
                // and still reaches RequestComplete.
                WebServerModule.instance.ExceptionXigncodeNotMatch();
                BrowndustPluginManager.Instance.OnNotMatch();
                break;
        }
        return base.RequestComplete(result);
    }

    private enum CheckUseType
    {
        NONE,

        USE
    }

    private enum OwnerCampaignSeason2StageClearResult
    {
        OCSCR_XIGNCODE_ERROR = 1
    }
}
