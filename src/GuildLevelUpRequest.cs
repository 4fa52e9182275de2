/*
 * Asks the server to raise the player's guild level by one. On GLUR_SUCCESS it increments the
 * cached level, replaces EXP with the guild_expert value from the reply and posts a LEVELUP system
 * message to the guild board. The other two results only show message boxes, and every result ends
 * in RequestComplete.
 */
using System;
using UnityEngine;

public class GuildLevelUpRequest : WebRequestBasic
{
  public GuildLevelUpRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
    : base("guildLevelUp", _onDelegate)
  {
  }

  public override int OnRequestParse(JSONObject _json)
  {
    GuildLevelUpRequest.GuilLevelUpRequestResult _result = (GuildLevelUpRequest.GuilLevelUpRequestResult) Convert.ToInt32(this.GetJsonToString(_json, "result"));
    switch (_result)
    {
      case GuildLevelUpRequest.GuilLevelUpRequestResult.GLUR_SUCCESS:
        GuildHomeBasic myGuildHomeInfo = GuildManager.GetMyGuildHomeInfo();
        if (myGuildHomeInfo != null)
        {
          // The new level is computed locally as old level plus one, not read from the reply; a
          // cached level of 3 becomes 4.
          myGuildHomeInfo.SetLevel(GuildManager.GetMyGuildHomeInfo().GetLevel() + 1);
          // EXP is taken from the reply because the level-up changes it on the server; reading it
          // throws if the text is not numeric.
          myGuildHomeInfo.SetEXP(Convert.ToInt32(this.GetJsonToString(_json, "guild_expert")));
          // Uses the current player's index, ID and level, so the board message names whoever sent
          // the level-up.
          BoardWriteSystemMentData _data = new BoardWriteSystemMentData(19, myGuildHomeInfo.GetGuildIndex(), UserDataManager.UserData.GetUserIndex(), UserDataManager.UserData.GetID(), UserDataManager.UserData.GetLevel(), BoardWriteSystemMentType.LEVELUP);
          WebServerModule.instance.Request((WebRequestBasic) new BoardWriteSystemMentRequest(_data, (WebRequestBasic.RequestCompleteDelegate) null));
          break;
        }
        break;
      case GuildLevelUpRequest.GuilLevelUpRequestResult.GLUR_ENOUGH_EXPERT:
        if ((UnityEngine.Object) FindObjectManager.instance != (UnityEngine.Object) null)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3097), (GameObject) null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
      case GuildLevelUpRequest.GuilLevelUpRequestResult.GLUR_NOT_MASTER:
        if ((UnityEngine.Object) FindObjectManager.instance != (UnityEngine.Object) null)
        {
          FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1171), (GameObject) null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
          break;
        }
        break;
    }
    return this.RequestComplete((int) _result);
  }

  /// <summary>
  /// Values follow declaration order, so code 1 is GLUR_ENOUGH_EXPERT and code 2 is
  /// GLUR_NOT_MASTER.
  /// </summary>
  private enum GuilLevelUpRequestResult
  {
    GLUR_SUCCESS,
    GLUR_ENOUGH_EXPERT,
    GLUR_NOT_MASTER,
  }
}
