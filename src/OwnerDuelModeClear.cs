/*
 * Reports a duel result and applies the server's rating change, counters and rewards. The
 * GameObject passed in receives the final ResultType through SendMessage.
 * BattlePlayManager.ResultData collects the honor points and items for the result screen. Result 1
 * goes to the mismatch handlers.
 */
using System;
using UnityEngine;

public class OwnerDuelModeClear : WebRequestBasic
{
	private GameObject _obj;

	public OwnerDuelModeClear(int _battleResult, GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("duelBattleClear", _onDelegate)
	{
		// event_check is 1 while any event of type 3 is active, the same flag the campaign clear
		// sends.
		int eventCheck = 0;
		if (EventDateManager.GetEventCountByEventType(3) > 0)
		{
			eventCheck = 1;
		}
		_obj = _object;
		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("event_check", eventCheck.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			int battleResult = System.Convert.ToInt32(GetJsonToString(_json, "battle_result"));
			int honorPoint = System.Convert.ToInt32(GetJsonToString(_json, "honor_point"));
			int changeRating = System.Convert.ToInt32(GetJsonToString(_json, "change_rating"));
			int ownerTeam = (int)BattlePlayManager.GetOwnerTeam();
			// The reply's battle_result is compared with the owner team's enum value, and a match
			// is a win. A change_rating of 12 becomes +12 on a win and -12 on a loss.
			if (ownerTeam == battleResult)
			{
				DuelModeManager.SetIncreaseRating(changeRating);
				DuelModeManager.SetDuelWeekAttackWinCount(DuelModeManager.GetDuelWeekAttackWinCount() + 1);
				DuelModeManager.SetDuelTotalAttackWinCount(DuelModeManager.GetDuelTotalAttackWinCount() + 1);
			}
			else
			{
				DuelModeManager.SetIncreaseRating(-changeRating);
				DuelModeManager.SetDuelWeekAttackLoseCount(DuelModeManager.GetDuelWeekAttackLoseCount() + 1);
				DuelModeManager.SetDuelTotalAttackLoseCount(DuelModeManager.GetDuelTotalAttackLoseCount() + 1);
			}
			// Attack counts are incremented locally, while defence counts are replaced by the
			// server's totals.
			DuelModeManager.SetDuelTotalDefenceWinCount(System.Convert.ToInt32(GetJsonToString(_json, "duel_total_defence_win_count")));
			DuelModeManager.SetDuelTotalDefenceLoseCount(System.Convert.ToInt32(GetJsonToString(_json, "duel_total_defence_lose_count")));
			// Reads the increase set just above, so this line must stay after SetIncreaseRating. A
			// rating of 1500 with +12 becomes 1512.
			DuelModeManager.SetDuelRating(DuelModeManager.GetDuelRating() + DuelModeManager.GetIncreaseRating());
			DuelModeManager.CreateCurrentDuelTierIndex();
			_obj.SendMessage("SetResultType", (ResultType)battleResult);
			BattlePlayManager.ResultData.SetCurrency(0, 0u, 0, honorPoint, 0);
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject itemJson = _json[i];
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
			// Mission 55 is credited for every successfully reported duel, won or lost.
			MissionManager.CompleteMission(55, 0, 1);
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
