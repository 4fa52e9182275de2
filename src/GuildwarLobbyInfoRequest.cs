/*
 * Loads the guild war lobby state for a guild. On GLIT_OK it stores mode_type and gathers the
 * owner_index of each child entry into a new list, then resets and sets GuildWarManager's selected
 * battle member list. On GLIT_NOT_FIND_GUILD it drops the cached guild, tells the manager object
 * through SendMessage, and returns without RequestComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildwarLobbyInfoRequest : WebRequestBasic {
    private uint        _guildIndex;
    /// <summary>
    /// Target of the exception message; may be null or inactive, and then no message is sent.
    /// </summary>
    private GameObject  _objectGuildWarObjectManager;

    public GuildwarLobbyInfoRequest(uint _gIndex, GameObject _object, RequestCompleteDelegate _onDelegate) : 
            base("requestGuildwarLobbyInfo", _onDelegate) {
        _objectGuildWarObjectManager    = _object;
        _guildIndex                     = _gIndex;
        _requestJson.AddField( "guild_index", _guildIndex.ToString() );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );
        switch(result) {
            case (int)GuildwarLobbyInfoType.GLIT_OK:
                GuildWarManager.SetGuildWarLobbyInfo(Convert.ToInt32( GetJsonToString( _json, "mode_type" ) ));

                List<uint> _list    = new List<uint>();
                for(int i = 0; i < _json.Count; i++) {
                    JSONObject _jsonValue = _json[i];
                    // Entries without owner_index, such as top-level scalar fields, are skipped.
                    // uint.Parse throws on a negative or non-numeric owner_index.
                    if(_jsonValue.GetField( "owner_index" ) == null) {
                        continue;
                    }
                    _list.Add(uint.Parse( GetJsonToString( _jsonValue, "owner_index" ) ));
                }

                // InitSelectBattleMemeberList runs before SetSelectBattleMemberList. An empty
                // reply therefore still replaces the stored selection with an empty list.
                GuildWarManager.InitSelectBattleMemeberList();
                GuildWarManager.SetSelectBattleMemberList( _list );

                break;
            case (int)GuildwarLobbyInfoType.GLIT_NOT_FIND_GUILD:
                // Unlike the join requests, this branch removes only the cached guild home; it
                // does not remove the member and does not call InitGuild.
                GuildManager.RemoveGuildHomeByIndex( _guildIndex );

                if (_objectGuildWarObjectManager != null && _objectGuildWarObjectManager.activeInHierarchy)
                {
                    _objectGuildWarObjectManager.SendMessage("GuildwarObjectExceptionMsg", GuildwarObjectExceptionMsgType.GOEMT_NOT_FIND_GUILDINFO);
                }

                return result;
            default:
                break;
        }
        return RequestComplete( result );
    }
}
