/*
 * Loads duel standings. On result 0 it overwrites the duel, week and end-top ratings and ranks,
 * the week reward flag, the top rating and the restart delay in DuelModeManager, then rebuilds the
 * current tier index. Other results change nothing before RequestComplete.
 */
using System;

public class OwnerDuelDataRequest : WebRequestBasic
{
	public OwnerDuelDataRequest(RequestCompleteDelegate _onDelegate)
		: base("userDuelData", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			DuelModeManager.SetDuelRating(System.Convert.ToInt32(GetJsonToString(_json, "duel_rating")));
			DuelModeManager.SetWeekRating(System.Convert.ToInt32(GetJsonToString(_json, "week_rating")));
			DuelModeManager.SetEndTopRating(System.Convert.ToInt32(GetJsonToString(_json, "end_top_duel_rating")));
			DuelModeManager.SetDuelRank(System.Convert.ToInt32(GetJsonToString(_json, "user_rank")));
			DuelModeManager.SetWeekRank(System.Convert.ToInt32(GetJsonToString(_json, "week_rank")));
			DuelModeManager.SetEndTopRank(System.Convert.ToInt32(GetJsonToString(_json, "end_top_duel_rank")));
			DuelModeManager.SetWeekRewardAcquire(System.Convert.ToInt32(GetJsonToString(_json, "week_reward_acquire")));
			DuelModeManager.SetTopDuelRating(System.Convert.ToInt32(GetJsonToString(_json, "top_duel_rating")));
			DuelModeManager.SetRestartableSec(System.Convert.ToInt32(GetJsonToString(_json, "battle_delay_time")));
			// Runs after every setter above, so anything it reads from DuelModeManager already
			// holds this reply's values.
			DuelModeManager.CreateCurrentDuelTierIndex();
			break;
		}
		return RequestComplete(result);
	}
}
