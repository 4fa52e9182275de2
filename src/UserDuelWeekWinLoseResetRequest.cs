/// <summary>
/// Resets the weekly duel win and loss counts for one history type. The type is kept from
/// construction and posted. On success, the attack-history type zeroes the weekly attack counts and
/// any other type zeroes the weekly defence counts. Every code reaches RequestComplete.
/// </summary>
public class UserDuelWeekWinLoseResetRequest : WebRequestBasic
{
    private DuelHistoryContaionType _type;

    public UserDuelWeekWinLoseResetRequest(DuelHistoryContaionType _duelHistoryContaionType, RequestCompleteDelegate _onDelegate) : base("userDuelWeekWinLoseReset", _onDelegate)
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
                DuelModeManager.SetDuelWeekAttackWinCount(0);
                DuelModeManager.SetDuelWeekAttackLoseCount(0);
            }
            else
            {
                DuelModeManager.SetDuelWeekDefenceWinCount(0);
                DuelModeManager.SetDuelWeekDefenceLoseCount(0);
            }
        }

        return this.RequestComplete(_result);
    }
}
