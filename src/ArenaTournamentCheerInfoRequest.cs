using System;

public class ArenaTournamentCheerInfoRequest : WebRequestBasic
{
	public ArenaTournamentCheerInfoRequest(RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentCheerInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		// Unlike sibling requests, a failure here still calls RequestComplete with the error code.
		if (num != 0)
		{
			return RequestComplete(num);
		}
		int i = 0;
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject jSONObject = _json[i];
			// Entries with group_index are cheers. Each one is added with the last argument set to
			// 1.
			if (jSONObject.GetField("group_index") != null)
			{
				ArenaTournamentManager.AddCheerInfo(Convert.ToInt32(GetJsonToString(jSONObject, "group_index")), Convert.ToUInt32(GetJsonToString(jSONObject, "target_owner_index")), GetJsonToString(jSONObject, "user_id"), Convert.ToInt32(GetJsonToString(jSONObject, "advance_status")), 1);
			}
		}
		ArenaTournamentManager.ChampionCheerTargetOwnerIndex = Convert.ToUInt32(GetJsonToString(_json, "champion_target_owner_index"));
		ArenaTournamentManager.CurrentCheerCompleteUserCount = Convert.ToInt32(GetJsonToString(_json, "current_cheer_complete_user_count"));
		ArenaTournamentManager.PrevCheerCompleteUserCount = Convert.ToInt32(GetJsonToString(_json, "prev_cheer_complete_user_count"));
		// The count is read from a field named prev_cheer_right_index.
		ArenaTournamentManager.PrevCheerRightCount = Convert.ToInt32(GetJsonToString(_json, "prev_cheer_right_index"));
		ArenaTournamentManager.PrevCheerRightUserCount = Convert.ToInt32(GetJsonToString(_json, "prev_cheer_right_user_count"));
		ArenaTournamentManager.IsExistCheerCompleteReward = (Convert.ToInt32(GetJsonToString(_json, "is_exist_complete_cheer_reward")) == 1);
		return RequestComplete(num);
	}
}
