/*
 * Withdraws the guild's guild war application. On success it resets the mode to 0 and the match
 * state to NOTMATCH. If the guild is not found, it also shows a message, removes the player from
 * the cached guild, resets guild data and closes the window. On a not-matched code it asks the UI
 * object to reload, and those two error paths return before RequestComplete. The
 * already-selected-mode code asks for a reload and then breaks, so RequestComplete still runs for
 * it.
 */
using System;
using UnityEngine;

public class GuildwarJoinCancelRequest : WebRequestBasic {
    private uint            _guildIndex;
    private GameObject      _object;
    public GuildwarJoinCancelRequest( uint _gIndex, GameObject _obj, RequestCompleteDelegate _onDelegate ) : 
            base("requestGuildwarJoinCancel", _onDelegate) {
        _guildIndex = _gIndex;
        _object     = _obj;
        _requestJson.AddField( "guild_index", _guildIndex.ToString() );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );
        switch(result) {
            case (int)GuildwarJoinCancelType.GJCT_OK:
                GuildWarManager.SetGuildWarMode( 0 );
                // Mode is set to 0 before the state changes to NOTMATCH.
                GuildWarManager.SetGuildWarMatchStat( (int)GuildWarMatchStatType.GMST_NOTMATCH );
                break;
            case (int)GuildwarJoinCancelType.GJCT_NOT_FIND_GUILD:
                // The match state is cleared before the guild cleanup, unlike the join request,
                // which leaves it untouched in its matching branch.
                GuildWarManager.SetGuildWarMatchStat( (int)GuildWarMatchStatType.GMST_NOTMATCH );
                if(FindObjectManager.instance != null) {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1165), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }

                GuildHomeBasic _guildhomeInfo    = GuildManager.GetGuildHomeByIndex(_guildIndex);
                if(_guildhomeInfo != null) {
                    uint _userindex         = UserDataManager.UserData.GetUserIndex();
                    _guildhomeInfo.RemoveMemberBasicList(_userindex);
                    GuildManager.RemoveGuildHomeByIndex( _guildIndex );
                }

                // InitGuild runs even when no guild home was cached.
                GuildManager.InitGuild();

                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("OnClose");
                }
                return result;

            case (int)GuildwarJoinCancelType.GJCT_NOT_MATCH:
                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("GuildwarReloadProcess", LocalTextData.GetLocalText(2903));
                }

                return result;

            case (int)GuildwarJoinCancelType.GJCT_ALREAD_SELECT_MODE:
                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("GuildwarReloadProcess", LocalTextData.GetLocalText(2991));
                }
                // This is a break, not a return, so this code reaches RequestComplete after the
                // reload request.
                break;
            default:
                break;
        }

        return RequestComplete( result );
    }
}
