using System;

/// <summary>
/// Gives one thanks point to another player: the viewer's daily allowance drops by one and the
/// target card takes the total the server reports.
/// </summary>
public class GiveToOthersThanksPointRequest : WebRequestBasic
{
    private uint _targetUserIndex;

    public GiveToOthersThanksPointRequest(uint _userIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("giveToOthersThanksPoint", _onDelegate)
    {
        _targetUserIndex = _userIndex;
        _requestJson.AddField("user_index", _userIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _resultType = Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (_resultType)
        {
            case 0:
                UserDataManager.DailyData.AddThanksGivePoint(-1);
                GamePlayerInfoCardBasic playerInfo = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_targetUserIndex);
                if (playerInfo != null)
                    playerInfo.SetThanksPoint(Convert.ToInt32(GetJsonToString(_json, "thanks_point")));
                break;
            case (int)GiveToOthersThanksPointRequestResult.RESULT_ENOUGH_THANKSPOINT:
                // The server has no allowance left for today, so the local count follows it.
                UserDataManager.DailyData.SetThanksGivePoint(0);
                break;
        }

        return RequestComplete(_resultType);
    }
}
