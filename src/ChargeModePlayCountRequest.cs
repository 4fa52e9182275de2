/// <summary>
/// Buys extra plays for a mode. On RR_OK it removes the currency whose type, code and amount the
/// server reports, so the client charges what the reply says, not a local price. It then stores the
/// growth-mode win limit and its reserve count from the reply, whatever mode_type was sent. A box
/// shows the new limit by replacing "#" in the local text. Every result ends in RequestComplete.
/// </summary>
public class ChargeModePlayCountRequest : WebRequestBasic
{
    public ChargeModePlayCountRequest(int _modeType, RequestCompleteDelegate _onDelegate)
        : base("chargeModePlayCount", _onDelegate)
    {
        _requestJson.AddField("mode_type", _modeType.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int nResult = int.Parse(GetJsonToString(_json, "result"));
        switch ((RequestResult)nResult)
        {
            case RequestResult.RR_OK:
                {
                    int buyCurrencyType = int.Parse(GetJsonToString(_json, "buy_type"));
                    int buyCurrencyCode = int.Parse(GetJsonToString(_json, "buy_code"));
                    int buyCurrencyNum = int.Parse(GetJsonToString(_json, "buy_count"));

					UserDataManager.RemoveUserCurrencyByClient(buyCurrencyType,	buyCurrencyCode, buyCurrencyNum);
						
                    UserDataManager.DailyData.SetGrowthModeWinLimitCount(int.Parse(GetJsonToString(_json, "growth_play_count")));
                    UserDataManager.DailyData.SetGrowthModeWinLimitReserveCount(int.Parse(GetJsonToString(_json, "growth_play_init_count")));

                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2431).Replace("#", 
                            UserDataManager.DailyData.GetGrowthModeWinLimitCount().ToString()), null, MsgBoxType.MSG_BASE, 0.0f,
                            MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                break;
        }

        return RequestComplete(nResult);
    }
}
