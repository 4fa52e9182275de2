/*
 * Fetches the owner's total thanks points. On result 0 it stores them and reports mission
 * progress. Every result ends in RequestComplete.
 */
using UnityEngine;

using System;

public class OwnerThanksPointRequest : WebRequestBasic
{
    public OwnerThanksPointRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("selectThanksPoint", _onDelegate)
    {
        
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (_resultType)
        {
            case 0:
                int _thanksPoint = System.Convert.ToInt32(GetJsonToString(_json, "thanks_point"));
                UserDataManager.UserData.SetTotalThanksPoint(_thanksPoint);
                // The mission receives the total read back from user data rather than the parsed
                // value, with 0 as the sub-value.
                MissionManager.CompleteMission(MissionActionType.MAT_THANKS_POINT, 0, UserDataManager.UserData.GetTotalThanksPoint());
                break;
        }

        return RequestComplete(_resultType);
    }
}
