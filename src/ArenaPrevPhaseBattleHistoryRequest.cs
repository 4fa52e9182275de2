using System;

public class ArenaPrevPhaseBattleHistoryRequest : WebRequestBasic
{
	private int _tabIndex;

	public ArenaPrevPhaseBattleHistoryRequest(int _tabIndex, RequestCompleteDelegate _onDelegate)
		: base("arenaPrevPhaseBattleHistory", _onDelegate)
	{
		this._tabIndex = _tabIndex;
		// The last index is used for paging, so a later call continues after entries already
		// loaded.
		_requestJson.AddField("last_index", BattleHistoryManager.GetLastArenaBattleIndex(_tabIndex).ToString());
		_requestJson.AddField("rating_range_type", _tabIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return num;
		}
		// The flag makes the clear happen at most once, on the first entry newer than the stored
		// last index. Older pages append without clearing.
		bool flag = false;
		int i = 0;
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject jSONObject = _json[i];
			if (jSONObject.GetField("battle_index") == null)
			{
				continue;
			}
			// The last index is re-read each loop because inserts may advance it.
			uint lastArenaBattleIndex = BattleHistoryManager.GetLastArenaBattleIndex(_tabIndex);
			uint num2 = Convert.ToUInt32(GetJsonToString(jSONObject, "battle_index"));
			if (!flag && num2 > lastArenaBattleIndex)
			{
				flag = true;
				BattleHistoryManager.ClearArenaPrevPhaseHistoryList(_tabIndex);
			}
			// The prev-phase history has no step type (-1) and no rank (0). Blue and red argument
			// order must match the constructor.
			BattleHistoryManager.InsertArenaPrevPhaseHistory(_tabIndex, new ArenaBattleHistoryBasic(num2, Convert.ToByte(GetJsonToString(jSONObject, "win_team")), Convert.ToInt32(GetJsonToString(jSONObject, "view_count")), -1, Convert.ToUInt32(GetJsonToString(jSONObject, "blue_index")), 0, Convert.ToInt32(GetJsonToString(jSONObject, "blue_rating")), Convert.ToInt32(GetJsonToString(jSONObject, "blue_change_rating")), GetJsonToString(jSONObject, "blue_id"), GetJsonToString(jSONObject, "blue_usable_deck"), Convert.ToInt32(GetJsonToString(jSONObject, "blue_leader_code")), Convert.ToInt32(GetJsonToString(jSONObject, "blue_frame_code")), Convert.ToInt32(GetJsonToString(jSONObject, "blue_costume_code")), Convert.ToUInt32(GetJsonToString(jSONObject, "red_index")), 0, Convert.ToInt32(GetJsonToString(jSONObject, "red_rating")), Convert.ToInt32(GetJsonToString(jSONObject, "red_change_rating")), GetJsonToString(jSONObject, "red_id"), GetJsonToString(jSONObject, "red_usable_deck"), Convert.ToInt32(GetJsonToString(jSONObject, "red_leader_code")), Convert.ToInt32(GetJsonToString(jSONObject, "red_frame_code")), Convert.ToInt32(GetJsonToString(jSONObject, "red_costume_code"))));
		}
		return RequestComplete(num);
	}
}
