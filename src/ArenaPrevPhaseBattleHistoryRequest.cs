/*
 * Pages in arena battle history from the previous phase for one rating-range tab. The constructor
 * sends the tab's last known battle index and the tab itself as rating_range_type. The parser
 * turns each history child into an ArenaBattleHistoryBasic and inserts it into
 * BattleHistoryManager under the same tab. A non-zero result returns at once without
 * RequestComplete.
 */
using System;

public class ArenaPrevPhaseBattleHistoryRequest : WebRequestBasic
{
	/// <summary>
	/// The tab both selects the server range and keys every BattleHistoryManager call in the parse,
	/// so the request and the stored list stay matched.
	/// </summary>
	private int _tabIndex;

	public ArenaPrevPhaseBattleHistoryRequest(int _tabIndex, RequestCompleteDelegate _onDelegate)
		: base("arenaPrevPhaseBattleHistory", _onDelegate)
	{
		this._tabIndex = _tabIndex;
		_requestJson.AddField("last_index", BattleHistoryManager.GetLastArenaBattleIndex(_tabIndex).ToString());
		_requestJson.AddField("rating_range_type", _tabIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return result;
		}
		// The isCleared flag makes the clear happen at most once, on the first entry newer than the stored
		// last index. Older pages append without clearing.
		bool isCleared = false;
		int i = 0;
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject jsonHistory = _json[i];
			// Children without a battle_index field are not history entries and are skipped.
			if (jsonHistory.GetField("battle_index") == null)
			{
				continue;
			}
			uint lastArenaBattleIndex = BattleHistoryManager.GetLastArenaBattleIndex(_tabIndex);
			uint battleIndex = Convert.ToUInt32(GetJsonToString(jsonHistory, "battle_index"));
			// For example, with 100 stored as the last index, entries 105 and 103 clear the list
			// once at 105 and then insert both. A page holding only 98 and 95 inserts them without
			// clearing.
			if (!isCleared && battleIndex > lastArenaBattleIndex)
			{
				isCleared = true;
				BattleHistoryManager.ClearArenaPrevPhaseHistoryList(_tabIndex);
			}
			// Values come straight from the entry fields in blue-then-red order. The -1 and the
			// two 0 arguments are fixed and are not read from the response.
			BattleHistoryManager.InsertArenaPrevPhaseHistory(_tabIndex, new ArenaBattleHistoryBasic(battleIndex, Convert.ToByte(GetJsonToString(jsonHistory, "win_team")), Convert.ToInt32(GetJsonToString(jsonHistory, "view_count")), -1, Convert.ToUInt32(GetJsonToString(jsonHistory, "blue_index")), 0, Convert.ToInt32(GetJsonToString(jsonHistory, "blue_rating")), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_change_rating")), GetJsonToString(jsonHistory, "blue_id"), GetJsonToString(jsonHistory, "blue_usable_deck"), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_leader_code")), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_frame_code")), Convert.ToInt32(GetJsonToString(jsonHistory, "blue_costume_code")), Convert.ToUInt32(GetJsonToString(jsonHistory, "red_index")), 0, Convert.ToInt32(GetJsonToString(jsonHistory, "red_rating")), Convert.ToInt32(GetJsonToString(jsonHistory, "red_change_rating")), GetJsonToString(jsonHistory, "red_id"), GetJsonToString(jsonHistory, "red_usable_deck"), Convert.ToInt32(GetJsonToString(jsonHistory, "red_leader_code")), Convert.ToInt32(GetJsonToString(jsonHistory, "red_frame_code")), Convert.ToInt32(GetJsonToString(jsonHistory, "red_costume_code"))));
		}
		return RequestComplete(result);
	}
}
