public class SelectModeBeforeSeasonTopInfoRequest : WebRequestBasic
{
	public SelectModeBeforeSeasonTopInfoRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectModeBeforeSeasonTopInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return RequestComplete(num);
		}
		// The old list is cleared only on success, so a failed reply leaves the previous rankings
		// in place.
		ModeTopRankingManager.ClearModeBeforeSeasonTopInfoList();
		GameUtil.LogWarning("SelectModeBeforeSeasonTopInfoRequest");
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jSONObject = _json[i];
			if (jSONObject.GetField("mode_type") != null)
			{
				ModeTopRankingManager.SetModeBeforeSeasonTopInfo(GetJsonToString(jSONObject, "user_id"), System.Convert.ToInt32(GetJsonToString(jSONObject, "mode_type")), System.Convert.ToInt32(GetJsonToString(jSONObject, "season")));
			}
		}
		// Sync runs once after every entry is set, not per entry.
		ModeTopRankingManager.ModeModeBeforeSeasonTopInfoSync();
		return RequestComplete(num);
	}
}
