/*
 * Starts a tournament arena battle for the current match room. On result 0 it creates the play
 * random source from the room index and forwards the seed field to BrowndustPluginManager when
 * present, then completes. Result 1 reports an enemy give-up and result 2 a failed start, each
 * only if an arena battle manager exists, and neither completes the request.
 */
using System;

public class ArenaTournamentBattleStartRequest : WebRequestBasic
{
	public ArenaTournamentBattleStartRequest(RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentBattleStart", _onDelegate)
	{
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
			PlayRandomManager.CreateRandom((int)ArenaManager.GetMatchRoomIndex());
			if (_json.HasField("xigncode_seed"))
			{
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
			}
			break;
		case 1:
			if ((bool)ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.OnEnemyGiveUp();
			}
			return num;
		case 2:
			if ((bool)ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.ArenaBattleStartFailed();
			}
			return num;
		default:
			return num;
		}
		return RequestComplete(num);
	}
}
