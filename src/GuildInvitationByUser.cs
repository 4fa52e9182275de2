/*
 * Invites one player, taken from a player info card, into the guild whose index is passed in, and
 * reports the result in an OK-style message box. SUCCESS and ALREADY_INVITATION both record the
 * user in GuildManager's invitation request list. ALREADY_GUILD also asks the given object to
 * refresh its player card, and MEMBER_FULL and ERROR_GUILD_INFO only show text. Every result ends
 * in RequestComplete.
 */
using System;
using UnityEngine;

public class GuildInvitationByUser : WebRequestBasic
{
  private GameObject _object;
  private GamePlayerInfoCardBasic _data;

  public GuildInvitationByUser(GamePlayerInfoCardBasic _gamePlayerInfoCardBasic, uint _guildIndex, GameObject _obj, WebRequestBasic.RequestCompleteDelegate _onDelegate)
    : base("guildInvitationByUser", _onDelegate)
  {
    this._object = _obj;
    this._data = _gamePlayerInfoCardBasic;
    // The user index is read from the card again when the reply is parsed, so the card must stay
    // the same player until then.
    this._requestJson.AddField("user_index", this._data.GetUserIndex().ToString());
    this._requestJson.AddField("guild_index", _guildIndex.ToString());
  }

  public override int OnRequestParse(JSONObject _json)
  {
    GuildInvitationByUser.GuildInvitationByUserResult _result = (GuildInvitationByUser.GuildInvitationByUserResult) Convert.ToInt32(this.GetJsonToString(_json, "result"));
    switch (_result)
    {
      case GuildInvitationByUser.GuildInvitationByUserResult.SUCCESS:
        // Recording the invite locally lets later code see this user as already invited without
        // another server round trip.
        GuildManager.InsertInvitationRequestList(this._data.GetUserIndex());
        if ((bool) (UnityEngine.Object) FindObjectManager.instance)
        {
          // The local text uses "@" as a placeholder, replaced with the invited player's name; for
          // a name "Kai", "@ joined" would read "Kai joined".
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2914).Replace("@", this._data.GetPlayerName()), (GameObject) null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
      case GuildInvitationByUser.GuildInvitationByUserResult.MEMBER_FULL:
        if ((bool) (UnityEngine.Object) FindObjectManager.instance)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3086), (GameObject) null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
      case GuildInvitationByUser.GuildInvitationByUserResult.ALREADY_GUILD:
        if ((bool) (UnityEngine.Object) FindObjectManager.instance)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2916), (GameObject) null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        // Unlike the other branches, this check sits outside the message box check, so the card
        // refresh still runs when no FindObjectManager exists.
        if ((UnityEngine.Object) this._object != (UnityEngine.Object) null && this._object.activeInHierarchy)
          this._object.SendMessage("NeedUpdateGamePlayerInfoCardBasic");
        break;
      case GuildInvitationByUser.GuildInvitationByUserResult.ALREADY_INVITATION:
        // An already-pending invite is recorded the same way as a new one, so the local list
        // matches the server either way.
        GuildManager.InsertInvitationRequestList(this._data.GetUserIndex());
        if ((bool) (UnityEngine.Object) FindObjectManager.instance)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2915), (GameObject) null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
      case GuildInvitationByUser.GuildInvitationByUserResult.ERROR_GUILD_INFO:
        if ((bool) (UnityEngine.Object) FindObjectManager.instance)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1111), (GameObject) null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
    }
    return this.RequestComplete((int) _result);
  }

  /// <summary>
  /// Values follow declaration order; codes above 4 show nothing and go straight to
  /// RequestComplete.
  /// </summary>
  private enum GuildInvitationByUserResult
  {
    SUCCESS,
    MEMBER_FULL,
    ALREADY_GUILD,
    ALREADY_INVITATION,
    ERROR_GUILD_INFO,
  }
}
