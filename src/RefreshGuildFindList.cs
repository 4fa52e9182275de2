/*
 * Loads a list of guilds for the guild finder and rebuilds its find list. On success the list is
 * first cleared and marked as not an id search. Each entry with a guild_index is then decoded,
 * logged and added, unless it is the player's own guild from stored player prefs or a guild in the
 * pending list. Every result code ends in RequestComplete.
 */
using System;
using UnityEngine;

public class RefreshGuildFindList : WebRequestBasic
{
    public RefreshGuildFindList(RequestCompleteDelegate _onDelegate) : base("refreshGuildFindList", _onDelegate)
    {

    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case REQUEST_RESULT_SUCCESS:
                GuildManager.ClearFindGuildHomeList();
                GuildManager.SetFindGuildByID(false);
                for (int jsonIndex = 0, jsonCount = _json.Count; jsonIndex < jsonCount; ++jsonIndex)
                {
                    JSONObject subJson = _json[jsonIndex];

                    if (subJson.GetField("guild_index") == null)
                    {
                        continue;
                    }

                    uint   newGuildIndex = Convert.ToUInt32(base.GetJsonToString(subJson, "guild_index"));
                    string newGuildName  = base.GetJsonToString(subJson, "guild_name");
                    string newGuildInfo  = base.GetJsonToString(subJson, "guild_info");
                    int    newGuildType  = Convert.ToInt32(base.GetJsonToString(subJson, "guild_type"));
                    int    newGuildMark  = Convert.ToInt32(base.GetJsonToString(subJson, "guild_mark"));
                    int    newGuildLevel = Convert.ToInt32(base.GetJsonToString(subJson, "guild_level"));
                    newGuildInfo = newGuildInfo.Replace("<En>", "\n");

                    // Logging happens before the filters, so skipped guilds still show in the log.
                    GameUtil.Log(string.Concat("RefreshGuildFindList ", jsonIndex, " : ", newGuildIndex, " , ", newGuildName, ", ", newGuildInfo, ", ", newGuildType, ", ", newGuildMark));

                    if (newGuildIndex == GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
                    {
                        continue;
                    }

                    // Guilds in the pending list are left out, so the find list can end up empty
                    // even when the reply had entries.
                    if (GuildManager.GetPendingGuildList().Contains(newGuildIndex))
                    {
                        continue;
                    }

                    GuildManager.InsertFindGuildHome(newGuildIndex);
                    // Both inserts happen only for entries that passed both filters.
                    GuildManager.InsertGuildHome(new GuildHomeBasic(newGuildIndex, newGuildName, newGuildInfo, string.Empty, newGuildType, newGuildMark, newGuildLevel, 0), false);
                }
                break;

            default:
                break;
        }

        return RequestComplete(requestResult);
    }
}
