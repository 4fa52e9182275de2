/*
 * Searches guilds by name for the guild finder. The first returned entry with a guild_index clears
 * the find list and marks it as an id search. An empty reply keeps the previous results, sends
 * FindIDFail to the owner window, and returns without RequestComplete. In each entry's info text,
 * <En> is turned into a newline, and the guild is added to both the find list and the guild home
 * table.
 */
using System;
using UnityEngine;

public class RefreshGuildFindIdList : WebRequestBasic
{
    private GameObject _ownerWindow;

    public RefreshGuildFindIdList(string _searchName, GameObject _window, RequestCompleteDelegate _onDelegate) : base("refreshGuildFindIdList", _onDelegate)
    {
        // The name is trimmed before sending; a null name would throw.
        this._requestJson.AddField("search_name", _searchName.Trim());
        _ownerWindow = _window;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case REQUEST_RESULT_SUCCESS:

                bool successSearch = false;
                for (int jsonIndex = 0, jsonCount = _json.Count; jsonIndex < jsonCount; ++jsonIndex)
                {
                    JSONObject subJson = _json[jsonIndex];

                    if (subJson.GetField("guild_index") == null)
                    {
                        continue;
                    }

                    if (!successSearch)
                    {
                        successSearch = true;
                        // Unlike the full guild list, this search does not skip the player's own
                        // guild or pending guilds.
                        GuildManager.ClearFindGuildHomeList();
                        GuildManager.SetFindGuildByID(true);
                    }

                    uint   newGuildIndex = Convert.ToUInt32(base.GetJsonToString(subJson, "guild_index"));
                    string newGuildName  = base.GetJsonToString(subJson, "guild_name");
                    string newGuildInfo  = base.GetJsonToString(subJson, "guild_info");
                    int    newGuildType  = Convert.ToInt32(base.GetJsonToString(subJson, "guild_type"));
                    int    newGuildMark  = Convert.ToInt32(base.GetJsonToString(subJson, "guild_mark"));
                    int    newGuildLevel = Convert.ToInt32(base.GetJsonToString(subJson, "guild_level"));

                    // Each <En> becomes a line break; for example, "Hi<En>All" turns into two
                    // lines.
                    newGuildInfo = newGuildInfo.Replace("<En>", "\n");

                    GameUtil.Log(string.Concat("RefreshGuildFindIdList ", jsonIndex, " : ", newGuildIndex, ", ", newGuildName, ", ", newGuildInfo, ", ", newGuildType, ", ", newGuildMark));

                    // The index goes into the find list before the GuildHomeBasic is stored in the
                    // guild home table.
                    GuildManager.InsertFindGuildHome(newGuildIndex);
                    GuildManager.InsertGuildHome(new GuildHomeBasic(newGuildIndex, newGuildName, newGuildInfo, string.Empty, newGuildType, newGuildMark, newGuildLevel, 0), false);
                }

                if (!successSearch)
                {
                    if (_ownerWindow.activeInHierarchy)
                    {
                        _ownerWindow.SendMessage("FindIDFail");
                    }

                    return requestResult;
                }
                break;

            default:
                break;
        }

        return RequestComplete(requestResult);
    }
}
