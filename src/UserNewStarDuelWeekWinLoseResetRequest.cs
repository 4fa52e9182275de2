/// <summary>
/// Does the same reset as the weekly duel reset request, but for the new-star duel. On success the
/// attack-history type zeroes NewStarDuelManager's weekly attack counts, and any other type zeroes
/// the weekly defence counts. The type is kept from construction so the response handler knows
/// which pair to clear, and every code reaches RequestComplete.
/// </summary>
public class UserNewStarDuelWeekWinLoseResetRequest : WebRequestBasic
{
    private DuelHistoryContaionType _type;

    public UserNewStarDuelWeekWinLoseResetRequest(DuelHistoryContaionType _duelHistoryContaionType, RequestCompleteDelegate _onDelegate) : base("userNewStarDuelWeekWinLoseReset", _onDelegate)
    {
        this._type = _duelHistoryContaionType;
        this._requestJson.AddField("type", ((int)this._type).ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
        {
            if (this._type == DuelHistoryContaionType.DHCT_ATT_HISTORY)
            {
                NewStarDuelManager.UserInfo.WeekAttackWinCount = 0;
                NewStarDuelManager.UserInfo.WeekAttackLoseCount = 0;
            }
            else
            {
                NewStarDuelManager.UserInfo.WeekDefenceWinCount = 0;
                NewStarDuelManager.UserInfo.WeekDefenceLoseCount = 0;
            }
        }

        return this.RequestComplete(_result);
    }
}
