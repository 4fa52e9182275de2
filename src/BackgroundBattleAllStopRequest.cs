/*
 * Stops every background battle on the server. On success it overwrites the local movement count
 * and the daily growth-mode win limit with the totals the server returns; any other result goes
 * straight to RequestComplete.
 */
using UnityEngine;

public class BackgroundBattleAllStopRequest : WebRequestBasic
{
    public BackgroundBattleAllStopRequest(RequestCompleteDelegate _onDelegate)
        :base("backgroundBattleAllStop", _onDelegate)
    { }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                {
                     UserDataManager.UserData.SetMovement(System.Convert.ToInt32(GetJsonToString(_json, "total_movement_count")));
                     UserDataManager.DailyData.SetGrowthModeWinLimitCount(System.Convert.ToInt32(GetJsonToString(_json, "total_growth_count")));
                }
                break;
        }
        return RequestComplete(result);
    }
}
