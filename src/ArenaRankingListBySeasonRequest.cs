/// <summary>
/// Requests the arena ranking list for one season. On a zero result, each top-level child of the
/// reply that carries an owner_index becomes a ranking entry, filed under key 3 and the requested
/// season, and that list is then sorted before completing. A nonzero result completes at once and
/// adds no entries.
/// </summary>
public class ArenaRankingListBySeasonRequest : WebRequestBasic
{
	private int _season;

	public ArenaRankingListBySeasonRequest(int _season, RequestCompleteDelegate _onDelegate)
		: base("arenaRankingListBySeason", _onDelegate)
	{
		this._season = _season;
		// The season is sent as a string, and the same stored value later files the parsed
		// entries, so the request and the cache agree on the season.
		_requestJson.AddField("season", this._season.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		int i = 0;
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject rankingJson = _json[i];
			// Children without owner_index, including the result field itself, are skipped.
			if (rankingJson.GetField("owner_index") != null)
			{
				ModeTopRankingManager.AddModeTopRanking(3, _season, new ModeTopRankingBasic(TopRankingUIType.TRUT_SEASON_RANKING, TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT, TopRankingStateType.TRST_RECORD, System.Convert.ToUInt32(GetJsonToString(rankingJson, "owner_index")), _season, System.Convert.ToInt32(GetJsonToString(rankingJson, "win_count")), System.Convert.ToInt32(GetJsonToString(rankingJson, "user_rank")), GetJsonToString(rankingJson, "user_id"), string.Empty, System.Convert.ToInt16(GetJsonToString(rankingJson, "user_level")), System.Convert.ToInt32(GetJsonToString(rankingJson, "user_rating")), System.Convert.ToInt32(GetJsonToString(rankingJson, "user_leader_code")), System.Convert.ToInt32(GetJsonToString(rankingJson, "leader_frame_code")), System.Convert.ToInt32(GetJsonToString(rankingJson, "leader_costume_code")), 0));
			}
		}
		// Sorting runs once per reply, after every entry has been added.
		ModeTopRankingManager.SortRankingList(3, _season);
		return RequestComplete(result);
	}
}
