/*
 * Applies for guild war for one guild with a chosen mode and a list of member indexes, then reacts
 * to the server's code. The constructor keeps these inputs and serializes the list into the
 * request. On GJAT_OK it records the mode, the member list and the MATCH state in GuildWarManager,
 * then calls RequestComplete. Every error code returns early without RequestComplete. Two codes
 * (guild not found, guild has no users) drop the player from the cached guild, reset guild data
 * and close the window. The other codes show a message, or ask the supplied GameObject through
 * SendMessage to reload or refetch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildwarJoinApplyRequest : WebRequestBasic {
    /// <summary>
    /// Kept so the error branches can find and remove the cached guild home.
    /// </summary>
    private uint            _guildIndex;
    private int             _selectMode;
    /// <summary>
    /// Kept so the success branch can store the same selection in GuildWarManager.
    /// </summary>
    private List<uint>      _list;
    /// <summary>
    /// UI target for SendMessage; may be null, and every use checks for null and for
    /// activeInHierarchy first.
    /// </summary>
    private GameObject      _object;

    public GuildwarJoinApplyRequest( uint _gIndex, int _modeType, List<uint> _selectlist, GameObject _obj, RequestCompleteDelegate _onDelegate ) : 
        base("requestGuildwarJoinApply", _onDelegate) {
            _object             = _obj;
            _guildIndex         = _gIndex;
            _selectMode         = _modeType;
            _list               = _selectlist;
            _requestJson.AddField( "mode_type", _selectMode.ToString() );
            _requestJson.AddField( "guild_index", _guildIndex.ToString() );

        // Built with string keys rather than as a JSON array. For a list {7, 9} the result is
        // {"0":{"index":"7"},"1":{"index":"9"},"list_count":"2"}. A null list throws at
        // _list.Count.
        JSONObject _jArray      = new JSONObject();
        for(int i = 0, iMax = _list.Count; i < iMax; i++) {
            JSONObject _jobject = new JSONObject();
            _jobject.AddField("index", _list[i].ToString() );

            _jArray.AddField( i.ToString(), _jobject );
        }
        // Added after the loop, so an empty list still yields {"list_count":"0"}.
        _jArray.AddField( "list_count", _list.Count.ToString() );

        _requestJson.AddField( "user_list", _jArray );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int    result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );
        switch(result) {
            case (int)GuildwarJoinApplyType.GJAT_OK:
                // Mode, member list and match state are set in this order, and only after the
                // server accepts.
                GuildWarManager.SetGuildWarMode( _selectMode );
                GuildWarManager.SetSelectBattleMemberList( _list );

                GuildWarManager.SetGuildWarMatchStat( (int)GuildWarMatchStatType.GMST_MATCH );

                break;
            case (int)GuildwarJoinApplyType.GJAT_NOT_FIND_GUILD:
                if(FindObjectManager.instance != null) {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1165), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                // The member and guild removal happens only if the guild home is cached. InitGuild
                // below runs whether or not it is.
                GuildHomeBasic _guildhomeInfo    = GuildManager.GetGuildHomeByIndex(_guildIndex);
                if(_guildhomeInfo != null) {
                    uint _userindex         = UserDataManager.UserData.GetUserIndex();
                    _guildhomeInfo.RemoveMemberBasicList(_userindex);
                    GuildManager.RemoveGuildHomeByIndex( _guildIndex );
                }

                GuildManager.InitGuild();

                // SendMessage is sent only to an active object. An inactive or missing window gets
                // no close call.
                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("OnClose");
                }
                return result;

            case (int)GuildwarJoinApplyType.GJAT_MAX_MEMBER_COUNT:
                string _msg = LocalTextData.GetLocalText(3040);

                // Every "@" in the text is replaced by the mode's maximum member count. For
                // example, a maximum of 20 turns "@" into "20".
                _msg = _msg.Replace("@", GuildInfoData.GetMaxGuildBattleMemberCountByMode( _selectMode ).ToString());
                if(FindObjectManager.instance != null) {
                    FindObjectManager.instance.SetMessageBox( new MessageBoxData(_msg, null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }

                return result;

            case (int)GuildwarJoinApplyType.GJAT_NOT_MATCH:
                // This code and the closed, already-selected-mode and already-matched codes show
                // no message box here. They pass the text to GuildwarReloadProcess on the UI
                // object instead.
                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("GuildwarReloadProcess", LocalTextData.GetLocalText(1163));
                }

                return result;

            case (int)GuildwarJoinApplyType.GJAT_GUILDWAR_CLOSED:
                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("GuildwarReloadProcess", LocalTextData.GetLocalText(3033));
                }

                return result;

            case (int)GuildwarJoinApplyType.GJAT_USER_STATE_NOT_USE:
                if(FindObjectManager.instance != null) {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2957), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                // After the message, the UI object is asked to run RequestMemberList so the member
                // list can be fetched again.
                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("RequestMemberList");
                }
                return result;

            case (int)GuildwarJoinApplyType.GJAT_ALREAD_SELECT_MODE:
                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("GuildwarReloadProcess", LocalTextData.GetLocalText(2991));
                }
                return result;

            case (int)GuildwarJoinApplyType.GJAT_ALREAD_MATCH:
                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("GuildwarReloadProcess", LocalTextData.GetLocalText(2902));
                }
                return result;

            case (int)GuildwarJoinApplyType.GJAT_GUILD_EMPTY_USER:
                if(FindObjectManager.instance != null) {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1172), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                // This does the same cleanup as GJAT_NOT_FIND_GUILD and differs only in the
                // message text.
                GuildHomeBasic _guildhomeInfo2   = GuildManager.GetGuildHomeByIndex(_guildIndex);
                if(_guildhomeInfo2 != null) {
                    uint _userindex         = UserDataManager.UserData.GetUserIndex();
                    _guildhomeInfo2.RemoveMemberBasicList(_userindex);
                    GuildManager.RemoveGuildHomeByIndex( _guildIndex );
                }

                GuildManager.InitGuild();

                if (_object != null && _object.activeInHierarchy)
                {
                    _object.SendMessage("OnClose");
                }
                return result;
            default:
                break;
        }

        // Reached for GJAT_OK and for any unlisted code.
        return RequestComplete( result );
    }
}
