/*
 * Asks for the guild war deck member list of the player's own guild. On result 0 it marks every
 * listed owner found in the cached guild home with AlreadyDeck. Every result code then goes to
 * RequestComplete.
 */
using System;

public class GuildwarDeckMemberListRequest : WebRequestBasic {
    public GuildwarDeckMemberListRequest( RequestCompleteDelegate _onDelegate ) :
        base("requestGuildwarDeckMemberList", _onDelegate) {
        // The guild index is read from player prefs when the request is built, not when the reply
        // arrives.
        _requestJson.AddField( "guild_index", GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex().ToString() );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );

        switch( result ) {
            case 0:
                GuildHomeBasic _guildHomeInfo    = GuildManager.GetMyGuildHomeInfo();
                // With no cached guild home, nothing is marked, but RequestComplete still runs.
                if(_guildHomeInfo != null) {
                    for(int i = 0; i < _json.Count; i++) {
                        JSONObject _jsonValue = _json[i];
                        // Child entries without owner_index, such as the result field, are
                        // skipped. Owners missing from the local member list are ignored.
                        if(_jsonValue.GetField( "owner_index" ) != null) {
                            uint _ownerIndex               = uint.Parse( GetJsonToString( _jsonValue, "owner_index" ) );
                            GuildMemberBasic _guildmember  = _guildHomeInfo.GetMemberByIndex( _ownerIndex );
                            if(_guildmember != null) {
                                _guildmember.AlreadyDeck();
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }

        return RequestComplete( result );
    }
}
