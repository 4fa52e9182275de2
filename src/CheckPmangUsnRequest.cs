/*
 * Sends the user's platform game id to the server chosen by a LocaleIPBasic rather than the
 * default URL. Result 1 sends AlreadyId to the stored window and returns early, and any other
 * result goes through RequestComplete.
 */
using System;
using UnityEngine;

public class CheckPmangUsnRequest : WebRequestBasic
{
    private LocaleIPBasic _selectIpBasic = null;
    private GameObject _objectWindow = null;

    public CheckPmangUsnRequest(LocaleIPBasic _ipBasic, GameObject _object, RequestCompleteDelegate _onDelegate)
    : base("checkPmangUsn", _onDelegate)
    {
        _selectIpBasic = _ipBasic;
        _objectWindow = _object;
        _requestJson.AddField("pmang_usn", UserDataManager.UserData.GetPlatformGameId());
    }

    /// <summary>
    /// The URL is the selected server's base URL followed by this request's path. The group code is
    /// logged with it.
    /// </summary>
    public override string GetRequestURL()
    {
        GameUtil.Log(_selectIpBasic._groupCode + " : " + _selectIpBasic._requestURL + _requestURL);
        return _selectIpBasic._requestURL + _requestURL;
    }

    private enum Result
    {
        ALREADY_ID = 1
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (result)
        {
            // The window receives AlreadyId with no argument and without a null check, and
            // RequestComplete is skipped.
            case (int)Result.ALREADY_ID:
                _objectWindow.SendMessage("AlreadyId");
                return result;
        }
        return RequestComplete(result);
    }
}
