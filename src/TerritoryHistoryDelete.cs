/*
 * Asks the server to delete territory battle history entries. Each list element must be a boxed
 * uint, or the unboxing cast throws. Each element becomes an object keyed "0", "1", … holding its
 * battle index, "list_count" carries the total, and the reply's result goes straight to
 * RequestComplete.
 */
using System;
using System.Collections;

public class TerritoryHistoryDelete : WebRequestBasic
{
	public TerritoryHistoryDelete(ArrayList _list, RequestCompleteDelegate _onDelegate = null)
		: base("deleteTerritoryBattleHistory", _onDelegate)
	{
		int historyCount = 0;
		for (int i = 0; i < _list.Count; i++)
		{
			JSONObject jsonHistory = new JSONObject();
			jsonHistory.AddField("battle_index", ((uint)_list[i]).ToString());
			_requestJson.AddField((historyCount++).ToString(), jsonHistory);
		}
		_requestJson.AddField("list_count", _list.Count.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		return RequestComplete(Convert.ToInt32(GetJsonToString(_json, "result")));
	}
}
