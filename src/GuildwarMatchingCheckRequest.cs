/*
 * Checks with the server whether the guild has been matched, and sets the enemy guild and match
 * state in GuildWarManager to match. On GMCT_OK it stores the enemy index and the FINDMATCH state.
 * GMCT_RE_JOIN_REQUEST sets the state back to MATCH, and GMCT_NONE and GMCT_NOT_FIND_GUILD set it
 * to NOTMATCH; all three clear the enemy to 0. Every result code ends in RequestComplete.
 */
using System;

public class GuildwarMatchingCheckRequest : WebRequestBasic {
    private uint    _guildIndex;
    public GuildwarMatchingCheckRequest( uint _gIndex, RequestCompleteDelegate _onDelegate) : 
        base("requestGuildwarMatchingCheck", _onDelegate) {
        _guildIndex     = _gIndex;
        _requestJson.AddField( "guild_index", _guildIndex.ToString() );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );
        switch(result) {
            case (int)GuildwarMatchingCheckType.GMCT_OK:
                uint _enemyIndex    = Convert.ToUInt32( GetJsonToString( _json, "enemy_guild_index" ) );
                // The previous enemy is read before SetEnemyGuildInfo overwrites it. For example,
                // stored 12 and received 15 clears the old history, while receiving 15 again keeps
                // it.
                uint _preEnemyIndex = GuildWarManager.GetEnemyGuildIndex();
                if(_preEnemyIndex != _enemyIndex) {
                    GuildwarMapManager.PreveHistoryInfoDataClear();
                }

                GuildWarManager.SetEnemyGuildInfo( _enemyIndex );
                GuildWarManager.SetGuildWarMatchStat( (int)GuildWarMatchStatType.GMST_FINDMATCH );
                break;
            case (int)GuildwarMatchingCheckType.GMCT_RE_JOIN_REQUEST:
                // Enemy index 0 is used here as "no enemy". A later GMCT_OK with a real index then
                // differs from it and clears the history.
                GuildWarManager.SetEnemyGuildInfo( 0 );
                GuildWarManager.SetGuildWarMatchStat( (int)GuildWarMatchStatType.GMST_MATCH );
                break;
            case (int)GuildwarMatchingCheckType.GMCT_NONE:
            case (int)GuildwarMatchingCheckType.GMCT_NOT_FIND_GUILD:
                GuildWarManager.SetEnemyGuildInfo( 0 );
                GuildWarManager.SetGuildWarMatchStat( (int)GuildWarMatchStatType.GMST_NOTMATCH );
                break;
            default:
                break;
        }
        return RequestComplete( result );
    }
}
