/*
 * Loads the member list of a party raid and builds one PartyRaidMemberInfo per member. The success
 * path reads the response twice. The first pass sums every damage field into a total. The second
 * builds each member with that shared total, a leader flag, and whether the member's own damage
 * meets the party's reward cut line. Members go to the event trigger through SendMessage while it
 * is active in the hierarchy, otherwise into the party's own MemberInfoList.
 */
using System;
using UnityEngine;

public class PartyRaidUserDataListRequest : WebRequestBasic
{
    private const int REQUEST_RESULT_NOT_FOUND_USERINDEX = 1;
    /// <summary>
    /// position_type value that marks a member as the party leader.
    /// </summary>
    private const int PARTY_RAID_ROLE_LEADER             = 2;

    private GameObject       _objectEventTrigger;
    private PartyInvenBasic  _partyInvenBasic;

    public PartyRaidUserDataListRequest(PartyInvenBasic _partyInvenBasic, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate) : base("selectPartyRaidUserDataList", _onDelegate)
    {
        this._partyInvenBasic = _partyInvenBasic;
        this._objectEventTrigger = _objectEventTrigger;
        // The request carries only the party index. It comes from the PartyInvenBasic passed in,
        // which is also kept for the cut line and the fallback list.
        this._requestJson.AddField("party_index", _partyInvenBasic.Index.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case REQUEST_RESULT_SUCCESS:
            {
                // The total must be complete before any member is built, because each member
                // receives it; for example, damages 300 and 700 give 1000 to both members.
                int totalDamage = 0;

                for (int jsonIndex = 0, jsonCount = _json.Count; jsonIndex < jsonCount; ++jsonIndex)
                {
                    JSONObject subJson = _json[jsonIndex];

                    if (subJson.GetField("damage") == null)
                    {
                        continue;
                    }

                    totalDamage += Convert.ToInt32(base.GetJsonToString(subJson, "damage"));
                }

                // The trigger's list is cleared once before members are added, but the fallback
                // MemberInfoList path below appends without clearing.
                if (this._objectEventTrigger != null && this._objectEventTrigger.activeInHierarchy == true)
                {
                    this._objectEventTrigger.SendMessage("ClearMemberInfoList");
                }

                for (int jsonIndex = 0, jsonCount = _json.Count; jsonIndex < jsonCount; ++jsonIndex)
                {
                    JSONObject subJson = _json[jsonIndex];

                    if (subJson.GetField("owner_index") == null)
                    {
                        continue;
                    }

                    bool isPlaying = (Convert.ToInt32(base.GetJsonToString(subJson, "is_play")) == 1);
                    bool isHost    = (Convert.ToInt32(base.GetJsonToString(subJson, "position_type")) == PARTY_RAID_ROLE_LEADER);
                    // Inclusive comparison: with a cut line of 500, a damage of exactly 500 counts
                    // as reached.
                    bool isReached = Convert.ToInt32(base.GetJsonToString(subJson, "damage")) >= this._partyInvenBasic.RewardCutLineDamage;

                    PartyRaidMemberInfo partyRaidMemberInfo = new PartyRaidMemberInfo(this._partyInvenBasic.Index, Convert.ToUInt32(base.GetJsonToString(subJson, "owner_index")), base.GetJsonToString(subJson, "user_id"),
                                                                                      Convert.ToInt32(base.GetJsonToString(subJson, "leader_code")), Convert.ToInt32(base.GetJsonToString(subJson, "leader_frame_code")), Convert.ToInt32(base.GetJsonToString(subJson, "leader_costume_code")), isPlaying, isHost, Convert.ToInt32(base.GetJsonToString(subJson, "damage")), Convert.ToInt32(base.GetJsonToString(subJson, "slot")),
                                                                                      totalDamage, isReached);

                    if (this._objectEventTrigger != null && this._objectEventTrigger.activeInHierarchy == true)
                    {
                        this._objectEventTrigger.SendMessage("AddMemberInfo", partyRaidMemberInfo);
                    }
                    else
                    {
                        this._partyInvenBasic.MemberInfoList.Add(partyRaidMemberInfo);
                    }
                }

                break;
            }
            case REQUEST_RESULT_NOT_FOUND_USERINDEX:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6570), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
                }

                if (this._objectEventTrigger != null && this._objectEventTrigger.activeInHierarchy == true)
                {
                    // Only the user-index failure asks the trigger to close, and only if the
                    // trigger is non-null and active.
                    this._objectEventTrigger.SendMessage("OnFailedRequestClose");
                }

                return requestResult;
            }
            // Other codes return without RequestComplete or any message.
            default:
            {
                return requestResult;
            }
        }

        // Reached only after the success case breaks.
        return base.RequestComplete(requestResult);
    }
}
