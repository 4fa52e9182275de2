/// <summary>
/// Asks the server to start the arena battle in the current match room. On success it seeds
/// PlayRandomManager with the room index and forwards a seed value to the plugin manager when the
/// response has one. A fail or give-up code calls OnEnemyGiveUp, and a start failure calls
/// ArenaBattleStartFailed; both return without RequestComplete.
/// </summary>
public class OwnerArenaBattleStart : WebRequestBasic
{
	public OwnerArenaBattleStart(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("arenaBattleStart", _onDelegate)
	{
		this._requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
	}

    // 응답 파일 파싱.
    public override int OnRequestParse (JSONObject _json)
	{
		int resultCode = System.Convert.ToInt32 ( this.GetJsonToString(_json, "result") );

		switch(resultCode)
		{
		case (int)ArenaBattleStartRequestResult.RESULT_SUCCESS:
			PlayRandomManager.CreateRandom((int)ArenaManager.GetMatchRoomIndex());

			// The seed field is optional; when it is absent, nothing is forwarded.
			if(_json.HasField("xigncode_seed"))
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
			break;
		case (int)ArenaBattleStartRequestResult.RESULT_FAIL:
		case (int)ArenaBattleStartRequestResult.RESULT_GIVEUP:
			//전투 준비가 완료된 상태 상대가 도망침	
			if(ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.OnEnemyGiveUp();
			}
			return resultCode;
		case (int)ArenaBattleStartRequestResult.RESULT_FAIL_START:
			//시작 요청에 실패했다
			if(ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.ArenaBattleStartFailed();
			}
			return resultCode;
		}

		return RequestComplete(resultCode);
	}
}
