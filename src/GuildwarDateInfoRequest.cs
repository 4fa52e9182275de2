/*
 * Fetches the guild war season and timing values and stores them in GuildWarManager through
 * SetGuildWarDateInfo. On result 0 it stores five integers from the reply. If the player's saved
 * guild index is nonzero, it then sends an OwnerGuildWarMatchInfoRequest that receives this
 * request's completion delegate, and returns without calling RequestComplete itself. GDIRT_OFF
 * sets all five values to zero and also returns early. Every other path ends in RequestComplete.
 */
using System;

public class GuildwarDateInfoRequest : WebRequestBasic {  
    public GuildwarDateInfoRequest( RequestCompleteDelegate _onDelegate ) :
      base("requestGuildwarDateInfo", _onDelegate) {
    }
    public override int OnRequestParse( JSONObject _json ) {
        int result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );


        switch( result ) {
            case 0:
                GuildWarManager.SetGuildWarDateInfo(
                    Convert.ToInt32(GetJsonToString(_json, "guildwar_season")),
                    Convert.ToInt32(GetJsonToString(_json, "global_guildwar_state")),
                    Convert.ToInt32(GetJsonToString(_json, "remain_time")), 
                    Convert.ToInt32(GetJsonToString(_json, "day")), 
                    Convert.ToInt32(GetJsonToString(_json, "season_remain_time"))
                    );

                // 공성전 날짜 정보 받은 뒤 길드 정보 업데이트
                uint _guildindex = GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex();
                // A guild index of 0 sends no follow-up, so control reaches the break and
                // RequestComplete runs here instead.
                if(_guildindex != 0) {

                    WebServerModule.instance.Request( 
                        new OwnerGuildWarMatchInfoRequest(
                            _guildindex, 
                            null, 
                            GetCompleteDelegate()
                            ) 
                        );
                    // The early return skips RequestComplete, because the completion delegate was
                    // handed to the follow-up request.
                    return result;
                }
                break;

            case (int)GuildwarDateInfoRequestType.GDIRT_OFF:
                GuildWarManager.SetGuildWarDateInfo(
                    0,
                    0,
                    0, 
                    0, 
                    0
                    );
                return result;
        }
        return RequestComplete( result );
    }
}
