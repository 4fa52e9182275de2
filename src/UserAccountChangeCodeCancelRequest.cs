/*
 * Cancels a pending account-transfer code. On success the stored code becomes an empty string and
 * its remaining seconds become 0; failures return without RequestComplete.
 */
using UnityEngine;

public class UserAccountChangeCodeCancelRequest : WebRequestBasic
{
    public UserAccountChangeCodeCancelRequest(RequestCompleteDelegate _onDelegate) : base("changeDeviceCertificateCancel", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {

        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
        {
            UserDataManager.AccountChangeCode = string.Empty;
            UserDataManager.AccountChangeRemainSeconds = 0;
        }
        else
            return _result;

        return this.RequestComplete(_result);
    }
}
