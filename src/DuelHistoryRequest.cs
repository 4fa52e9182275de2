/*
 * Fetches duel battle history from a given last index. On success it loads the weekly attack and
 * defence win and loss counters into DuelModeManager and each battle record into
 * DuelHistoryManager. The four weekly counters are read from the top level of the reply before the
 * loop. Every result code ends in RequestComplete.
 */
using System;

public class DuelHistoryRequest : WebRequestBasic
{
    public DuelHistoryRequest(uint _lastIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectDuelBattleHistory", _onDelegate)
    {
        // Sent as a decimal string, like every field in these requests.
        base._requestJson.AddField("last_index", _lastIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (_returnCode == 0)
        {
            DuelModeManager.SetDuelWeekAttackWinCount(Convert.ToInt32(base.GetJsonToString(_json, "duel_week_attack_win_count")));
            DuelModeManager.SetDuelWeekAttackLoseCount(Convert.ToInt32(base.GetJsonToString(_json, "duel_week_attack_lose_count")));
            DuelModeManager.SetDuelWeekDefenceWinCount(Convert.ToInt32(base.GetJsonToString(_json, "duel_week_defence_win_count")));
            DuelModeManager.SetDuelWeekDefenceLoseCount(Convert.ToInt32(base.GetJsonToString(_json, "duel_week_defence_lose_count")));

            // The reply mixes scalar fields and battle records at one level, so each child is
            // checked for battle_index to pick out the records.
            for (int i = 0; i < _json.Count; i++)
            {
                JSONObject data = _json[i];

                if(data.GetField("battle_index") != null)
                {
                    // Arguments follow the constructor order: battle index, winning team, then the
                    // blue side (index, rank, rating, rating change, id), the red side in the same
                    // order, and the date as an int. A non-numeric value makes the Convert calls
                    // throw here.
                    DuelHistoryBasic _duelHistoryBasic = new DuelHistoryBasic(Convert.ToUInt32(base.GetJsonToString(data, "battle_index")), Convert.ToByte(base.GetJsonToString(data, "win_team")), 
                                                                              Convert.ToUInt32(base.GetJsonToString(data, "blue_index")),Convert.ToInt32(base.GetJsonToString(data, "blue_rank")), 
                                                                              Convert.ToInt32(base.GetJsonToString(data, "blue_rating")),Convert.ToInt32(base.GetJsonToString(data, "blue_change_rating")), 
                                                                              base.GetJsonToString(data, "blue_id"),Convert.ToUInt32(base.GetJsonToString(data, "red_index")), 
                                                                              Convert.ToInt32(base.GetJsonToString(data, "red_rank")),Convert.ToInt32(base.GetJsonToString(data, "red_rating")),
                                                                              Convert.ToInt32(base.GetJsonToString(data, "red_change_rating")),base.GetJsonToString(data, "red_id"), Convert.ToInt32(base.GetJsonToString(data, "date")));
                    DuelHistoryManager.InsertHistory(_duelHistoryBasic);
                }
            }
        }
        return base.RequestComplete(_returnCode);
    }
}
