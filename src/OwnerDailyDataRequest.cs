/// <summary>
/// Fetches the daily counters. On result 0 it replaces ten local values in
/// UserDataManager.DailyData: energy, thanks points, friend deletions, territory plays, two growth
/// play counts, time retention count and seconds, free scouts and arena swords. Any other result
/// reaches RequestComplete without changing them.
/// </summary>
public class OwnerDailyDataRequest : WebRequestBasic
{
	public OwnerDailyDataRequest(RequestCompleteDelegate _onDelegate)
		: base("selectDailyData", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = int.Parse(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			UserDataManager.DailyData.SetEnergy(int.Parse(GetJsonToString(_json, "energy")));
			UserDataManager.DailyData.SetThanksGivePoint(int.Parse(GetJsonToString(_json, "thanks_give_point")));
			UserDataManager.DailyData.SetDeleteFriendCount(int.Parse(GetJsonToString(_json, "delete_friend_count")));
			UserDataManager.DailyData.SetTerritoryClearCount(int.Parse(GetJsonToString(_json, "territory_play_count")));
			UserDataManager.DailyData.SetTimeRetentionCount(int.Parse(GetJsonToString(_json, "time_retention_count")));
			UserDataManager.DailyData.SetTimeRetentionSeconds(int.Parse(GetJsonToString(_json, "time_retention_seconds")));
			UserDataManager.DailyData.SetGrowthModeWinLimitCount(int.Parse(GetJsonToString(_json, "growth_play_count")));
			UserDataManager.DailyData.SetGrowthModeWinLimitReserveCount(int.Parse(GetJsonToString(_json, "growth_play_init_count")));
			UserDataManager.DailyData.SetFreeScoutCount(int.Parse(GetJsonToString(_json, "free_scout_count")));
			UserDataManager.DailyData.SetArenaSword(int.Parse(GetJsonToString(_json, "arena_sword")));
			break;
		}
		return RequestComplete(result);
	}
}
