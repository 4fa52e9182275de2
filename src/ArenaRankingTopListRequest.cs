/*
 * Fetches the arena tournament first-place board and replaces the stored list for that mode. The
 * response root is walked as an array and entries lacking an owner index are skipped. The rest get
 * competition-style ranks from their win counts, and the whole list is then handed to
 * ModeTopRankingManager in one call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaRankingTopListRequest : WebRequestBasic
{
    public ArenaRankingTopListRequest(RequestCompleteDelegate _onDelegate)
        : base("arenaRankingTopList", _onDelegate)
    {
        
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (result)
        {
            case 0:
                {
                    // Old first-place data for the mode is cleared before rebuilding, so stale
                    // entries do not survive a refresh.
                    ModeTopRankingManager.Clear1sdTargetModeInfo((int)TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT);
                    List<ModeTopRankingBasic> List1st = new List<ModeTopRankingBasic>();
                    int userRank = 0;
                    int curRank = 0;
                    // Starting at int.MaxValue makes the first counted entry take rank 1.
                    int prevWinCount = int.MaxValue;
                    for (int i = 0; i < _json.Count; ++i)
                    {
                        JSONObject arraySingle = _json[i];
                        if (arraySingle.GetField("owner_index") == null)
                            continue;

                        curRank++;
                        int winCount = System.Convert.ToInt32(GetJsonToString(arraySingle, "win_count"));
                     
                        // The rank only advances when wins strictly drop, so ties share a rank and
                        // the next distinct count skips ahead: wins 10, 10, 8 give ranks 1, 1, 3.
                        // If wins rise instead, the entry keeps the previous rank, so correct
                        // ranks depend on the order the server sends.
                        if (prevWinCount > winCount)
                            userRank = curRank;

                        prevWinCount = winCount;
                        List1st.Add(new ModeTopRankingBasic(TopRankingUIType.TRUT_1st_RANKING,
                                                               TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT,
                                                               TopRankingStateType.TRST_CURRENT,
                                                               System.Convert.ToUInt32(GetJsonToString(arraySingle, "owner_index")),
                                                               0,
                                                               winCount,
                                                               userRank,
                                                               GetJsonToString(arraySingle, "user_id"), string.Empty,
                                                               System.Convert.ToInt16(GetJsonToString(arraySingle, "user_level")),
                                                               System.Convert.ToInt32(GetJsonToString(arraySingle, "user_rating")),
                                                               System.Convert.ToInt32(GetJsonToString(arraySingle, "user_leader_code")),
                                                               System.Convert.ToInt32(GetJsonToString(arraySingle, "leader_frame_code")),
                                                               System.Convert.ToInt32(GetJsonToString(arraySingle, "leader_costume_code")),
                                                               0));
                    }

                    ModeTopRankingManager.AddModeTop1stRanking((int)TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT, List1st);
                }
                break;
            default:
                break;
        }

        return RequestComplete(result);
    }
}
