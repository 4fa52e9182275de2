/*
 * Sends the stored platform access token to the server for login. Success and any unlisted code go
 * through RequestComplete. Code 1 instead sends OnCompletePlatformLoginByOtherId to the account
 * window, if it is set and active, and returns without completing.
 */
using System;
using UnityEngine;

public class PlatformLoginRequest : WebRequestBasic
{
    private const int REQUEST_RESULT_FAIL = 1;

    private GameObject    _objectAccountGearingWindow;

    public PlatformLoginRequest(GameObject _obj, RequestCompleteDelegate _onDelegate) : base("platformLogin", _onDelegate)
    {
        this._objectAccountGearingWindow = _obj;

        // The token is read once here, when the request is built, not when it is sent.
        this._requestJson.AddField("access_token", UserDataManager.UserData.GetAccessToken());

        GameUtil.Log("PlatformLoginRequest");
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case REQUEST_RESULT_SUCCESS:
            {
                break;
            }
            case REQUEST_RESULT_FAIL:
            {
                if (this._objectAccountGearingWindow != null && _objectAccountGearingWindow.activeInHierarchy == true)
                {
                    this._objectAccountGearingWindow.SendMessage("OnCompletePlatformLoginByOtherId");
                }

                return requestResult;
            }
        }

        return RequestComplete(requestResult);
    }
}
