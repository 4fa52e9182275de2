/*
 * Requests a tournament match against a given target owner, sending the caller's win count as step
 * type along with the group index and request count. Result 1 stores the room, team, opponent data
 * and server address in ArenaManager, parses the opponent's usable deck and tells the trigger the
 * match is ready. Result 6 is a walkover that counts as a win, 8 reports a defeat, and 2 to 5, 7,
 * 9 and 10 report failure. Only result 0 reaches RequestComplete.
 */
using UnityEngine;

public class ArenaTournamentMatchRequest : WebRequestBasic
{
	private GameObject _objectEventTrigger;

	public ArenaTournamentMatchRequest(int _winCount, int _groupIndex, int _requestCount, uint _targetOwnerIndex, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentMatch", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("user_step_type", _winCount.ToString());
		_requestJson.AddField("group_index", _groupIndex.ToString());
		_requestJson.AddField("arena_match_count", _requestCount.ToString());
		_requestJson.AddField("target_owner_index", _targetOwnerIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			break;
		case 1:
			// These fields are read with int.Parse, uint.Parse and short.Parse, which throw on an
			// empty or non-numeric string.
			ArenaManager.SetArenaMatchData(uint.Parse(GetJsonToString(_json, "room_index")), (TeamType)int.Parse(GetJsonToString(_json, "owner_team")), uint.Parse(GetJsonToString(_json, "enemy_index")), int.Parse(GetJsonToString(_json, "enemy_rating")), GetJsonToString(_json, "enemy_id"), short.Parse(GetJsonToString(_json, "enemy_level")), int.Parse(GetJsonToString(_json, "enemy_rank")), int.Parse(GetJsonToString(_json, "enemy_leader_code")), int.Parse(GetJsonToString(_json, "leader_frame_code")), GetJsonToString(_json, "server_ip"), int.Parse(GetJsonToString(_json, "server_port")), int.Parse(GetJsonToString(_json, "observer_count")));
			ArenaManager.ParseEnemyUsableDeck(GetJsonToString(_json, "enemy_usable_deck"));
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMatchingOK);
			_objectEventTrigger.SendMessage("OnCompleteMachingRequest", BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT);
			return result;
		case 6:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				// On a walkover the win is counted only when the trigger exists and is active.
				// Upper-round advance is marked, and mission 88 is reported with the raised win
				// count.
				ArenaTournamentManager.IsUpperRoundAdvance = true;
				ArenaTournamentManager.ArenaTournamentInfo.WinCount++;
				if (ArenaTournamentManager.ArenaTournamentInfo != null)
				{
					MissionManager.CompleteMission(88, ArenaTournamentManager.ArenaTournamentInfo.WinCount, 1);
				}
				_objectEventTrigger.SendMessage("OnMatchWalkOver");
			}
			return result;
		case 2:
		case 3:
		case 4:
		case 5:
		case 7:
		case 9:
		case 10:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			return result;
		case 8:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				// OnMatchDefeat is sent only to an existing, active trigger.
				_objectEventTrigger.SendMessage("OnMatchDefeat");
			}
			return result;
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
