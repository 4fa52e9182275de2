/*
 * Asks the server for the owner's movement state without adding any request fields. On result 0 it
 * copies the returned movement amount and its seconds value into the local user data. Every
 * result, success or not, ends in RequestComplete.
 */
using UnityEngine;

using System;

public class OwnerMovementReduce : WebRequestBasic
{
    public OwnerMovementReduce(WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("movementCheck", _onDelegate)
    {
        
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (_resultType)
        {
            case 0:
                UserDataManager.UserData.SetMovement(System.Convert.ToInt32(GetJsonToString(_json, "movement")));
                UserDataManager.UserData.SetMovementSeconds(System.Convert.ToInt32(GetJsonToString(_json, "movement_seconds")));
                break;
            case 1:
                break;
            default:
                break;
        }

        return RequestComplete(_resultType);
    }
}
