/*
 * Sends a new guild announcement and introduction to the server, encoding line breaks as <En>
 * tokens, which GuildInfoRequest turns back into "\n" when the text is read. Success and
 * ALREADY_GUILD each show their own message box when FindObjectManager exists. Every result ends
 * in RequestComplete.
 */
using System;
using UnityEngine;

public class GuildInfoChange : WebRequestBasic
{
  private string _guildAnnounce;
  private string _guildIntroduction;

  public GuildInfoChange(string _announce, string _introduction, WebRequestBasic.RequestCompleteDelegate _onDelegate)
    : base("guildInfoChange", _onDelegate)
  {
    // Throws if either argument is null.
    this._guildAnnounce = _announce.Replace("\n", "<En>").Replace(Environment.NewLine, "<En>");
    this._guildIntroduction = _introduction.Replace("\n", "<En>").Replace(Environment.NewLine, "<En>");
    // Trim runs after encoding, so encoded breaks at the ends survive: "hi\n " becomes "hi<En> "
    // and then "hi<En>".
    this._requestJson.AddField("guild_announce", this._guildAnnounce.Trim());
    this._requestJson.AddField("guild_info", this._guildIntroduction.Trim());
  }

  public override int OnRequestParse(JSONObject _json)
  {
    GuildInfoChange.GuildInfoChangeResult _result = (GuildInfoChange.GuildInfoChangeResult) Convert.ToInt32(this.GetJsonToString(_json, "result"));
    switch (_result)
    {
      case GuildInfoChange.GuildInfoChangeResult.SUCCESS:
        if ((UnityEngine.Object) FindObjectManager.instance != (UnityEngine.Object) null)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1170), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
      case GuildInfoChange.GuildInfoChangeResult.ALREADY_GUILD:
        if ((UnityEngine.Object) FindObjectManager.instance != (UnityEngine.Object) null)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1171), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
    }
    return this.RequestComplete((int) _result);
  }

  /// <summary>
  /// Only codes 0 and 1 have branches; any other code goes straight to RequestComplete with no
  /// message.
  /// </summary>
  private enum GuildInfoChangeResult
  {
    SUCCESS,
    ALREADY_GUILD,
  }
}
