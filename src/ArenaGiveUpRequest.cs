/*
 * Sends a give-up call carrying the match room index and the current arena battle state as an
 * integer. Result 0 completes the request, result 1 disconnects the live arena battle if one
 * exists, and other codes are returned without completing.
 */
using System;

public class ArenaGiveUpRequest : WebRequestBasic
{
	public ArenaGiveUpRequest(RequestCompleteDelegate _onDelegate)
		: base("arenaGiveUp", _onDelegate)
	{
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
		_requestJson.AddField("room_state", ((int)ArenaBattleManager.instance.GetState()).ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			break;
		case 1:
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
