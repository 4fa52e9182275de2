/*
 * Fetches one guild's details by its index and writes them into the GuildHomeBasic held by the
 * given ShowGuildInfoData. On success it decodes <En> tokens back to line breaks, logs the values
 * and sets name, introduction, notice, admission type, mark, level and EXP. On ERROR_GUILD_INFO it
 * removes that guild from GuildManager, shows a message and asks the owning window to refresh,
 * returning without RequestComplete.
 */
using System;
using UnityEngine;

public class GuildInfoRequest : WebRequestBasic
{
  private ShowGuildInfoData _guildInfoData;

  public GuildInfoRequest(ShowGuildInfoData _data, WebRequestBasic.RequestCompleteDelegate _onDelegate)
    : base("guildInfoRequest", _onDelegate)
  {
    this._guildInfoData = _data;
    // _homeBasic must already hold the guild index; the same object receives the reply.
    this._requestJson.AddField("guild_index", this._guildInfoData._homeBasic.GetGuildIndex().ToString());
  }

  public override int OnRequestParse(JSONObject _json)
  {
    GuildInfoRequest.GuildInfoRequestResult result = (GuildInfoRequest.GuildInfoRequestResult) Convert.ToInt32(this.GetJsonToString(_json, "result"));
    switch (result)
    {
      case GuildInfoRequest.GuildInfoRequestResult.SUCCESS:
        string _name = this.GetJsonToString(_json, "guild_name");
        string _introduction = this.GetJsonToString(_json, "guild_info");
        string _notice = this.GetJsonToString(_json, "guild_announce");
        // Each Convert.ToInt32 here throws on non-numeric text, leaving some fields set and the
        // rest unset is avoided only because all parsing happens before the setters below.
        int _admission = Convert.ToInt32(this.GetJsonToString(_json, "guild_type"));
        int _mark = Convert.ToInt32(this.GetJsonToString(_json, "guild_mark"));
        int _level = Convert.ToInt32(this.GetJsonToString(_json, "guild_level"));
        int _expert = Convert.ToInt32(this.GetJsonToString(_json, "guild_expert"));
        // Reverses the <En> encoding used by GuildInfoChange, so "a<En>b" becomes "a\nb".
        _introduction = _introduction.Replace("<En>", "\n");
        _notice = _notice.Replace("<En>", "\n");
        GameUtil.Log("GuildInfoRequest : " + _name + ", " + _introduction + ", " + _notice + ", " + _admission + ", " + _mark + ", " + _level + ", " + _expert);
        this._guildInfoData._homeBasic.SetName(_name);
        this._guildInfoData._homeBasic.SetIntroduction(_introduction);
        this._guildInfoData._homeBasic.SetNotice(_notice);
        // The integer is cast without a range check, so an unknown code becomes an unnamed
        // GuildAdmissionType value.
        this._guildInfoData._homeBasic.SetAdmissionType((GuildAdmissionType) _admission);
        this._guildInfoData._homeBasic.SetMark(_mark);
        this._guildInfoData._homeBasic.SetLevel(_level);
        this._guildInfoData._homeBasic.SetEXP(_expert);
        break;
      case GuildInfoRequest.GuildInfoRequestResult.ERROR_GUILD_INFO:
        // The index is read before removal, and _homeBasic itself still holds the old data after
        // this call.
        GuildManager.RemoveGuildHomeByIndex(this._guildInfoData._homeBasic.GetGuildIndex());
        if (FindObjectManager.instance != null)
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1165), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        if (this._guildInfoData._object != null && this._guildInfoData._object.activeInHierarchy)
          this._guildInfoData._object.SendMessage("UpdateWindow");
        // Skips RequestComplete on this path, so only the UpdateWindow message signals the window.
        return (int) result;
    }
    return this.RequestComplete((int) result);
  }

  private enum GuildInfoRequestResult
  {
    SUCCESS,
    ERROR_GUILD_INFO,
  }
}
