using System;

/// <summary>
/// Syncs the server's date, weekday and the day and week countdowns into GlobalDateManager, and the
/// world boss mode's current boss and countdown into WorldBossManager.
/// </summary>
public class GlobalDateRequest : WebRequestBasic
{
	public GlobalDateRequest(RequestCompleteDelegate _onDelegate)
		: base("globalDate", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			GlobalDateManager.SetDateSync(GetJsonToString(_json, "today_date"),
				Convert.ToInt32(GetJsonToString(_json, "today_week")),
				Convert.ToInt32(GetJsonToString(_json, "today_remain_seconds")),
				Convert.ToInt32(GetJsonToString(_json, "duel_week_state")),
				Convert.ToInt32(GetJsonToString(_json, "duel_week_remain_seconds")),
				Convert.ToInt32(GetJsonToString(_json, "newstar_duel_week_state")),
				Convert.ToInt32(GetJsonToString(_json, "newstar_duel_week_remain_seconds")));
			WorldBossManager.SetModeInfo(Convert.ToUInt32(GetJsonToString(_json, "worldboss_index")),
				Convert.ToInt32(GetJsonToString(_json, "worldboss_code")),
				Convert.ToInt32(GetJsonToString(_json, "worldboss_remain_seconds")));
		}
		return RequestComplete(result);
	}
}
