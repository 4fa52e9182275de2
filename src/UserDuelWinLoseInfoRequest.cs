/// <summary>
/// Loads the user's all-time duel record. On success the total attack and defence win and loss
/// counts from the response are stored in DuelModeManager, and every code then reaches
/// RequestComplete.
/// </summary>
public class UserDuelWinLoseInfoRequest : WebRequestBasic
{
    public UserDuelWinLoseInfoRequest(RequestCompleteDelegate _onDelegate) : base("userDuelWinLoseInfo", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
        {
            // Convert.ToInt32 throws FormatException when a count is not an integer string.
            DuelModeManager.SetDuelTotalAttackWinCount(System.Convert.ToInt32(this.GetJsonToString(_json, "duel_total_attack_win_count")));
            DuelModeManager.SetDuelTotalAttackLoseCount(System.Convert.ToInt32(this.GetJsonToString(_json, "duel_total_attack_lose_count")));
            DuelModeManager.SetDuelTotalDefenceWinCount(System.Convert.ToInt32(this.GetJsonToString(_json, "duel_total_defence_win_count")));
            DuelModeManager.SetDuelTotalDefenceLoseCount(System.Convert.ToInt32(this.GetJsonToString(_json, "duel_total_defence_lose_count")));
        }

        return this.RequestComplete(_result);
    }
}
