/*
 * Sends the user index and, on a success result, rebuilds that user's guild war tab of simple
 * battle data from the response entries that carry a code field. It then hands the rebuilt list to
 * BattlePlayManager.SetDeckAutoSequenceExceptionToSimple. The raw result goes to RequestComplete
 * whatever its value.
 */
using UnityEngine;

/// <summary>
/// Loads another player's guild war deck into that player's info card. Nothing is stored if the
/// card is not found.
/// </summary>
public class GuildwarDeckListRequest : WebRequestBasic
{
    /// <summary>
    /// Kept so the parse step can find the card this request was sent for; the response is not read
    /// for a user index.
    /// </summary>
    private uint _uIndex;

    public GuildwarDeckListRequest(uint _userIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("guildwarDeckList", _onDelegate)
    {
        _uIndex = _userIndex;
        _requestJson.AddField("user_index", _userIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        // Only SUCCESS is handled below; any other code skips the switch and goes straight to
        // RequestComplete.
        RequestResult requestResult = (RequestResult)result;

        switch (requestResult)
        {
            case RequestResult.SUCCESS:

                GamePlayerInfoCardBasic playerInfo = GamePlayerInfoManager.GetPlayerInfoCardByIndex(System.Convert.ToUInt32(_uIndex));

                if (playerInfo != null)
                {
                    // Clearing first makes a reload replace the tab instead of appending to it,
                    // and a response with no deck entries leaves the tab empty.
                    playerInfo.ClearSimpleBattleData(GamePlayerInfoUITab.GPIUT_GUILDWAR);

                    for (int i = 0; i < _json.Count; ++i)
                    {
                        JSONObject jsonTeamData = _json[i];
                        // Children without a code field are not deck entries and are skipped.
                        if (jsonTeamData.GetField("code") == null)
                            continue;

                        // Each Parse throws on a non-numeric value, and the narrow types set
                        // ranges: level must fit a short and sequence a byte (0 to 255), so a
                        // sequence of 300 throws an OverflowException.
                        playerInfo.AddSimpleBattleData(GamePlayerInfoUITab.GPIUT_GUILDWAR, new SimpleBattleData(int.Parse(GetJsonToString(jsonTeamData, "code")),
                                                                                                   short.Parse(GetJsonToString(jsonTeamData, "level")),
                                                                                                   int.Parse(GetJsonToString(jsonTeamData, "skill_level")),
                                                                                                   int.Parse(GetJsonToString(jsonTeamData, "slot_1")),
                                                                                                   int.Parse(GetJsonToString(jsonTeamData, "slot_2")),
                                                                                                   int.Parse(GetJsonToString(jsonTeamData, "position")),
                                                                                                   byte.Parse(GetJsonToString(jsonTeamData, "sequence")),
                                                                                                   int.Parse(GetJsonToString(jsonTeamData, "costume_code")),
                                                                                                   int.Parse(GetJsonToString(jsonTeamData, "soul_item_slot1")),
                                                                                                   int.Parse(GetJsonToString(jsonTeamData, "soul_item_slot2")),
                                                                                                   int.Parse(GetJsonToString(jsonTeamData, "soul_item_slot3")),
                                                                                                   false, 0, 0));
                    }

                    // This runs only after every entry is added, so it sees the whole rebuilt
                    // deck.
                    BattlePlayManager.SetDeckAutoSequenceExceptionToSimple(playerInfo.GetSimpleBattleDataList(GamePlayerInfoUITab.GPIUT_GUILDWAR));
                }


                break;
        }

        // Reached for every result, so the caller's delegate runs on success and on failure.
        return RequestComplete(result);
    }
}
