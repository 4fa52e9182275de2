using System;

public class ArenaTournamentBattleHistoryRequest : WebRequestBasic
{
	private int _tabIndex;

	public ArenaTournamentBattleHistoryRequest(int _tabIndex, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentBattleHistory", _onDelegate)
	{
		this._tabIndex = _tabIndex;
		// The step type doubles as the tab index, so each tab pages its own history.
		_requestJson.AddField("last_index", BattleHistoryManager.GetLastTournamentBattleIndex(_tabIndex).ToString());
		_requestJson.AddField("step_type", _tabIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return num;
		}
		int i = 0;
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject jSONObject = _json[i];
			if (jSONObject.GetField("battle_index") == null)
			{
				continue;
			}
			// Unlike the prev-phase list, nothing is cleared here. Entries are always inserted,
			// with rank set and change rating 0.
			BattleHistoryManager.InsertArenaTournamentHistory(_tabIndex, new ArenaBattleHistoryBasic(Convert.ToUInt32(GetJsonToString(jSONObject, "battle_index")), Convert.ToByte(GetJsonToString(jSONObject, "win_team")), Convert.ToInt32(GetJsonToString(jSONObject, "view_count")), Convert.ToInt32(GetJsonToString(jSONObject, "step_type")), Convert.ToUInt32(GetJsonToString(jSONObject, "blue_index")), Convert.ToInt32(GetJsonToString(jSONObject, "blue_rank")), Convert.ToInt32(GetJsonToString(jSONObject, "blue_rating")), 0, GetJsonToString(jSONObject, "blue_id"), GetJsonToString(jSONObject, "blue_usable_deck"), Convert.ToInt32(GetJsonToString(jSONObject, "blue_leader_code")), Convert.ToInt32(GetJsonToString(jSONObject, "blue_frame_code")), Convert.ToInt32(GetJsonToString(jSONObject, "blue_costume_code")), Convert.ToUInt32(GetJsonToString(jSONObject, "red_index")), Convert.ToInt32(GetJsonToString(jSONObject, "red_rank")), Convert.ToInt32(GetJsonToString(jSONObject, "red_rating")), 0, GetJsonToString(jSONObject, "red_id"), GetJsonToString(jSONObject, "red_usable_deck"), Convert.ToInt32(GetJsonToString(jSONObject, "red_leader_code")), Convert.ToInt32(GetJsonToString(jSONObject, "red_frame_code")), Convert.ToInt32(GetJsonToString(jSONObject, "red_costume_code"))));
		}
		return RequestComplete(num);
	}
}
