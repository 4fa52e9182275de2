/*
 * Reports a finished friendly arena battle's result for the current match room. On result 0 the
 * server's battle_result is sent through SendMessage to the stored GameObject as a ResultType, and
 * the result currencies are zeroed. Result 1 calls the mismatch handlers on the web module and the
 * plugin manager. Every result then reaches RequestComplete.
 */
using UnityEngine;

public class ArenaFriendlyBattleClearRequest : WebRequestBasic
{	
	private GameObject _obj;

	public ArenaFriendlyBattleClearRequest(int _battleResult, GameObject _object, RequestCompleteDelegate _onDelegate) : base("arenaFriendlyBattleClear", _onDelegate)
	{
		_obj = _object;
		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
		case 0:
			int battleResult = System.Convert.ToInt32(GetJsonToString(_json, "battle_result"));
			_obj.SendMessage("SetResultType", (ResultType)battleResult);
			BattlePlayManager.ResultData.SetCurrency(0, 0, 0, 0, 0);
			break;

        case 1:
            WebServerModule.instance.ExceptionXigncodeNotMatch();
            BrowndustPluginManager.Instance.OnNotMatch();
            break;        
		}
		
		return RequestComplete(valueResult);
	}
}
