/*
 * Asks the server for the reward of a finished party raid and applies the reply. On success or
 * either already-received code, every top-level entry with an index is added to the local
 * inventory. Every item_list entry with a slot is handed to the trigger object as a
 * RandomGoodsBasic, and then the party is removed through PartyRaidManager before the base
 * completion runs. Each other known code shows a localized message box when FindObjectManager is
 * present and returns the raw code without calling RequestComplete; four of them also tell the
 * trigger object that the request failed.
 */
using System;
using UnityEngine;

public class PartyRaidRewardRequest : WebRequestBasic
{
    /// <summary>
    /// Codes 1 to 9 are all switch labels in OnRequestParse, so REQUEST_RESULT_SUCCESS from
    /// WebRequestBasic has to differ from every one of them or the switch will not compile.
    /// </summary>
    private const int REQUEST_RESULT_NOT_CLEAR             = 1;
    private const int REQUEST_RESULT_NOT_FOUND_PARTYINDEX  = 2;
    private const int REQUEST_RESULT_FULL_INVEN            = 3;
    private const int REQUEST_RESULT_NONE_REWARD           = 4;
    private const int REQUEST_RESULT_NONE_MEMBER           = 5;
    private const int REQUEST_RESULT_ALREADY_GET           = 6;
    private const int REQUEST_RESULT_ALREADY_GET2          = 7;
    private const int REQUEST_RESULT_PAID_TAX              = 8;
    private const int REQUEST_RESULT_LEVEL_CEILING         = 9;
    /// <summary>
    /// Goods type checked against each added item; a match also sends a soul alarm through
    /// ChannelManager carrying the item's code.
    /// </summary>
    private const int ITEM_TYPE_SOUL                       = 19;

    private uint           _partyIndex;
    /// <summary>
    /// Receives AddRewardBasic and OnFailedRewardRequest through SendMessage; those calls have no
    /// null check, so it must stay non-null for the life of the request.
    /// </summary>
    private GameObject     _objectEventTrigger;

    public PartyRaidRewardRequest(GameObject _objectEventTrigger, uint _partyIndex, RequestCompleteDelegate _onDelegate) : base("partyRaidReward", _onDelegate)
    {
        this._partyIndex = _partyIndex;
        this._objectEventTrigger = _objectEventTrigger;
        this._requestJson.AddField("party_index", _partyIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // Convert.ToInt32 yields 0 for a null string and throws FormatException for non-numeric
        // text.
        int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case REQUEST_RESULT_SUCCESS:
            // Both already-received codes are parsed exactly like success: they grant any entries
            // present and finish through RequestComplete.
            case REQUEST_RESULT_ALREADY_GET:
            case REQUEST_RESULT_ALREADY_GET2:
            {
                int jsonIndex, jsonCount;
                JSONObject subJson;
                // Only top-level children with an index field are treated as granted goods; all
                // others are passed over.
                for (jsonIndex = 0, jsonCount = _json.Count; jsonIndex < jsonCount; ++jsonIndex)
                {
                    subJson = _json[jsonIndex];

                    if (subJson.GetField("index") == null)
                    {
                        continue;
                    }

                    int goodsType = Convert.ToInt32(base.GetJsonToString(subJson, "type"));
                    int goodsCode = Convert.ToInt32(base.GetJsonToString(subJson, "code"));

                    UserDataManager.AddUserItemByClient(Convert.ToUInt32(base.GetJsonToString(subJson, "index")), goodsType, goodsCode, Convert.ToInt32(base.GetJsonToString(subJson, "count")), false);

                    if (goodsType == ITEM_TYPE_SOUL)
                    {
                        ChannelManager.instance.SendAlarm(ElementType.ET_SOUL_ITEM, ITEM_TYPE_SOUL, (uint) goodsCode);
                    }
                }

                // Rewards to display are read separately from item_list. If the field is absent,
                // no AddRewardBasic message is sent, but the grant path still completes.
                JSONObject subJson2 = _json.GetField("item_list");
                if (subJson2 != null)
                {
                    for (int jsonIndex2 = 0, jsonCount2 = subJson2.Count; jsonIndex2 < jsonCount2; ++jsonIndex2)
                    {
						JSONObject subJson3 = subJson2[jsonIndex2];

                        if (subJson3.GetField("slot") == null)
                        {
                            continue;
                        }

                        RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
                        int           sortValue       = Convert.ToInt32(base.GetJsonToString(subJson3, "slot"));
                        randomGoodsBasic._type  = Convert.ToInt32(base.GetJsonToString(subJson3, "type"));
                        randomGoodsBasic._code  = Convert.ToInt32(base.GetJsonToString(subJson3, "code"));
                        randomGoodsBasic._count = Convert.ToInt32(base.GetJsonToString(subJson3, "count"));
                        randomGoodsBasic.SetSortValue(sortValue);

                        // SendMessage runs AddRewardBasic on the trigger object's components once
                        // per entry, in item_list order.
                        this._objectEventTrigger.SendMessage("AddRewardBasic", randomGoodsBasic);
                    }
                }

                // Runs after both loops, so the party entry is dropped locally only when parsing
                // got this far without an exception.
                PartyRaidManager.RemoveMyPartyInvenBascic(this._partyIndex);

                break;
            }
            case REQUEST_RESULT_NOT_CLEAR:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6654), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
                }

                // Sends the party index with the failure. NOT_CLEAR, NOT_FOUND_PARTYINDEX,
                // NONE_REWARD and NONE_MEMBER notify the trigger; FULL_INVEN, PAID_TAX and
                // LEVEL_CEILING only show the message.
                this._objectEventTrigger.SendMessage("OnFailedRewardRequest", this._partyIndex);
                // Returning the raw code here skips base.RequestComplete, unlike the grant path.
                return requestResult;
            }
            case REQUEST_RESULT_NOT_FOUND_PARTYINDEX:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6642), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
                }

                this._objectEventTrigger.SendMessage("OnFailedRewardRequest", this._partyIndex);
                return requestResult;
            }
            case REQUEST_RESULT_FULL_INVEN:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6667), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
                }
                
                return requestResult;
            }
            case REQUEST_RESULT_NONE_REWARD:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6668), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
                }

                this._objectEventTrigger.SendMessage("OnFailedRewardRequest", this._partyIndex);
                return requestResult;
            }
            case REQUEST_RESULT_NONE_MEMBER:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6669), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
                }

                this._objectEventTrigger.SendMessage("OnFailedRewardRequest", this._partyIndex);
                return requestResult;
            }
            case REQUEST_RESULT_PAID_TAX:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6646), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
                }

                return requestResult;
            }

            case REQUEST_RESULT_LEVEL_CEILING:
            {
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6670), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE));
                }

                return requestResult;
            }
            default:
            {
                // Unlisted codes are only logged and returned, with no message box, no trigger
                // notification and no RequestComplete.
                GameUtil.Log("PartyRaidRewardRequest _resultType : " + requestResult);

                return requestResult;
            }
        }

        // Reached only through the break of the grant path; every other case returns earlier.
        return base.RequestComplete(requestResult);
    }
}
