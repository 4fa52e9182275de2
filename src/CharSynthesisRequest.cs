/*
 * Sends a charSynthesis request in which each entry pairs two material characters with a synthesis
 * code. On result 0 it deducts the caller's gold and turns each reward entry in the response into
 * a RandomGoodsBasic. It adds each reward to the user's items, reports a star mission for
 * character rewards and sends a channel alarm. It then removes the materials of every pair that
 * was sent and hands the reward list to the stored GameObject. Result 1 returns early without
 * RequestComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharSynthesisRequest : WebRequestBasic
{
    /// <summary>
    /// Local name for server result 1, checked before the success case.
    /// </summary>
    private enum CharSynthesisRequestType
    {
        CSRT_NOT_ENOUGHE = 1
    };
    
    private int _requireGold = 0;
    /// <summary>
    /// Kept by reference so the same skip rule can be applied again when materials are removed
    /// after success.
    /// </summary>
    private List<CharGrowthUpRequestData> _requestList = null;
    private GameObject _object = null;

    public CharSynthesisRequest(List<CharGrowthUpRequestData> _list, int _gold, GameObject _obj, RequestCompleteDelegate _onDelegate)
        : base("charSynthesis", _onDelegate)
    {
        _object = _obj;
        _requireGold = _gold;
        _requestList = _list;

        int jsonCount = 0;
        JSONObject list = new JSONObject();
        for (int i = 0; i < _requestList.Count; i++)
        {
            // Only the first two material slots are read. An entry where either slot is 0 is not
            // sent at all.
            uint index1 = _requestList[i].GetStuffIndex(0);
            uint index2 = _requestList[i].GetStuffIndex(1);

            if (index1 == 0 || index2 == 0)
            {
                continue;
            }

            JSONObject data = new JSONObject();
            data.AddField("synthesis_code", _requestList[i].GetSynthesisCode().ToString());
            data.AddField("stuff_index1", index1.ToString());
            data.AddField("stuff_index2", index2.ToString());
            // Entries are keyed by a running count, so requests [valid, missing one, valid] send
            // keys "0" and "1" with list_count "2".
            list.AddField((jsonCount++).ToString(), data);
        }

        list.AddField("list_count", jsonCount.ToString());
        _requestJson.AddField("inven_list", list);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            // Returns before RequestComplete, so this path does no local change.
            case (int)CharSynthesisRequestType.CSRT_NOT_ENOUGHE:
                return result;
            // 0 is the success code here, and it alone deducts gold and grants rewards.
            case 0:
                UserDataManager.UserData.AddGoldByClient(-_requireGold);

                List<RandomGoodsBasic> randomGoodsList = new List<RandomGoodsBasic>();
                for (int i = 0, count = _json.Count; i < count; i++)
                {
                    JSONObject data = _json[i];
                    // Only children with a count field are reward entries. The result field and
                    // other fields are skipped.
                    if (data.GetField("count") == null)
                    {
                        continue;
                    }

                    // Server inventory index of the new item. It is used both to add the item and
                    // in the channel alarm.
                    uint index = Convert.ToUInt32(GetJsonToString(data, "index"));
                    RandomGoodsBasic rewardBasic = new RandomGoodsBasic();
                    rewardBasic._type = Convert.ToInt32(GetJsonToString(data, "type"));
                    rewardBasic._code = Convert.ToInt32(GetJsonToString(data, "code"));
                    rewardBasic._count = Convert.ToInt32(GetJsonToString(data, "count"));
                    randomGoodsList.Add(rewardBasic);

                    UserDataManager.AddUserItemByClient(index, rewardBasic._type, rewardBasic._code, rewardBasic._count);

                    // A mission is reported only when the reward code resolves to a character, and
                    // that character's star is the mission value.
                    CharBasic charBasic = CharInfoData.GetCharBasicByCode(rewardBasic._code);
                    if(charBasic != null)
                    {
                        MissionManager.CompleteMission((int)MissionEventType.MET_SYNTHESIS_CHARACTER_STAR, charBasic._star, 1);
                    }
                    
                    ChannelManager.instance.SendAlarm(ElementType.ET_CHAR, (int)ChannelCharAlarm.CHAR_SYNTHETIS_PIECE, index);
                }

                // Repeats the constructor's skip rule so that only pairs actually sent lose their
                // materials. Each removal passes the entry's whole _stuffList.
                for (int i = 0; i < _requestList.Count; i++)
                {
                    uint index1 = _requestList[i].GetStuffIndex(0);
                    uint index2 = _requestList[i].GetStuffIndex(1);

                    if (index1 == 0 || index2 == 0)
                    {
                        continue;
                    }
                    CharInvenManager.RemoveInvenByClient(_requestList[i]._stuffList);
                }

                // The reward list, which may be empty, is delivered only if the object exists and
                // is active in the hierarchy.
                if (_object != null && _object.activeInHierarchy == true)
                {
                    _object.SendMessage("SetResultCharRandomGoodsList", randomGoodsList);
                }
                break;
        }

        // Success, result 1 excepted, and unhandled codes all return through RequestComplete.
        return RequestComplete(result);
    }
}
