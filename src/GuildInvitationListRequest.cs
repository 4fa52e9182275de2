/*
 * Loads the guilds that have invited the player. On success it clears GuildManager's invitation
 * list, then, for each reply entry with a guild_index, registers the guild as found, caches a
 * GuildHomeBasic built from the entry and records the guild as an invitation. Any other result
 * skips all of this, and every result ends in RequestComplete.
 */
using System;

public class GuildInvitationListRequest : WebRequestBasic
{
  public GuildInvitationListRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
    : base("selectGuildInvitation", _onDelegate)
  {
  }

  public override int OnRequestParse(JSONObject _json)
  {
    GuildInvitationListRequest.GuildInvitationListResult _result = (GuildInvitationListRequest.GuildInvitationListResult) Convert.ToInt32(this.GetJsonToString(_json, "result"));
    switch (_result)
    {
      case GuildInvitationListRequest.GuildInvitationListResult.SUCCESS:
        // Clearing first means the list reflects only this reply; an empty reply leaves it empty.
        GuildManager.ClearInvitationGuild();
        for (int index = 0; index < _json.Count; ++index)
        {
          JSONObject json = _json[index];
          // Skips top-level fields such as result, which have no guild_index.
          if (json.GetField("guild_index") != null)
          {
            uint Index = uint.Parse(this.GetJsonToString(json, "guild_index"));
            int guildMark = int.Parse(this.GetJsonToString(json, "guild_mark"));
            int guildLevel = int.Parse(this.GetJsonToString(json, "guild_level"));
            string Name = this.GetJsonToString(json, "guild_name");
            string Introduction = this.GetJsonToString(json, "guild_info");
            // The reply does not carry notice, member count or EXP, so these start as empty or
            // zero in the cached guild.
            string _notice = string.Empty;
            int _count = 0;
            int _mark = guildMark;
            int _level = guildLevel;
            int _expert = 0;
            Introduction = Introduction.Replace("<En>", "\n");
            // All three GuildManager calls use the same index, so the found list, guild cache and
            // invitation list stay in step.
            GuildManager.InsertFindGuildHome(Index);
            GuildManager.InsertGuildHome(new GuildHomeBasic(Index, Name, Introduction, _notice, _count, _mark, _level, _expert), false);
            GuildManager.InsertInvitationGuild(Index);
          }
        }
        break;
    }
    return this.RequestComplete((int) _result);
  }

  private enum GuildInvitationListResult
  {
    SUCCESS,
  }
}
