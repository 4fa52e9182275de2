/*
 * Fetches the current top duel ranking and assigns ranks on the client from the win counts. The
 * whole list is then handed to ModeTopRankingManager under key 0. The first-place target info for
 * key 0 is cleared before parsing. The list is passed in only after every entry is built.
 */
using System;
using System.Collections.Generic;

public class DuelRankingTopListRequest : WebRequestBasic
{
    public DuelRankingTopListRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("duelRankingTopList", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (_returnCode == 0)
        {
            ModeTopRankingManager.Clear1sdTargetModeInfo(0);
            List<ModeTopRankingBasic> _list = new List<ModeTopRankingBasic>();
            // _newRank is the rank given to the current row, _rankCount its position in the list,
            // and _prevWinValue the win count of the row before; starting at int.MaxValue gives
            // the first row rank 1.
            int _newRank = 0;
            int _rankCount = 0;
            int _prevWinValue = 0x7fffffff;
            for (int i = 0; i < _json.Count; i++)
            {
                JSONObject data = _json[i];
                if (data.GetField("owner_index") != null)
                {
                    _rankCount++;
                    int _winCount = Convert.ToInt32(base.GetJsonToString(data, "win_count"));
                    // Ties keep the rank of the first row with that count, and the next lower
                    // count takes its own position: win counts 10, 10, 8 get ranks 1, 1, 3. A
                    // count higher than the previous one keeps the previous rank, so ranks follow
                    // the list only when rows come in descending order.
                    if (_prevWinValue > _winCount)
                    {
                        _newRank = _rankCount;
                    }
                    _prevWinValue = _winCount;
                    ModeTopRankingBasic _basic = new ModeTopRankingBasic(TopRankingUIType.TRUT_1st_RANKING, TopRankingModeType.TRMT_RANK_DUEL, TopRankingStateType.TRST_CURRENT,
                                                                            Convert.ToUInt32(base.GetJsonToString(data,"owner_index")), 0, _winCount, _newRank,
                                                                            base.GetJsonToString(data, "user_id"),string.Empty, Convert.ToInt16(base.GetJsonToString(data, "user_level")),
                                                                            Convert.ToInt32(base.GetJsonToString(data, "user_rating")), Convert.ToInt32(base.GetJsonToString(data, "user_leader_code")),
                                                                            Convert.ToInt32(base.GetJsonToString(data, "leader_frame_code")),Convert.ToInt32(base.GetJsonToString(data, "leader_costume_code")), 0);
                    _list.Add(_basic);
                }
            }
            ModeTopRankingManager.AddModeTop1stRanking(0, _list);
        }
        return base.RequestComplete(_returnCode);
    }
}
