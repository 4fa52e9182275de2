/*
 * Tells the server that the current match room is starting a friendly battle. Results 1 to 3
 * notify ArenaBattleManager, if one exists, and return early. Only result 0 and unlisted codes
 * reach RequestComplete.
 */
using UnityEngine;

public class ArenaFriendlyBattleStartRequest : WebRequestBasic
{
	public ArenaFriendlyBattleStartRequest(RequestCompleteDelegate _onDelegate) : base("arenaFriendlyBattleStart", _onDelegate)
	{
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
		case 0:
			// The room index, cast to int, is passed to PlayRandomManager.CreateRandom. The seed
			// string is forwarded to the plugin manager only when the reply carries it.
			PlayRandomManager.CreateRandom((int)ArenaManager.GetMatchRoomIndex());
			
            if (_json.HasField("xigncode_seed") == true)
            {
                BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
            }
			break;
			
		case 1:
		case 2:
            // 1. 상대가 접속을 종료했다. 
            // 2. 그 외 어떤 사유로 인해 Start 단계가 되지 않았다.
            if (ArenaBattleManager.instance != null)
                ArenaBattleManager.instance.OnEnemyGiveUp();
			return valueResult;

		case 3:
			// 실패했다.
			if(ArenaBattleManager.instance != null)
				ArenaBattleManager.instance.ArenaBattleStartFailed();
			return valueResult;
		}

		return RequestComplete(valueResult);
	}
}
