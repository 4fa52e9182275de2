/*
 * Clears a tournament give-up with no battle for the current match room and counts it as a win. On
 * result 0 it marks upper-round advance, raises the stored win count, reports mission 88 with the
 * new count, hands battle_result to the trigger, resets both sides' battle character lists and
 * grants each reward child in the reply. Result 1 logs a warning and asks the arena battle manager
 * to drop the server connection. Every nonzero result returns without RequestComplete.
 */
using UnityEngine;

public class ArenaTournamentGiveUpNoneBattleClearRequest : WebRequestBasic
{
	private GameObject _objectEventTrigger;

	public ArenaTournamentGiveUpNoneBattleClearRequest(GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentGiveUpNoneBattleClear", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;
		// The room index is read from ArenaManager when the request is built, so the match room
		// must be set before construction.
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			ArenaTournamentManager.IsUpperRoundAdvance = true;
			ArenaTournamentManager.ArenaTournamentInfo.WinCount++;
			if (ArenaTournamentManager.ArenaTournamentInfo != null)
			{
				MissionManager.CompleteMission(88, ArenaTournamentManager.ArenaTournamentInfo.WinCount, 1);
			}
			int battleResult = System.Convert.ToInt32(GetJsonToString(_json, "battle_result"));
			// battle_result is cast straight to ResultType before it is sent.
			_objectEventTrigger.SendMessage("SetResultType", (ResultType)battleResult);
			BattlePlayManager.GetOwnerPlayData().InitBattleCharList();
			BattlePlayManager.GetEnemyPlayData().InitBattleCharList();
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject itemJson = _json[i];
				// Only children with a count field are treated as reward items. Each is added both
				// to the user's items and to the battle result goods.
				if (itemJson.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint _index = System.Convert.ToUInt32(GetJsonToString(itemJson, "index"));
					randomGoodsBasic._type = System.Convert.ToInt32(GetJsonToString(itemJson, "type"));
					randomGoodsBasic._code = System.Convert.ToInt32(GetJsonToString(itemJson, "code"));
					randomGoodsBasic._count = System.Convert.ToInt32(GetJsonToString(itemJson, "count"));
					UserDataManager.AddUserItemByClient(_index, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					BattlePlayManager.ResultData.AddGoodsBasic(randomGoodsBasic);
				}
			}
			// After the items are added, the currency in the result data is set to all zeros.
			BattlePlayManager.ResultData.SetCurrency(0, 0u, 0, 0, 0);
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
