/*
 * Searches joinable party raids by a user id and refills PartyRaidManager's joinable table from
 * the reply. On success the table is cleared first, so an empty reply leaves it empty. Each child
 * with a party_index has its fixed data, timers, wave, progress, member count and deck HP list
 * written to the PartyInvenBasic that GetJoinablePartyInvenBasic returns. Non-success codes return
 * at once without RequestComplete.
 */
using System;
using UnityEngine;

public class PartyRaidUserNameSerachRequest : WebRequestBasic
{
    public PartyRaidUserNameSerachRequest(string _userName, RequestCompleteDelegate _onDelegate) : base("partyRaidUserNameSearch", _onDelegate)
    {
        this._requestJson.AddField("user_id", _userName);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case REQUEST_RESULT_SUCCESS:
                PartyRaidManager.ClearJoinablePartyTable();

                for (int jsonIndex = 0, jsonCount = _json.Count; jsonIndex < jsonCount; ++jsonIndex)
                {
                    JSONObject subJson = _json[jsonIndex];

                    if (subJson.GetField("party_index") == null)
                    {
                        continue;
                    }

                    PartyInvenBasic partyInvenBasic = PartyRaidManager.GetJoinablePartyInvenBasic(Convert.ToUInt32(base.GetJsonToString(subJson, "party_index")));
                    // party_index is parsed twice, once to fetch the entry and once as its fixed
                    // data, so the two always agree.
                    partyInvenBasic.SetFixedData(Convert.ToUInt32(base.GetJsonToString(subJson, "party_index")), Convert.ToInt32(base.GetJsonToString(subJson, "join_type")), Convert.ToInt32(base.GetJsonToString(subJson, "dungeon_index")), Convert.ToInt32(base.GetJsonToString(subJson, "dungeon_level")), Convert.ToInt32(base.GetJsonToString(subJson, "name_code")), Convert.ToInt32(base.GetJsonToString(subJson, "max_member_count")));
                    partyInvenBasic.RemainTime          = Convert.ToInt32(base.GetJsonToString(subJson, "remain_time"));
                    // Reward state is reset to 0 for every found party rather than read from the
                    // reply.
                    partyInvenBasic.RewardState         = 0;
                    partyInvenBasic.CurrentWave         = Convert.ToInt32(base.GetJsonToString(subJson, "wave"));
                    partyInvenBasic.ProgressRate        = Convert.ToInt32(base.GetJsonToString(subJson, "progress"));
                    partyInvenBasic.CurrentMemberCount  = Convert.ToInt32(base.GetJsonToString(subJson, "current_member_count"));
                    partyInvenBasic.ParseHpList(base.GetJsonToString(subJson, "deck_hp_list"));
                }

                break;

            default:
                return requestResult;
        }
        
        return RequestComplete(requestResult);
    }
}
