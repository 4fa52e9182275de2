/*
 * Clears a friendly arena match in the current room that was given up before any battle took
 * place. On result 0 the returned battle_result is sent to the trigger object through SendMessage,
 * and both sides' battle character lists are reset.
 */
using UnityEngine;

public class ArenaFriendlyGiveUpNoneBattleClearRequest : WebRequestBasic
{	
	private GameObject _objectEventTrigger;

	public ArenaFriendlyGiveUpNoneBattleClearRequest(GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate) : base("arenaFriendlyGiveUpNoneBattleClear", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
		case 0:
			int battleResult = System.Convert.ToInt32(GetJsonToString(_json, "battle_result"));
			_objectEventTrigger.SendMessage("SetResultType", (ResultType)battleResult);
			BattlePlayManager.GetOwnerPlayData().InitBattleCharList();
			BattlePlayManager.GetEnemyPlayData().InitBattleCharList();
			break;
			
		case 1:
			// Result 1 logs a warning and reports a server disconnect. It and every other non-zero
			// result return without calling RequestComplete.
			GameUtil.LogWarning("ArenaGiveUpNoneBattleClearRequest : AGNBCR_NOT_FIND_GIVEUP_INFO");
			
			if (ArenaBattleManager.instance != null)
				ArenaBattleManager.instance.ExceptionDisconnectServer();
			
			return valueResult; 
			
		default:
			return valueResult;
		}
		
		// Only result 0 reaches this call.
		return RequestComplete(valueResult);
	}
}
