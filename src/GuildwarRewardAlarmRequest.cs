/*
 * Reads the daily and season guild war reward states and stores them in GuildWarManager on the OK
 * code. Every result code then ends in RequestComplete.
 */
using System;

public class GuildwarRewardAlarmRequest : WebRequestBasic {

    public GuildwarRewardAlarmRequest( RequestCompleteDelegate _onDelegate) : 
        base("requestGuildwarRewardAlarm", _onDelegate) {
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );
        switch(result) {
            case (int)GuildwarRewardAlarmType.GRAT_OK:
                // int.Parse throws if either field is not a plain integer string, and then
                // RequestComplete is not reached.
                GuildWarManager.SetGuildwarRewardState( int.Parse( GetJsonToString( _json, "daily_reward" ) ) );
                GuildWarManager.SetGuildwarSeasonRewardState( int.Parse( GetJsonToString( _json, "season_reward" ) ) );
                break;
            default:
                break;
        }
        return RequestComplete( result );
    }
}
