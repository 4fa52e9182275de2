using UnityEngine;

public class ArenaFriendlyGiveUpRequest : WebRequestBasic
{
	public ArenaFriendlyGiveUpRequest(RequestCompleteDelegate _onDelegate) : base("arenaFriendlyGiveUp", _onDelegate)
	{
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
		// ArenaBattleManager.instance must exist when this is constructed. The current room state
		// is sent as its int value.
		_requestJson.AddField("room_state", ((int)ArenaBattleManager.instance.GetState()).ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
		case 0:
			break;
			
		// Only result 0 completes. The disconnect path and unknown codes return before the
		// callback.
		case 1:  
			// 완료 요청이 왔을떄 이미 상대방이 완료 요청을 했었거나 상대방과의 연결이 끊겼거나 서버의 통신에 문제가 되는 상
			// 황이 발생했을 경우
			if (ArenaBattleManager.instance != null)
				ArenaBattleManager.instance.ExceptionDisconnectServer();
			
			return valueResult;
			
		default:
			return valueResult;
		}
		
		return RequestComplete(valueResult);
	}
}
