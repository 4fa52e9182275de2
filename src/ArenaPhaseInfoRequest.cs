/*
 * Refreshes arena season phase data and tournament timers from the server. On result 0 it updates
 * the shared ArenaPhaseInfo in ArenaManager with the previous season's top ranker, the current
 * phase index and its start countdown. It rebuilds the phase list when one is sent, and
 * SetTournamentValue then fills ArenaTournamentManager. Any other result skips every update but
 * still reaches RequestComplete.
 */
using System;

public class ArenaPhaseInfoRequest : WebRequestBasic
{
	public ArenaPhaseInfoRequest(RequestCompleteDelegate _onDelegate)
		: base("arenaPhaseInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			ArenaPhaseInfo arenaPhaseInfo = ArenaManager.GetArenaPhaseInfo();
			// Without a phase info object nothing is updated, not even the tournament values, and
			// the code returns before RequestComplete.
			if (arenaPhaseInfo == null)
			{
				return result;
			}
			ArenaManager.SetPrevSeasonRanker(GetJsonToString(_json, "first_rank_user_id"));
			arenaPhaseInfo.SetCurrentPhaseIndex(Convert.ToInt32(GetJsonToString(_json, "arena_current_index")));
			arenaPhaseInfo.SetCurrentPhaseStartRemainSeconds(Convert.ToInt32(GetJsonToString(_json, "arena_start_remain_seconds")));
			if (_json.HasField("arena_phase_list"))
			{
				// Old phases are cleared only when a new list is present. CheckPhaseState runs
				// after the whole list is rebuilt, so it sees every entry.
				arenaPhaseInfo.ClearPhaseData();
				JSONObject field = _json.GetField("arena_phase_list");
				int i = 0;
				for (int count = field.Count; i < count; i++)
				{
					JSONObject jsonPhase = field[i];
					if (jsonPhase != null)
					{
						arenaPhaseInfo.AddPhaseData(Convert.ToInt32(GetJsonToString(jsonPhase, "arena_phase_index")), GetJsonToString(jsonPhase, "arena_start_time"), GetJsonToString(jsonPhase, "arena_end_time"));
					}
				}
				arenaPhaseInfo.CheckPhaseState();
			}
			SetTournamentValue(_json);
			break;
		}
		}
		return RequestComplete(result);
	}

	private void SetTournamentValue(JSONObject _json)
	{
		ArenaTournamentManager.SetEntryWeekRemainSeconds(Convert.ToInt32(GetJsonToString(_json, "entry_week_start_remain_seconds")), Convert.ToInt32(GetJsonToString(_json, "entry_week_end_remain_seconds")));
		ArenaTournamentManager.IsExistTournamentCheerHitReward = (Convert.ToInt32(GetJsonToString(_json, "is_exist_tournament_cheer_hit_reward")) == 1);
		// The tournament info is created on first use with the season index. Later calls only
		// overwrite SeasonIndex on the existing object.
		if (ArenaTournamentManager.ArenaTournamentInfo == null)
		{
			ArenaTournamentManager.ArenaTournamentInfo = new ArenaTournamentInfo(Convert.ToInt32(GetJsonToString(_json, "tournament_season_index")));
		}
		else
		{
			ArenaTournamentManager.ArenaTournamentInfo.SeasonIndex = Convert.ToInt32(GetJsonToString(_json, "tournament_season_index"));
		}
	}
}
