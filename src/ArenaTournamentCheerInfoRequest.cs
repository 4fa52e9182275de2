/*
 * Loads tournament cheer state into ArenaTournamentManager. Each response child with a group_index
 * becomes a cheer entry, and then the champion cheer target, the current and previous cheer counts
 * and the pending complete-reward flag are stored. Unlike the other requests here, a non-zero
 * result still goes through RequestComplete, just without any updates.
 */
using System;

public class ArenaTournamentCheerInfoRequest : WebRequestBasic
{
	public ArenaTournamentCheerInfoRequest(RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentCheerInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		int i = 0;
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject jsonCheer = _json[i];
			if (jsonCheer.GetField("group_index") != null)
			{
				// Entries are added rather than replaced, so every child with a group_index is
				// passed to AddCheerInfo. The final argument is always 1.
				ArenaTournamentManager.AddCheerInfo(Convert.ToInt32(GetJsonToString(jsonCheer, "group_index")), Convert.ToUInt32(GetJsonToString(jsonCheer, "target_owner_index")), GetJsonToString(jsonCheer, "user_id"), Convert.ToInt32(GetJsonToString(jsonCheer, "advance_status")), 1);
			}
		}
		ArenaTournamentManager.ChampionCheerTargetOwnerIndex = Convert.ToUInt32(GetJsonToString(_json, "champion_target_owner_index"));
		ArenaTournamentManager.CurrentCheerCompleteUserCount = Convert.ToInt32(GetJsonToString(_json, "current_cheer_complete_user_count"));
		ArenaTournamentManager.PrevCheerCompleteUserCount = Convert.ToInt32(GetJsonToString(_json, "prev_cheer_complete_user_count"));
		ArenaTournamentManager.PrevCheerRightCount = Convert.ToInt32(GetJsonToString(_json, "prev_cheer_right_index"));
		ArenaTournamentManager.PrevCheerRightUserCount = Convert.ToInt32(GetJsonToString(_json, "prev_cheer_right_user_count"));
		ArenaTournamentManager.IsExistCheerCompleteReward = (Convert.ToInt32(GetJsonToString(_json, "is_exist_complete_cheer_reward")) == 1);
		return RequestComplete(result);
	}
}
