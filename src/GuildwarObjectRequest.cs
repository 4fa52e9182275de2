/*
 * Loads the guild war map objects for the player's guild and the enemy guild. On GORT_OK it stores
 * the war mode from guildwar_type. It then turns each child entry that has owner_index into a
 * GuildWarCastleBasic and inserts it into GuildwarMapManager. GORT_GUILDWAR_DISABLE and
 * GORT_NOT_FIND_GUILDINFO only signal the supplied UI object through SendMessage and return
 * without calling RequestComplete.
 */
using System;
using UnityEngine;

public class GuildwarObjectRequest : WebRequestBasic {
    /// <summary>
    /// UI object used only by the error branches; it may be null.
    /// </summary>
    private GameObject    _object;

    public GuildwarObjectRequest( uint _ownerGuildIndex, uint _enemyGuildIndex, GameObject _object, RequestCompleteDelegate _onDelegate) : 
            base("requestGuildwarObject", _onDelegate) {
        this._object    = _object;
        _requestJson.AddField( "guild_index", _ownerGuildIndex.ToString() );
        _requestJson.AddField( "enemy_guild_index", _enemyGuildIndex.ToString() );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );
        switch(result) {
            case (int)GuildwarObjectRequestType.GORT_OK:
                // The mode is set before the loop because each castle is built with
                // GuildWarManager.GetGuildWarModeType().
                GuildWarManager.SetGuildWarMode( Convert.ToInt32( GetJsonToString( _json, "guildwar_type" ) ) );

                for(int i = 0; i < _json.Count; i++) {
                    JSONObject _jsonValue = _json[i];
                    // Entries without owner_index, such as the top-level result fields, are
                    // skipped.
                    if(_jsonValue.GetField( "owner_index" ) == null) {
                        continue;
                    }
                    // When object_type is absent the castle defaults to GWCT_GUILD; when it is
                    // present, its numeric value is used as-is.
                    int _objectType   = (int)GuildWarCastleType.GWCT_GUILD;
                    if(_jsonValue.GetField( "object_type" ) != null) {
                        _objectType   = Convert.ToInt32( GetJsonToString( _jsonValue, "object_type" ) );
                    }

                    // Objects are added to whatever GuildwarMapManager already holds; this method
                    // does not clear it first.
                    GuildwarMapManager.InsertGuildwarObjectBasic( 
                        new GuildWarCastleBasic( 
                            GuildWarManager.GetGuildWarModeType(),
                            Convert.ToUInt32( GetJsonToString( _jsonValue, "guild_index" ) ), 
                            Convert.ToUInt32( GetJsonToString( _jsonValue, "object_index" ) ), 
                            Convert.ToUInt32( GetJsonToString( _jsonValue, "owner_index" ) ), 
                            ( GetJsonToString( _jsonValue, "user_id" ) ), 
                            Convert.ToInt32( GetJsonToString( _jsonValue, "attack_count" ) ), 
                            Convert.ToInt32( GetJsonToString( _jsonValue, "point" ) ),
                            Convert.ToInt32( GetJsonToString( _jsonValue, "max_point" ) ), 
                            _objectType
                        )
                    );
                }
                break;
            case (int)GuildwarObjectRequestType.GORT_GUILDWAR_DISABLE:
                if (_object != null && _object.activeInHierarchy)
                {
                    // The choice depends on the global state already stored in GuildWarManager,
                    // not on this reply. If that state is open, the object is asked to send the
                    // object request again.
                    if (GuildWarManager.GetGuildWarGlobalStateType() == GuildWarGlobalStateType.GWST_OPEN)
                    {
                        _object.SendMessage("OnCreateGuildwarObjectRequest");
                    }
                    else // 길드전 시간 오버.
                    {
                        _object.SendMessage("EnterGuildwarLobby");
                    }
                }

                return result;
            case (int)GuildwarObjectRequestType.GORT_NOT_FIND_GUILDINFO:
                if (_object != null && _object.activeInHierarchy)
                {
                    // The object is told which exception occurred, with the same code the lobby
                    // request uses for a missing guild.
                    _object.SendMessage("GuildwarObjectExceptionMsg", GuildwarObjectExceptionMsgType.GOEMT_NOT_FIND_GUILDINFO);
                }

                return result;
            default:
                break;
        }
        return RequestComplete( result );
    }
}
