/*
 * Fetches the guild's previous guild war result and stores it in GuildWarManager as a
 * GuildwarPrevResultData. On GPRT_OK it builds blue and red guild summaries, each using the mode's
 * maximum point, and a reward, and passes true as the last flag. GPRT_NOT_EXIST stores one
 * placeholder summary for both sides, with no reward and false. Any other code stores nothing, and
 * every code ends in RequestComplete.
 */
using System;

public class GuildwarPrevResultRequest : WebRequestBasic {
    public GuildwarPrevResultRequest( uint _guildIndex, RequestCompleteDelegate _onDelegate) : 
        base("requestGuildwarBattleResult", _onDelegate) {
        _requestJson.AddField( "guild_index", _guildIndex.ToString() );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );
        switch(result) {
            case (int)GuildwarPrevResultType.GPRT_OK:
                int _modeType   = int.Parse( GetJsonToString( _json, "guildwar_type" ) );
                // The maximum point comes from local data for the reply's mode, not from the
                // server.
                int _maxPoint   = GuildInfoData.ModeMaxPoint( _modeType );
                // win_team is stored as the blue side's win value and passed through unchanged.
                int _blueWinCnt = int.Parse( GetJsonToString( _json, "win_team"));
                // Each side's count is the maximum minus the opponent's point. For example, with a
                // maximum of 10, red_guild_point 3 gives blue 7 and blue_guild_point 6 gives red
                // 4.
                int _blueCnt    = _maxPoint - int.Parse( GetJsonToString( _json, "red_guild_point" ) );
                int _redCnt     = _maxPoint - int.Parse( GetJsonToString( _json, "blue_guild_point" ) );

                // Arguments are index, name, mark, level, derived count and maximum point.
                GuildwarGuildinfo _blueInfo = 
                    new GuildwarGuildinfo(
                        uint.Parse(GetJsonToString( _json, "blue_guild_index" )),
                        GetJsonToString( _json, "blue_guild_name" ),
                        int.Parse(GetJsonToString( _json, "blue_guild_mark" )),
                        int.Parse(GetJsonToString( _json, "blue_guild_level" )),
                        _blueCnt,
                        _maxPoint
                    );

                GuildwarGuildinfo _redInfo = 
                    new GuildwarGuildinfo(
                        uint.Parse(GetJsonToString( _json, "red_guild_index" )),
                        GetJsonToString( _json, "red_guild_name" ),
                        int.Parse(GetJsonToString( _json, "red_guild_mark" )),
                        int.Parse(GetJsonToString( _json, "red_guild_level" )),
                        _redCnt,
                        _maxPoint
                    );

                // All three reward fields are parsed with int.Parse, so a missing or non-numeric
                // value throws before the result is stored.
                RandomGoodsBasic _rewardInfo    = new RandomGoodsBasic();
                _rewardInfo._type               = int.Parse(GetJsonToString( _json, "reward_type" ));
                _rewardInfo._code               = int.Parse(GetJsonToString( _json, "reward_code" ));
                _rewardInfo._count              = int.Parse(GetJsonToString( _json, "reward_count" ));

                GuildWarManager.SetPrevResultData(
                    new GuildwarPrevResultData( 
                        _blueInfo,
                        _redInfo,
                        _blueWinCnt,
                        _rewardInfo,
                        true
                    )
                );

                break;
            case (int)GuildwarPrevResultType.GPRT_NOT_EXIST:
                // Placeholder with index 0, empty name, mark 0, level 1 and zero counts. The same
                // instance fills both sides.
                GuildwarGuildinfo _infoEmpty = new GuildwarGuildinfo(0, string.Empty, 0, 1, 0, 0);

                GuildWarManager.SetPrevResultData(
                    new GuildwarPrevResultData( 
                        _infoEmpty,
                        _infoEmpty,
                        0,
                        null,
                        false
                    )
                );
                break;
        }
        return RequestComplete( result );
    }
}
