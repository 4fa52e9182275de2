/*
 * Asks the server for an observer seat on the tournament match between the two players of a match
 * info. Result 0 completes normally and stores nothing. Result 1 carries the room, the server
 * address and both sides' data, which are stored in ArenaObserverManager before the trigger gets
 * OnCompleteMachingRequest with the observer battle mode. Results 2 to 5 report failure to an
 * active trigger. Every result but 0 returns without calling RequestComplete.
 */
using UnityEngine;

public class ArenaTournamentMatchObserverRequest : WebRequestBasic
{
	private ArenaTournamentMatchInfo _matchInfo;

	private GameObject _objectEventTrigger;

	public ArenaTournamentMatchObserverRequest(int _requestCount, ArenaTournamentMatchInfo _matchInfo, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentMatchObserver", _onDelegate)
	{
		this._matchInfo = _matchInfo;
		this._objectEventTrigger = _objectEventTrigger;
		// Player 1's win count is sent as the step type. The two owner indexes go as one string
		// joined by an asterisk, so 1001 and 1002 become "1001*1002".
		_requestJson.AddField("user_step_type", _matchInfo._player1.WinCount.ToString());
		_requestJson.AddField("group_index", _matchInfo._groupIndex.ToString());
		_requestJson.AddField("arena_match_count", _requestCount.ToString());
		_requestJson.AddField("owner_index_list", $"{_matchInfo._player1.OwnerIndex}*{_matchInfo._player2.OwnerIndex}");
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			break;
		case 1:
		{
			ArenaObserverManager.SetMatchInfo(System.Convert.ToUInt32(GetJsonToString(_json, "room_index")), GetJsonToString(_json, "server_ip"), System.Convert.ToInt32(GetJsonToString(_json, "server_port")));
			// Blue and red are matched to the players by comparing player 1's name with blue_id.
			// On a match player 1 is blue and player 2 red; otherwise the roles swap. Example: if
			// blue_id equals player 2's name, isPlayer1Blue is false, so BlueUserInfo gets player
			// 2's owner index and name, and RedUserInfo gets player 1's.
			bool isPlayer1Blue = _matchInfo._player1.Name.CompareTo(GetJsonToString(_json, "blue_id")) == 0;
			ArenaObserverManager.BlueUserInfo.ParseUsableDeck(GetJsonToString(_json, "blue_usable_deck"));
			ArenaObserverManager.BlueUserInfo.SetInfo((!isPlayer1Blue) ? _matchInfo._player2.OwnerIndex : _matchInfo._player1.OwnerIndex, (!isPlayer1Blue) ? _matchInfo._player2.Name : _matchInfo._player1.Name, System.Convert.ToInt32(GetJsonToString(_json, "blue_rank")), System.Convert.ToInt32(GetJsonToString(_json, "blue_rating")), System.Convert.ToInt16(GetJsonToString(_json, "blue_level")), System.Convert.ToInt32(GetJsonToString(_json, "blue_leader_code")), System.Convert.ToInt32(GetJsonToString(_json, "blue_leader_frame_code")), System.Convert.ToInt32(GetJsonToString(_json, "blue_leader_costume_code")));
			ArenaObserverManager.RedUserInfo.ParseUsableDeck(GetJsonToString(_json, "red_usable_deck"));
			ArenaObserverManager.RedUserInfo.SetInfo((!isPlayer1Blue) ? _matchInfo._player1.OwnerIndex : _matchInfo._player2.OwnerIndex, (!isPlayer1Blue) ? _matchInfo._player1.Name : _matchInfo._player2.Name, System.Convert.ToInt32(GetJsonToString(_json, "red_rank")), System.Convert.ToInt32(GetJsonToString(_json, "red_rating")), System.Convert.ToInt16(GetJsonToString(_json, "red_level")), System.Convert.ToInt32(GetJsonToString(_json, "red_leader_code")), System.Convert.ToInt32(GetJsonToString(_json, "red_leader_frame_code")), System.Convert.ToInt32(GetJsonToString(_json, "red_leader_costume_code")));
			// The matching sound plays on the success path only, just before the trigger is told.
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMatchingOK);
			_objectEventTrigger.SendMessage("OnCompleteMachingRequest", BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER);
			return result;
		}
		case 2:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				// detach_info_type from the reply is passed to the trigger as an int.
				_objectEventTrigger.SendMessage("OnObserverMatchFailed", System.Convert.ToInt32(GetJsonToString(_json, "detach_info_type")));
			}
			return result;
		case 3:
		case 4:
		case 5:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnObserverRequestFailed");
			}
			return result;
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
