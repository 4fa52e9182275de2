/*
 * Requests a page of the arena tournament season ranking, starting at a given rank, and on success
 * loads the seasons, the previous season's winner and the current standings into
 * ModeTopRankingManager under the arena tournament mode. The constructor fills the request body.
 * OnRequestParse first builds the season list, then stores the previous winner and each ranked
 * entry under the current season, as adjusted while that list was built. When the local user's
 * owner index appears among the entries, their rank is also pushed to ArenaManager. Every result
 * code, success or not, ends in RequestComplete.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRankingListRequest : WebRequestBasic
{
	public ArenaRankingListRequest(int _startRank, RequestCompleteDelegate _onDelegate)
		: base("arenaRankingList", _onDelegate)
    {
        _requestJson.AddField("start_rank",		        _startRank.ToString());
        // The page size is fixed at 256 entries per request; only start_rank varies between pages.
        _requestJson.AddField("list_count",		        256.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result          = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (result)
        {
        case 0:
            {
                int currSeason      = System.Convert.ToInt32(GetJsonToString(_json, "curr_season"));
                int beforeSeason    = System.Convert.ToInt32(GetJsonToString(_json, "before_season"));

                // The list is seeded with the client's own season index before the server's
                // seasons are appended after it.
                List<int> seasonList    = new List<int>();
                seasonList.Add(ArenaTournamentManager.ArenaTournamentInfo.SeasonIndex);

                JSONObject seasonJson   = _json.GetField("season_list");
                if( seasonJson != null )
                {
                    // season_list is read as one comma-separated string. A server season equal to
                    // one already in the list is bumped by one, and currSeason moves with it, so
                    // the entries below are stored under the shifted season. Example: local index
                    // 5 and list "5,4" give [5, 6, 4], with currSeason one higher than the server
                    // sent.
                    foreach (string seasonText in GetJsonToString(_json, "season_list").Split(','))
                    {
                        int season      = System.Convert.ToInt32(seasonText);
                        if (seasonList.Contains(season))
                        {
                            currSeason++;
                            season++;
                        }

                        seasonList.Add(season);
                    }
                }

                ModeTopRankingManager.AddModeSeasonList((int)TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT, seasonList);

                JSONObject beforeTopRank    = _json.GetField("before_top_rank");
                // The previous winner is stored only when the object carries an owner index. It is
                // filed under currSeason while its own season field is beforeSeason, and its rank
                // is fixed at 1.
                if( beforeTopRank != null && beforeTopRank.GetField("owner_index") != null )
                {
                    ModeTopRankingManager.InsertModeTopRankingBeforInfo((int)TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT,
                        currSeason, new ModeTopRankingBasic(TopRankingUIType.TRUT_SEASON_RANKING, 
                        TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT, TopRankingStateType.TRST_BEFORE,
                        System.Convert.ToUInt32(GetJsonToString(beforeTopRank, "owner_index")),
                        beforeSeason,
                        System.Convert.ToInt32(GetJsonToString(beforeTopRank, "win_count")),
                        1,
                        GetJsonToString(beforeTopRank, "user_id"), string.Empty,
                        System.Convert.ToInt32(GetJsonToString(beforeTopRank, "user_level")),
                        System.Convert.ToInt32(GetJsonToString(beforeTopRank, "user_rating")),
                        System.Convert.ToInt32(GetJsonToString(beforeTopRank, "user_leader_code")),
                        System.Convert.ToInt32(GetJsonToString(beforeTopRank, "leader_frame_code")),
                        System.Convert.ToInt32(GetJsonToString(beforeTopRank, "leader_costume_code")),
                        0));
                }

                JSONObject rankArray    = _json.GetField("rank");
                if( rankArray != null )
                {
                    for( int i = 0; i < rankArray.Count; ++i )
                    {
                        JSONObject arraySingle  = rankArray[i];
                        // Entries without an owner index are skipped rather than converted.
                        if( arraySingle.GetField("owner_index") == null )
                            continue;

                        uint ownerIndex     = System.Convert.ToUInt32(GetJsonToString(arraySingle, "owner_index"));
                        int userRank        = System.Convert.ToInt32(GetJsonToString(arraySingle, "user_rank"));

                        // When the index matches the local user, their rank is recorded in
                        // ArenaManager as a side effect of loading the list.
                        if (UserDataManager.UserData.GetUserIndex() == ownerIndex)
                            ArenaManager.SetArenaRank(userRank);

                        ModeTopRankingManager.AddModeTopRanking((int)TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT,
                        currSeason, new ModeTopRankingBasic(TopRankingUIType.TRUT_SEASON_RANKING,
                        TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT, TopRankingStateType.TRST_CURRENT, ownerIndex,0,0,userRank,
                        GetJsonToString(arraySingle, "user_id"), string.Empty,
                        System.Convert.ToInt16(GetJsonToString(arraySingle, "user_level")),
                        System.Convert.ToInt32(GetJsonToString(arraySingle, "user_rating")),
                        System.Convert.ToInt32(GetJsonToString(arraySingle, "user_leader_code")),
                        System.Convert.ToInt32(GetJsonToString(arraySingle, "leader_frame_code")),
                        System.Convert.ToInt32(GetJsonToString(arraySingle, "leader_costume_code")),
                        System.Convert.ToInt32(GetJsonToString(arraySingle, "user_prev_rank"))));
                    }
                }
            }
            break;
        default:
            break;
        }

        return RequestComplete(result);
    }
}
