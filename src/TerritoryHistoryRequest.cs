using System;

public class TerritoryHistoryRequest : WebRequestBasic
{
	/// <summary>
	/// _lastIndex is sent as the paging point for the history page to fetch.
	/// </summary>
	public TerritoryHistoryRequest(uint _lastIndex, RequestCompleteDelegate _onDelegate)
		: base("selectTerritoryBattleHistory", _onDelegate)
	{
		_requestJson.AddField("last_index", _lastIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num == 0)
		{
			int i = 0;
			for (int count = _json.Count; i < count; i++)
			{
				JSONObject jSONObject = _json[i];
				// Children with "battle_index" are history rows; expired rows are removed after
				// all are inserted.
				if (jSONObject.GetField("battle_index") != null)
				{
					TerritorialHistoryManager.InsertHistory(new TerritoryHistoryBasic(Convert.ToUInt32(GetJsonToString(jSONObject, "battle_index")), Convert.ToInt32(GetJsonToString(jSONObject, "object_index")), Convert.ToInt32(GetJsonToString(jSONObject, "revenge_flag")), Convert.ToInt32(GetJsonToString(jSONObject, "battle_looted_count")), Convert.ToUInt32(GetJsonToString(jSONObject, "date")), Convert.ToByte(GetJsonToString(jSONObject, "win_team")), Convert.ToByte(GetJsonToString(jSONObject, "territory_stars")), Convert.ToUInt32(GetJsonToString(jSONObject, "blue_index")), GetJsonToString(jSONObject, "blue_id"), Convert.ToInt16(GetJsonToString(jSONObject, "blue_level")), Convert.ToUInt32(GetJsonToString(jSONObject, "red_index")), GetJsonToString(jSONObject, "red_id"), Convert.ToInt16(GetJsonToString(jSONObject, "red_level"))));
				}
			}
			TerritorialHistoryManager.CheckForRemoveExpireLogData();
		}
		// The login-update flag is cleared whatever the result, so a failed login load is not
		// retried through this flag.
		if (TerritorialHistoryManager._isLoginUpdate)
		{
			TerritorialHistoryManager._isLoginUpdate = false;
		}
		return RequestComplete(num);
	}
}
