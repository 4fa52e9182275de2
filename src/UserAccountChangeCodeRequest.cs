/*
 * Asks the server for an account-transfer code. On success the returned key and its remaining
 * seconds are stored in UserDataManager; failures return without RequestComplete.
 */
using UnityEngine;

public class UserAccountChangeCodeRequest : WebRequestBasic
{
    public UserAccountChangeCodeRequest(RequestCompleteDelegate _onDelegate) : base("changeDeviceCertificate", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
        {
            UserDataManager.AccountChangeCode = this.GetJsonToString(_json, "device_change_key");
            UserDataManager.AccountChangeRemainSeconds = System.Convert.ToInt32(this.GetJsonToString(_json, "remain_seconds"));
        }
        else
            return _result;

        return this.RequestComplete(_result);
    }
}
