/*
 * Fetches territory battle history, sending the last index already held. On success, each child
 * entry with a battle index becomes a history record inserted into TerritorialHistoryManager, and
 * expired entries are removed afterwards. The login-update flag is cleared whatever the result,
 * and every code ends in RequestComplete.
 */
using System;

public class TerritoryHistoryRequest : WebRequestBasic
{
	public TerritoryHistoryRequest(uint _lastIndex, RequestCompleteDelegate _onDelegate)
		: base("selectTerritoryBattleHistory", _onDelegate)
	{
		_requestJson.AddField("last_index", _lastIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			int i = 0;
			for (int count = _json.Count; i < count; i++)
			{
				JSONObject jsonHistory = _json[i];
				if (jsonHistory.GetField("battle_index") != null)
				{
					// Fields parse as uint, int, byte or short, and a value out of range for its
					// type makes Convert throw an OverflowException.
					TerritorialHistoryManager.InsertHistory(new TerritoryHistoryBasic(Convert.ToUInt32(GetJsonToString(jsonHistory, "battle_index")), Convert.ToInt32(GetJsonToString(jsonHistory, "object_index")), Convert.ToInt32(GetJsonToString(jsonHistory, "revenge_flag")), Convert.ToInt32(GetJsonToString(jsonHistory, "battle_looted_count")), Convert.ToUInt32(GetJsonToString(jsonHistory, "date")), Convert.ToByte(GetJsonToString(jsonHistory, "win_team")), Convert.ToByte(GetJsonToString(jsonHistory, "territory_stars")), Convert.ToUInt32(GetJsonToString(jsonHistory, "blue_index")), GetJsonToString(jsonHistory, "blue_id"), Convert.ToInt16(GetJsonToString(jsonHistory, "blue_level")), Convert.ToUInt32(GetJsonToString(jsonHistory, "red_index")), GetJsonToString(jsonHistory, "red_id"), Convert.ToInt16(GetJsonToString(jsonHistory, "red_level"))));
				}
			}
			TerritorialHistoryManager.CheckForRemoveExpireLogData();
		}
		// This runs for failing results too, so a failed fetch still clears the flag.
		if (TerritorialHistoryManager._isLoginUpdate)
		{
			TerritorialHistoryManager._isLoginUpdate = false;
		}
		return RequestComplete(result);
	}
}
