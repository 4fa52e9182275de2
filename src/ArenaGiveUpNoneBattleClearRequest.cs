/*
 * Sends the arena give-up-without-battle clear call for the current match room and applies the
 * server's outcome on the client. The constructor keeps the event-trigger object and adds the room
 * index. On result 0, OnRequestParse updates rating, rank and win count in ArenaManager, tells the
 * trigger object the result type and resets both sides' battle character lists. It then grants the
 * daily currency and item rewards, records them in BattlePlayManager.ResultData and advances the
 * arena-count mission. Only result 0 reaches RequestComplete, and result 1 disconnects the arena
 * battle if one exists.
 */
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
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			int battleResult = Convert.ToInt32(GetJsonToString(_json, "battle_result"));
			int userRating = Convert.ToInt32(GetJsonToString(_json, "user_rating"));
			int userRank = Convert.ToInt32(GetJsonToString(_json, "user_rank"));
			// The gain must be computed before SetArenaRating overwrites the stored rating. With
			// 1500 stored and a user_rating of 1520 it records 20, and a lower server rating gives
			// a negative value.
			ArenaManager.SetIncreaseRating(userRating - ArenaManager.GetArenaRating());
			ArenaManager.SetArenaRank(userRank);
			ArenaManager.SetArenaRating(userRating);
			ArenaManager.SetWinCountAddByClient();
			_objectEventTrigger.SendMessage("SetResultType", (ResultType)battleResult);
			BattlePlayManager.GetOwnerPlayData().InitBattleCharList();
			BattlePlayManager.GetEnemyPlayData().InitBattleCharList();
			// Each currency is added to the user only when it is positive, but the raw values,
			// including zero or negative ones, are still passed to SetCurrency below.
			int rewardGold = Convert.ToInt32(GetJsonToString(_json, "daily_reward_gold"));
			if (rewardGold > 0)
			{
				UserDataManager.UserData.AddGoldByClient(rewardGold);
			}
			int rewardJewelry = Convert.ToInt32(GetJsonToString(_json, "daily_reward_jewelry"));
			if (rewardJewelry > 0)
			{
				UserDataManager.UserData.AddJewelryByClient(rewardJewelry);
			}
			int rewardHonor = Convert.ToInt32(GetJsonToString(_json, "daily_reward_honor"));
			if (rewardHonor > 0)
			{
				UserDataManager.UserData.AddHonorPointByClient(rewardHonor);
			}
			BattlePlayManager.ResultData.SetCurrency(rewardGold, 0u, 0, rewardHonor, rewardJewelry);
			// Any child of the response that has a count field is treated as a reward item: it is
			// added to the inventory under its index and listed in the result data. Children
			// without that field are skipped.
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jsonItem = _json[i];
				if (jsonItem.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint userItemIndex = Convert.ToUInt32(GetJsonToString(jsonItem, "index"));
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(jsonItem, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(jsonItem, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(jsonItem, "count"));
					UserDataManager.AddUserItemByClient(userItemIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count);
					BattlePlayManager.ResultData.AddGoodsBasic(randomGoodsBasic);
				}
			}
			MissionManager.CompleteMission(MissionActionType.MAT_ARENA_COUNT, 0, 1);
			break;
		}
		case 1:
			GameUtil.LogWarning("ArenaGiveUpNoneBattleClearRequest : AGNBCR_NOT_FIND_GIVEUP_INFO");
			if ((bool)ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.ExceptionDisconnectServer();
			}
			return result;
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
