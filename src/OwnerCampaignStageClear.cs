/*
 * Sends a campaign stage result with its star, turn and death counts and two flags, then applies
 * the server's reply to local state. The constructor fills the request, and OnRequestParse handles
 * the reply. On result 0, a win moves campaign progress forward, keeps the best star count and
 * credits missions. Any result-0 reply, won or lost, then adds gold, exp and listed items to both
 * the user data and the battle result screen. Result 1 goes to the mismatch handlers, and every
 * result finally reaches RequestComplete.
 */
using UnityEngine;

public class OwnerCampaignStageClear : WebRequestBasic
{
	private enum OwnerCampaignStageClearResult
	{
		OCSCR_XIGNCODE_ERROR = 1
	}

	/// <summary>
	/// Kept from the constructor because the reply handler only advances progress and fires
	/// missions when this equals 1.
	/// </summary>
	private int _bResult;

	private int _seasonType;

	public OwnerCampaignStageClear(int _battleResult, int _star, int _turnCount, int _dieCount, RequestCompleteDelegate _onDelegate)
		: base("userCampaignStageClear", _onDelegate)
	{
		_bResult = _battleResult;
		int expertBooster = 0;
		int eventCheck = 0;
		// Each flag is sent as 0 or 1. Any buff of type 3 sets expert_booster, and any active
		// event of type 3 sets event_check; counts above one still send 1.
		if (UseItemInvenManager.GetBuffCount(3) > 0)
		{
			expertBooster = 1;
		}
		if (EventDateManager.GetEventCountByEventType(3) > 0)
		{
			eventCheck = 1;
		}
		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("expert_booster", expertBooster.ToString());
		_requestJson.AddField("event_check", eventCheck.ToString());
		_requestJson.AddField("campaign_stars", _star.ToString());
		_requestJson.AddField("turn_count", _turnCount.ToString());
		_requestJson.AddField("die_count", _dieCount.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			int campaignLevel = System.Convert.ToInt32(GetJsonToString(_json, "campaign_level"));
			int campaignNumber = System.Convert.ToInt32(GetJsonToString(_json, "campaign_number"));
			int campaignStars = System.Convert.ToInt32(GetJsonToString(_json, "campaign_stars"));
			int clearStars = campaignStars;
			int clearGold = System.Convert.ToInt32(GetJsonToString(_json, "clear_gold"));
			uint clearExp = System.Convert.ToUInt32(GetJsonToString(_json, "clear_exp"));
			int clearCharExp = System.Convert.ToInt32(GetJsonToString(_json, "clear_char_exp"));
			WeekBoostData.CrrentWeek = System.Convert.ToInt32(GetJsonToString(_json, "global_week"));
			int stageClearStar = UserCampaignManager.GetStageClearStar(_seasonType, campaignLevel, campaignNumber);
			if (_bResult == 1)
			{
				// stageNumber is the player's progress stage for this level and only moves when
				// the cleared stage equals it. Replaying stage 3 while progress is 5 writes 5 back
				// unchanged at the SetStageNumber call below.
				int stageNumber = UserCampaignManager.GetStageNumber(_seasonType, campaignLevel);
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(_seasonType).GetCampaignBattleBasicByNumber(stageNumber);
				if (campaignBattleBasicByNumber != null && stageNumber == campaignNumber)
				{
					if (stageNumber <= CampaignModeData.Data(_seasonType).GetBattleListCount())
					{
						if (campaignLevel == 0)
						{
							AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CAMPAIGN_CLEAR, stageNumber);
						}
						// Progress advances even past the last stage. The new-chapter and season
						// checks below need the next stage's data, so they are skipped at the end
						// of the list.
						stageNumber++;
						CampaignModeBattleBasic campaignBattleBasicByNumber2 = CampaignModeData.Data(_seasonType).GetCampaignBattleBasicByNumber(stageNumber);
						if (campaignBattleBasicByNumber2 != null)
						{
							// The new-chapter marker is cleared first and then set only when a
							// level-0 clear crosses into a different chapter. For example,
							// clearing the last stage of chapter 2 sets it to the next stage's
							// chapter index.
							if (UserCampaignManager.GetCampaignNewChapter(_seasonType) != 0)
							{
								UserCampaignManager.SetCampaignNewChapter(_seasonType, 0);
							}
							if (campaignLevel == 0 && campaignBattleBasicByNumber._chapterIndex != campaignBattleBasicByNumber2._chapterIndex)
							{
								UserCampaignManager.SetCampaignNewChapter(_seasonType, campaignBattleBasicByNumber2._chapterIndex);
							}
							if (campaignLevel == 0)
							{
								UserCampaignManager.CheckNewSeasonOpen(_seasonType);
							}
						}
						SpecialModeData.UpdateNewSpecialModeStage();
						IssueManager.UpdateLobbyMenuNewOpenState();
					}
					if (campaignLevel == 0)
					{
						IssueManager.CheckActiveReviewAlarm(campaignNumber);
					}
				}
				// Stored stars keep the best result, so a 3-star stage replayed for 2 stars stays
				// at 3. The mission 58 call below still uses the server's raw campaign_stars.
				if (stageClearStar > clearStars)
				{
					clearStars = stageClearStar;
				}
				UserCampaignManager.SetStageNumber(_seasonType, campaignLevel, stageNumber);
				UserCampaignManager.SetStageClearData(_seasonType, new StageClearData(campaignLevel, campaignNumber, clearStars));
				int chapterStageNumberByNumber = CampaignModeData.Data(_seasonType).GetChapterStageNumberByNumber(campaignNumber);
				CampaignModeChapterBasic chapterBasicbyIndex = CampaignModeData.Data(_seasonType).GetChapterBasicbyIndex(UserCampaignManager.GetSelectChapterNumber(_seasonType));
				// Packs chapter, stage-within-chapter and level into one key. Chapter index 3,
				// stage 7 and level 1 give 3*10000 + 7*100 + 1 = 30701.
				int missionValue = chapterBasicbyIndex._index * 10000 + chapterStageNumberByNumber * 100 + campaignLevel;
				MissionManager.CompleteMission(35, missionValue, clearStars);
				// Sums stored stars over every battle of the selected chapter after this clear is
				// saved, so the total includes the new best. Its key drops the stage part, so the
				// example above becomes 30001.
				int chapterStars = 0;
				for (int i = 0; i < chapterBasicbyIndex._campaignModeBattleList.Count; i++)
				{
					chapterStars += UserCampaignManager.GetStageClearStar(_seasonType, campaignLevel, chapterBasicbyIndex._campaignModeBattleList[i]._index);
				}
				missionValue = chapterBasicbyIndex._index * 10000 + campaignLevel;
				MissionManager.CompleteMission(35, missionValue, chapterStars);
				MissionManager.CompleteMission(58, campaignStars, 1);
				MissionManager.CompleteMission(92, 0, 1);
				MissionManager.CompleteMission(1, campaignNumber);
				MissionManager.CheckPossibleMission();
				UserCampaignManager.CheckNewHardOpen(_seasonType, true);
				IssueManager.CheckCampaignStageNew(_seasonType);
			}
			// The gold, exp and item steps below run for any result-0 reply, whether the battle
			// was won or lost.
			GameUtil.Log("OwnerCampaignStageClear : " + campaignLevel + ", " + campaignNumber + ", " + clearStars);
			UserDataManager.UserData.AddGoldByClient(clearGold);
			UserDataManager.UserData.AddExpByClient(clearExp);
			BattlePlayManager.ResultData.SetCurrency(clearGold, clearExp, clearCharExp);
			// Every top-level child of the reply that has a count field is treated as a reward
			// item; scalar fields are skipped.
			for (int j = 0; j < _json.Count; j++)
			{
				JSONObject itemJson = _json[j];
				if (itemJson.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint itemIndex = System.Convert.ToUInt32(GetJsonToString(itemJson, "index"));
					randomGoodsBasic._type = System.Convert.ToInt32(GetJsonToString(itemJson, "type"));
					randomGoodsBasic._code = System.Convert.ToInt32(GetJsonToString(itemJson, "code"));
					randomGoodsBasic._count = System.Convert.ToInt32(GetJsonToString(itemJson, "count"));
					UserDataManager.AddUserItemByClient(itemIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					BattlePlayManager.ResultData.AddGoodsBasic(randomGoodsBasic);
				}
			}
			break;
		}
		case 1:
			WebServerModule.instance.ExceptionXigncodeNotMatch();
			BrowndustPluginManager.Instance.OnNotMatch();
			break;
		}
		return RequestComplete(result);
	}
}
