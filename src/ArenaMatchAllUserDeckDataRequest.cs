/*
 * Fetches both players' decks for an arena match, sending the room index and the blue and red
 * owner indexes joined as blue*red. On success it parses each side's deck into ArenaBattleManager
 * and stores the returned fixed character counts on the observer user info. It then opens the
 * observer start screen when the team is TEAM_NONE, or refreshes the UI for the given room state
 * and team otherwise. Result 1 records the detach type and signals an enemy give-up.
 */
using System;

public class ArenaMatchAllUserDeckDataRequest : WebRequestBasic
{
	private int _roomState;

	private TeamType _teamType;

	public ArenaMatchAllUserDeckDataRequest(int _roomState, TeamType _teamType, RequestCompleteDelegate _onDelegate)
		: base("arenaMatchAllUserDeckData", _onDelegate)
	{
		this._roomState = _roomState;
		this._teamType = _teamType;
		_requestJson.AddField("room_index", ArenaObserverManager.MatchRoomIndex.ToString());
		_requestJson.AddField("owner_index_list", $"{ArenaObserverManager.BlueUserInfo.OwnerIndex}*{ArenaObserverManager.RedUserInfo.OwnerIndex}");
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			if ((bool)ArenaBattleManager.instance)
			{
				int blueFixedCharCount = ArenaBattleManager.instance.ParseDeck(GetJsonToString(_json, "blue_deck_info"), TeamType.TEAM_BLUE);
				int redFixedCharCount = ArenaBattleManager.instance.ParseDeck(GetJsonToString(_json, "red_deck_info"), TeamType.TEAM_RED);
				if (_teamType != TeamType.TEAM_NONE)
				{
					ArenaBattleManager.instance.UpdateUI((ArenaRoomState)_roomState, _teamType, false);
				}
				ArenaObserverManager.BlueUserInfo.FixedCharCount = blueFixedCharCount;
				ArenaObserverManager.RedUserInfo.FixedCharCount = redFixedCharCount;
				if (_teamType == TeamType.TEAM_NONE)
				{
					ArenaBattleManager.instance.SetObserverStartUI();
				}
				else if (_roomState + 1 == 8)
				{
					// The battle starts only when a real team was given and _roomState is 7, so
					// that 7 + 1 equals 8. Any other state for a team stops after the UI refresh.
					ArenaBattleManager.instance.OnBattleStart();
				}
			}
			break;
		case 1:
			ArenaObserverManager.DetachInfoType = Convert.ToInt32(GetJsonToString(_json, "detach_info_type"));
			if ((bool)ArenaBattleManager.instance)
			{
				ArenaBattleManager.instance.OnEnemyGiveUp();
			}
			return result;
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
