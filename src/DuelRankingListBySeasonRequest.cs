/*
 * Fetches the duel ranking for one season. On success it adds each ranked user to
 * ModeTopRankingManager under mode key 0 and that season, then sorts that season's list once all
 * entries are in. The rank and win count come from the server. The stored season comes from the
 * request, not the reply.
 */
using System;

public class DuelRankingListBySeasonRequest : WebRequestBasic
{
    private int _season;

    public DuelRankingListBySeasonRequest(int _season, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("duelRankingListBySeason", _onDelegate)
    {
        this._season = _season;
        base._requestJson.AddField("season", this._season.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (_returnCode == 0)
        {
            for (int i = 0; i < _json.Count; i++)
            {
                JSONObject data = _json[i];
                // Only children carrying owner_index are ranking rows; other fields at the same
                // level are ignored.
                if (data.GetField("owner_index") != null)
                {
                    // The second name argument is string.Empty and the last argument is 0 for
                    // every entry; all other values come from the row.
                    ModeTopRankingBasic _basic = new ModeTopRankingBasic(TopRankingUIType.TRUT_SEASON_RANKING,TopRankingModeType.TRMT_RANK_DUEL, TopRankingStateType.TRST_RECORD, 
                                                                         Convert.ToUInt32(base.GetJsonToString(data,"owner_index")), this._season, Convert.ToInt32(base.GetJsonToString(data,"win_count")), 
                                                                         Convert.ToInt32(base.GetJsonToString(data,"user_rank")),base.GetJsonToString(data,"user_id"),string.Empty, 
                                                                         Convert.ToInt16(base.GetJsonToString (data,"user_level")),Convert.ToInt32(base.GetJsonToString(data,"user_rating")), 
                                                                         Convert.ToInt32(base.GetJsonToString(data,"user_leader_code")), Convert.ToInt32(base.GetJsonToString(data,"leader_frame_code")),
                                                                         Convert.ToInt32(base.GetJsonToString(data,"leader_costume_code")), 0);
                    ModeTopRankingManager.AddModeTopRanking(0, this._season, _basic);
                }
            }
            // Sorting runs once after the loop, so entries may arrive in any order; it also runs
            // when no rows came back.
            ModeTopRankingManager.SortRankingList(0, this._season);
        }
        return base.RequestComplete(_returnCode);
    }
}
