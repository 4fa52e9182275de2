/*
 * Asks the server for the current player to leave their guild, then updates local guild state to
 * match the result. On success it shows a message, posts a GUILD_LEAVE system message to the
 * board, removes the player from the cached guild home and calls GuildManager.InitGuild.
 * LOWER_GUILD removes the player without resetting the guild. ALREADY_GUILD only shows a message.
 * The two reservation results tell the guild window to mark a pending leave.
 */
using System;
using UnityEngine;

public class GuildLeave : WebRequestBasic
{
  private GameObject _objectGuildWindow;

  public GuildLeave(GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate)
    : base("guildLeave", _onDelegate)
  {
    this._objectGuildWindow = _object;
  }

  public override int OnRequestParse(JSONObject _json)
  {
    GuildLeave.GuildLeaveResult _result = (GuildLeave.GuildLeaveResult) Convert.ToInt32(this.GetJsonToString(_json, "result"));
    // The guild index comes from GuildManager's saved my-info, and the lookup can return null,
    // which both removal branches check.
    GuildHomeBasic byIndex = GuildManager.GetGuildHomeByIndex(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex());
    switch (_result)
    {
      case GuildLeave.GuildLeaveResult.SUCCESS:
        if ((UnityEngine.Object) FindObjectManager.instance != (UnityEngine.Object) null)
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1164), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        if (byIndex != null)
        {
          // The board message is sent before the member removal and InitGuild, while the guild
          // index is still known.
          BoardWriteSystemMentData _data = new BoardWriteSystemMentData(19, byIndex.GetGuildIndex(), UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), UserDataManager.UserData.GetLevel(), BoardWriteSystemMentType.GUILD_LEAVE);
          WebServerModule.instance.Request((WebRequestBasic) new BoardWriteSystemMentRequest(_data, (WebRequestBasic.RequestCompleteDelegate) null));
          byIndex.RemoveMemberBasicList(UserDataManager.UserData.GetUserIndex());
        }
        // Runs even when no cached guild was found, so local guild state is reset on every
        // success.
        GuildManager.InitGuild();
        break;
      case GuildLeave.GuildLeaveResult.ALREADY_GUILD:
        if ((UnityEngine.Object) FindObjectManager.instance != (UnityEngine.Object) null)
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1161), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        // Returns without RequestComplete, as does the reservation branch below.
        return (int) _result;
      case GuildLeave.GuildLeaveResult.LOWER_GUILD:
        if ((UnityEngine.Object) FindObjectManager.instance != (UnityEngine.Object) null)
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1172), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        if (byIndex != null)
          byIndex.RemoveMemberBasicList(UserDataManager.UserData.GetUserIndex());
        break;
      case GuildLeave.GuildLeaveResult.NOT_LEAVE_TIME:
      case GuildLeave.GuildLeaveResult.SUCCESS_LEAVE_RESERVATION:
        if ((UnityEngine.Object) this._objectGuildWindow != (UnityEngine.Object) null && this._objectGuildWindow.activeInHierarchy)
          this._objectGuildWindow.SendMessage("ReservationSecession");
        // NOT_LEAVE_TIME and SUCCESS_LEAVE_RESERVATION are handled identically on the client.
        return (int) _result;
    }
    return this.RequestComplete((int) _result);
  }

  private enum GuildLeaveResult
  {
    SUCCESS,
    ALREADY_GUILD,
    LOWER_GUILD,
    NOT_LEAVE_TIME,
    SUCCESS_LEAVE_RESERVATION,
  }
}
