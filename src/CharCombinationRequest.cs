/*
 * Requests a character combination for a combination index, consuming material characters given as
 * inventory indexes. Zero indexes are dropped, and the remaining ones are written as numbered
 * fields directly on the request root, beside combination_index and list_count. On RR_OK the new
 * character is inserted as a new inventory entry, its index is sent to the owner object, and the
 * combination gold is deducted. Then either the material characters are removed or the master
 * data's material resource is deducted. The two listed error codes go to the owner's ErrorMsgBox
 * and skip RequestComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 캐릭터 조합 요청.
/// </summary>
public class CharCombinationRequest : WebRequestBasic
{
	/// <summary>
	/// Used with SendMessage without a null check, so it must still exist when the reply is parsed.
	/// </summary>
	public GameObject _thisObj;
	private List<uint> _stuffIndexList;
    private uint _combinationIndex;

	public CharCombinationRequest(uint _targetIndex, List<uint> _stuffList, GameObject _obj, RequestCompleteDelegate _onDelegate)
		: base("charCombination", _onDelegate)
	{
        _combinationIndex = _targetIndex;
		_stuffIndexList = _stuffList;
		_thisObj = _obj;

        JSONObject jsonObj;

        _requestJson.AddField("combination_index", _combinationIndex.ToString());

        int stuffListCount = 0;

        // A null list is allowed and simply sends list_count 0.
        if (_stuffIndexList != null)
        {
            for (int i = 0; i < _stuffIndexList.Count; i++)
            {
                if (_stuffIndexList[i] == 0)
                    continue;

                // 조합에 필요한 재료 리스트 정보.
                jsonObj = new JSONObject();
                jsonObj.AddField("inven_index", _stuffIndexList[i].ToString());
                // Unlike the other list requests, material entries sit on the root object rather
                // than in a nested array.
                _requestJson.AddField((stuffListCount++).ToString(), jsonObj);
            }
        }

        _requestJson.AddField("list_count", stuffListCount.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch ((RequestResult)nResult)
        {
            case RequestResult.RR_OK:
                {
                    uint baseInvenIndex = Convert.ToUInt32(GetJsonToString(_json, "inven_index"));
                    int code = Convert.ToInt32(GetJsonToString(_json, "code"));
					// The combined character starts at level 1 in the new state, with every other
					// numeric field 0.
					CharInvenBasic invenBasic = new CharInvenBasic(baseInvenIndex, code, (short)1, 0, 0, 0, 0, (byte)CharInvenState.CIS_NEW, 0, 0, 0, 0, 0);
					CharInvenManager.InsertInven(invenBasic, true);
					_thisObj.SendMessage("CombinationResultInvenIndex", baseInvenIndex);

                    CombinationBasic basic = CharCombinationData.GetCombinationBasicByIndex(_combinationIndex);
                    // The gold cost comes from master data for this combination index and is
                    // subtracted by adding its negative.
                    UserDataManager.UserData.AddGoldByClient(-basic._combinationGold);

                    // The same non-zero test as the send side. If any material character was sent,
                    // those are removed and an alarm is raised. The resource item is charged only
                    // when no material characters were sent and both its code and number are
                    // non-zero.
                    if (_stuffIndexList != null && _stuffIndexList.Exists(x => x != 0))
                    {
                        CharInvenManager.RemoveInvenByClient(_stuffIndexList, IssueUpdateStateType.NONE);
                        ChannelManager.instance.SendAlarm(ElementType.ET_CHAR, 4, baseInvenIndex);
                    }
                    else if (basic._materialResourceCode != 0 && basic._materialResourceNumber != 0)
                    {
                        // The resource is deducted by passing the negated material number.
                        ItemInvenManager.AddInvenByClient(basic._materialResourceCode, 1, -basic._materialResourceNumber);
                    }

                    MissionManager.CompleteMission(MissionMainType.MainType_Combination, 0);
                }
                break;
            case RequestResult.RR_NO_MATCHING_COMBINATION_DATA_ON_MASTER:
				{
					_thisObj.SendMessage("ErrorMsgBox", nResult);
				}
                return nResult;
            case RequestResult.RR_REQUIRED_INPUT_DATA_READ_FAIL:
				{
					_thisObj.SendMessage("ErrorMsgBox", nResult);
				}
                return nResult;
        }
        return RequestComplete(nResult);
    }
}
