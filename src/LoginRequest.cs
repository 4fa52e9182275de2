using UnityEngine;

/// <summary>
/// Logs the player in with the market type and the access token. An existing player's state is
/// filled and the initial data load queued as after joining; a new player goes on with newbie
/// state 0; a blocked player, maintenance or a blocked area or device is handed to the logo
/// screen.
/// </summary>
public class LoginRequest : NewbieIDRequest
{
    private GameObject _objectLogoInterface;

    public LoginRequest(GameObject _obj, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("loginUser", _onDelegate)
    {
        _objectLogoInterface = _obj;
        this._requestJson.AddField("market_type", ((int)UserDataManager.MarketType).ToString());
        this._requestJson.AddField("access_token", UserDataManager.UserData.GetAccessToken());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int requestResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (requestResult)
        {
            case 0:
                UserDataManager.UserData.SetNewbieState(System.Convert.ToInt32(GetJsonToString(_json, "newbie_state")));
                // The rest of the reply is the player's state as after joining, and so is the
                // chained initial data load.
                return base.OnRequestParse(_json);
            case (int)LoginRequestResult.RESULT_NEW_USER:
            case (int)LoginRequestResult.RESULT_INIT_DATA:
                UserDataManager.UserData.SetNewbieState(0);
                break;
            case (int)LoginRequestResult.RESULT_BLOCK_USER:
                UserDataManager.UserData.SetUserDataType(System.Convert.ToInt32(GetJsonToString(_json, "user_data_type")));
                UserDataManager.UserData.SetUserDataTypeRemainSeconds(System.Convert.ToInt32(GetJsonToString(_json, "remain_seconds")));
                _objectLogoInterface.SendMessage("OnBlockUser");
                return requestResult;
            case (int)LoginRequestResult.RESULT_SERVER_MAINTENANCE:
                _objectLogoInterface.SendMessage("OnMaintenance", GetJsonToString(_json, "announce"));
                return requestResult;
            case (int)LoginRequestResult.RESULT_BLOCK_AREA:
                _objectLogoInterface.SendMessage("SetBlockMent", LogoMsgType.MT_BLOCK_AREA);
                return requestResult;
            case (int)LoginRequestResult.RESULT_BLOCK_ROOT_DEVICE:
                _objectLogoInterface.SendMessage("SetBlockMent", LogoMsgType.MT_BLOCK_ROOT_DEVICE);
                return requestResult;
        }
        return RequestComplete(requestResult);
    }
}
