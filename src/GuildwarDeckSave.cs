/*
 * Sends the guild's deck list to the server as one string. The three failure codes in
 * GuildwarDeckSaveType each show a message box and return early without calling RequestComplete.
 * Result 0 and any unlisted code fall through to RequestComplete.
 */
using System;

public class GuildwarDeckSave : WebRequestBasic {

    /// <summary>
    /// These values are matched against the server's numeric result, so they must stay equal to the
    /// codes the server sends. 0 is handled by the default branch.
    /// </summary>
    private enum GuildwarDeckSaveType {
        GDST_NOTMATCH = 1,
        GDST_GUILDWAR_STATE_CLOSE = 2,
        GDST_ALREADY_MATCH = 3
    }

    public GuildwarDeckSave( string _guildDeckString, RequestCompleteDelegate _onDelegate ) :
      base("requestSetGuildwarDeckList", _onDelegate) {
        // The guild index comes from player prefs at construction time.
        _requestJson.AddField( "guild_index", GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex().ToString() );
        // The deck string is sent unchanged; its format is set by whoever builds it.
        _requestJson.AddField( "deck_list", _guildDeckString );
    }
    public override int OnRequestParse( JSONObject _json ) {
        int result    = Convert.ToInt32( GetJsonToString( _json, "result" ) );

        switch( result ) {
            case (int)GuildwarDeckSaveType.GDST_NOTMATCH:
                // The message box is shown only when the FindObjectManager instance check passes.
                // The early return happens either way.
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2907), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return result;

            case (int)GuildwarDeckSaveType.GDST_GUILDWAR_STATE_CLOSE:
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2991), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return result;

            case (int)GuildwarDeckSaveType.GDST_ALREADY_MATCH:
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2991), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return result;
            default:
                break;
        }
        return RequestComplete( result );
    }
}
