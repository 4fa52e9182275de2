/*
 * Fetches one tab's tournament battle history, paging after the last battle index stored for that
 * tab. A non-zero result returns at once without completing. Otherwise each reply child that has a
 * battle_index becomes an ArenaBattleHistoryBasic built from the blue and red fields and is
 * inserted into that tab's list. Then the request completes.
 */
using System;

public class ArenaTournamentBattleHistoryRequest : WebRequestBasic
{
	/// <summary>
	/// This index selects the stored list on both the read in the constructor and the inserts in
	/// OnRequestParse.
	/// </summary>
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
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// On failure nothing is inserted and the completion delegate is not called.
		if (result != 0)
		{
			return result;
		}
		int i = 0;
		// The child count is read once, before any insert.
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject jsonHistory = _json[i];
			if (jsonHistory.GetField("battle_index") == null)
			{
				// Top-level fields such as result have no battle_index and are passed over here.
				continue;
			}
			// Unlike the prev-phase list, nothing is cleared here. Entries are always inserted,
			// with rank set and change rating 0.
			BattleHistoryManager.InsertArenaTournamentHistory(_tabIndex, new ArenaBattleHistoryBasic(Convert.ToUInt32(GetJsonToString(jsonHistory, "battle_index")), Convert.ToByte(GetJsonToString(jsonHistory, "win_team")), Convert.ToInt32(GetJsonToString(jsonHistory, "view_count")), Convert.ToInt32(GetJsonToString(jsonHistory, "step_type")), Convert.ToUInt32(GetJsonToString(jsonHistory, "blue_index")), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_rank")), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_rating")), 0, GetJsonToString(jsonHistory, "blue_id"), GetJsonToString(jsonHistory, "blue_usable_deck"), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_leader_code")), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_frame_code")), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_costume_code")), Convert.ToUInt32(GetJsonToString(jsonHistory, "red_index")), Convert.ToInt32(GetJsonToString(jsonHistory, "red_rank")), Convert.ToInt32(GetJsonToString(jsonHistory, "red_rating")), 0, GetJsonToString(jsonHistory, "red_id"), GetJsonToString(jsonHistory, "red_usable_deck"), Convert.ToInt32(GetJsonToString(jsonHistory, "red_leader_code")), Convert.ToInt32(GetJsonToString(jsonHistory, "red_frame_code")), Convert.ToInt32(GetJsonToString(jsonHistory, "red_costume_code"))));
		}
		// Also reached when the reply holds no entries, so an empty page still completes with 0.
		return RequestComplete(result);
	}
}
