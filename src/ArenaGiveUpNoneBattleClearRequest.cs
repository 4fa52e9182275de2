using System;
using UnityEngine;

public class ArenaGiveUpNoneBattleClearRequest : WebRequestBasic
{
	private GameObject _objectEventTrigger;

	public ArenaGiveUpNoneBattleClearRequest(GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("arenaGiveUpNoneBattleClear", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		// Only result 0 reaches RequestComplete. The other codes return early without invoking the
		// completion delegate.
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
		{
			int value = Convert.ToInt32(GetJsonToString(_json, "battle_result"));
			int value2 = Convert.ToInt32(GetJsonToString(_json, "user_rating"));
			int value3 = Convert.ToInt32(GetJsonToString(_json, "user_rank"));
			// The rating delta is taken before SetArenaRating overwrites the stored rating.
			// Example: stored 1500, server 1520, so the increase is 20. Swapping these calls would
			// always give 0.
			ArenaManager.SetIncreaseRating(value2 - ArenaManager.GetArenaRating());
			ArenaManager.SetArenaRank(value3);
			ArenaManager.SetArenaRating(value2);
			ArenaManager.SetWinCountAddByClient();
			// The battle_result integer is cast straight to ResultType, so the server codes must
			// match that enum's values.
			_objectEventTrigger.SendMessage("SetResultType", (ResultType)value);
			BattlePlayManager.GetOwnerPlayData().InitBattleCharList();
			BattlePlayManager.GetEnemyPlayData().InitBattleCharList();
			int num2 = Convert.ToInt32(GetJsonToString(_json, "daily_reward_gold"));
			// Each daily reward is added only when positive, so a zero or missing amount never
			// touches the balance.
			if (num2 > 0)
			{
				UserDataManager.UserData.AddGoldByClient(num2);
			}
			int num3 = Convert.ToInt32(GetJsonToString(_json, "daily_reward_jewelry"));
			if (num3 > 0)
			{
				UserDataManager.UserData.AddJewelryByClient(num3);
			}
			int num4 = Convert.ToInt32(GetJsonToString(_json, "daily_reward_honor"));
			if (num4 > 0)
			{
				UserDataManager.UserData.AddHonorPointByClient(num4);
			}
			// The result screen gets the same gold, honor and jewelry amounts, including zeros.
			BattlePlayManager.ResultData.SetCurrency(num2, 0u, 0, num4, num3);
			// Any child object with a "count" field is an item reward. It is added to the
			// inventory and to the result goods list.
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jSONObject = _json[i];
				if (jSONObject.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint userItemIndex = Convert.ToUInt32(GetJsonToString(jSONObject, "index"));
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(jSONObject, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(jSONObject, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(jSONObject, "count"));
					UserDataManager.AddUserItemByClient(userItemIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count);
					BattlePlayManager.ResultData.AddGoodsBasic(randomGoodsBasic);
				}
			}
			MissionManager.CompleteMission(MissionActionType.MAT_ARENA_COUNT, 0, 1);
			break;
		}
		// A missing give-up record makes the client drop its arena server connection. The request
		// does not complete, so the delegate is not called.
		case 1:
			GameUtil.LogWarning("ArenaGiveUpNoneBattleClearRequest : AGNBCR_NOT_FIND_GIVEUP_INFO");
			if ((bool)ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.ExceptionDisconnectServer();
			}
			return num;
		default:
			return num;
		}
		return RequestComplete(num);
	}
}
