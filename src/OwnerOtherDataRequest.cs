/*
 * Requests another member's data by the member ID taken from the gearing data at construction;
 * that gearing data is kept for the response. On success it writes a one-line account summary into
 * the gearing data and shows the gearing window with it, then returns the code without calling
 * RequestComplete. Any other result goes through RequestComplete.
 */
using UnityEngine;

using System;

public class OwnerOtherDataRequest : WebRequestBasic
{
    PlatformGearingData _data;

    public OwnerOtherDataRequest(PlatformGearingData _platformGearingData, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("selectOwnerOtherData", _onDelegate)
    {
        _data = _platformGearingData;
        _requestJson.AddField("member_id", _data.GetMemberID());
    }
    
    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (_resultType)
        {
            case 0:
                // 데이터 체크
                if (FindObjectManager.instance && _data._objectGearingWindow != null)
                {
                    // The summary joins user_id, a space, level followed by a localized suffix, a
                    // slash separator, another localized label and jewelry. Nothing is set or
                    // shown when the finder or the window is missing.
                    _data.SetAlreadyAccountInfo(GetJsonToString(_json, "user_id") + " " + GetJsonToString(_json, "level") + LocalTextData.GetLocalText(1121)
                        + " / " + LocalTextData.GetLocalText(2233) + " " + GetJsonToString(_json, "jewelry"));

                    // 띄우기
                    _data._objectGearingWindow.SetActive(true);
                    _data._objectGearingWindow.SendMessage("SetGearingInfo", _data);
                }
                return _resultType;
            case 1:
                // 이게 뜨다니...
                GameUtil.Log("OwnerOtherDataRequest EMPTY USER");
                break;
            default:
                break;
        }

        return RequestComplete(_resultType);
    }
}
