/// <summary>
/// Reloads the previous season's top-ranked user for each mode. Only on result 0 is the stored list
/// cleared, refilled from every child carrying "mode_type" with its user id and season, and then
/// synced. Any other result goes straight to RequestComplete and leaves the old list untouched.
/// </summary>
public class SelectModeBeforeSeasonTopInfoRequest : WebRequestBasic
{
	public SelectModeBeforeSeasonTopInfoRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectModeBeforeSeasonTopInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		ModeTopRankingManager.ClearModeBeforeSeasonTopInfoList();
		GameUtil.LogWarning("SelectModeBeforeSeasonTopInfoRequest");
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jsonTopInfo = _json[i];
			if (jsonTopInfo.GetField("mode_type") != null)
			{
				ModeTopRankingManager.SetModeBeforeSeasonTopInfo(GetJsonToString(jsonTopInfo, "user_id"), System.Convert.ToInt32(GetJsonToString(jsonTopInfo, "mode_type")), System.Convert.ToInt32(GetJsonToString(jsonTopInfo, "season")));
			}
		}
		ModeTopRankingManager.ModeModeBeforeSeasonTopInfoSync();
		return RequestComplete(result);
	}
}
