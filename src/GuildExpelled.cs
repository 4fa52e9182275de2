/*
 * Asks the server to expel one guild member by user index and mirrors the outcome in local state.
 * On success it shows a message, relays CRT_GUILD_LEAVE for that user, posts an EXPELLED system
 * message to the guild board and drops the member from the cached guild home. GROUP4 shows a
 * different message and also drops the member. GROUP2 and EXPEL_TIME instead tell the management
 * window to reserve the expulsion.
 */
using System;
using UnityEngine;

public class GuildExpelled : WebRequestBasic
{
  private uint _userIndex;
  private GameObject _objectGuildManagementWindow;

  public GuildExpelled(GameObject _object, uint _index, WebRequestBasic.RequestCompleteDelegate _onDelegate)
    : base("guildExpelled", _onDelegate)
  {
    this._objectGuildManagementWindow = _object;
    this._userIndex = _index;
    this._requestJson.AddField("user_index", this._userIndex.ToString());
  }

  public override int OnRequestParse(JSONObject _json)
  {
    // Convert.ToInt32 plus the cast accepts any integer; values outside 0 to 4 match no case and
    // fall through to RequestComplete.
    GuildExpelled.GuildExpelledResult _result = (GuildExpelled.GuildExpelledResult) Convert.ToInt32(this.GetJsonToString(_json, "result"));
    // Looked up once before the switch so that both removal branches share it; it may be null, and
    // both branches check for that.
    GuildHomeBasic guildHomeBasic = GuildManager.GetMyGuildHomeInfo();
    switch (_result)
    {
      case GuildExpelled.GuildExpelledResult.SUCCESS:
        if (FindObjectManager.instance != null)
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3025), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        ChannelManager.instance.SendRelay(ChannelRelayType.CRT_GUILD_LEAVE, this._userIndex, string.Empty);
        if (guildHomeBasic != null)
        {
          GuildMemberBasic memberByIndex = guildHomeBasic.GetMemberByIndex(this._userIndex);
          if (memberByIndex != null)
          {
            // The member's name and level are read from the cached entry here, so this must run
            // before RemoveMemberBasicList deletes that entry.
            BoardWriteSystemMentData _data = new BoardWriteSystemMentData(19, guildHomeBasic.GetGuildIndex(), memberByIndex.GetIndex(), memberByIndex.GetPlayerInfoData().GetPlayerName(), memberByIndex.GetPlayerInfoData().GetPlayerLevel(), BoardWriteSystemMentType.EXPELLED);
            WebServerModule.instance.Request(new BoardWriteSystemMentRequest(_data, (WebRequestBasic.RequestCompleteDelegate) null));
          }
          // Removal happens even when the member is not in the cache, in which case no board
          // message was posted.
          guildHomeBasic.RemoveMemberBasicList(this._userIndex);
          break;
        }
        break;
      case GuildExpelled.GuildExpelledResult.GROUP1:
        if (FindObjectManager.instance != null)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1171), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
      case GuildExpelled.GuildExpelledResult.GROUP2:
      case GuildExpelled.GuildExpelledResult.EXPEL_TIME:
        if (this._objectGuildManagementWindow != null && this._objectGuildManagementWindow.activeInHierarchy)
          this._objectGuildManagementWindow.SendMessage("ReservationGuildExpelled", this._userIndex);
        // Returns the raw code directly, skipping RequestComplete for these two results, unlike
        // every other path.
        return (int) _result;
      case GuildExpelled.GuildExpelledResult.GROUP4:
        if (FindObjectManager.instance != null)
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1173), (GameObject) null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        if (guildHomeBasic != null)
        {
          guildHomeBasic.RemoveMemberBasicList(this._userIndex);
          break;
        }
        break;
    }
    return this.RequestComplete((int) _result);
  }

  /// <summary>
  /// Values follow declaration order, so server code 3 is EXPEL_TIME and code 4 is GROUP4.
  /// </summary>
  private enum GuildExpelledResult
  {
    SUCCESS,
    GROUP1,
    GROUP2,
    EXPEL_TIME,
    GROUP4,
  }
}
