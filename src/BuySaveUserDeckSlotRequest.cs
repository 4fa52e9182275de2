/// <summary>
/// Buys one extra saved-deck slot with a request that carries no fields. On RR_OK it deducts gold
/// locally at the price for the current slot count, then stores the server's buy count and adds a
/// new custom deck. The price lookup must run before SetAddSaveSlot overwrites the count it reads.
/// The two local error codes show a message box, if a FindObjectManager exists, and return without
/// calling RequestComplete.
/// </summary>
public class BuySaveUserDeckSlotRequest : WebRequestBasic
{
    /// <summary>
    /// Values 1 and 2 are compared by casting them into RequestResult.
    /// </summary>
    private enum BuySaveUserDeckSlotRequestResult
    {
        BSUDSRR_ENOUGH_GOLD = 1,
        BSUDSRR_CANT_ADD = 2, //이미 종료된 서비스.
    }

    public BuySaveUserDeckSlotRequest(RequestCompleteDelegate _onDelegate)
        : base("buySaveUserDeckSlot", _onDelegate)
    {

    }

    public override int OnRequestParse(JSONObject _json)
    {
        int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch ((RequestResult)nResult)
        {
            case RequestResult.RR_OK:
                {
                    // The price uses the slot count from before this purchase: with n slots
                    // already bought, the price for n is charged, and only then is the count
                    // replaced.
                    UserDataManager.RemoveUserCurrencyByClient((int)IndividualCurrencyData.eCURRENCY_TYPE.CT_GOLD,
                        (int)IndividualCurrencyData.eGOLD_TYPE.GT_BUY_SAVE_USER_DECK, CharDeckInfoData.GetAddSlotPrice(UserDataManager.UserData.GetAddSaveSlot()));
                    // Convert.ToByte throws if the server's count is above 255 or not numeric.
                    UserDataManager.UserData.SetAddSaveSlot(System.Convert.ToByte(GetJsonToString(_json, "deck_slot_buy_count")));
                    CharDeckManager.AddNewCustomDeckBasic();
                }
                break;
            // Returns the code directly, so RequestComplete is skipped for this result.
            case (RequestResult)BuySaveUserDeckSlotRequestResult.BSUDSRR_ENOUGH_GOLD:
                {
                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_SHADOW_OK, 0.0f,
                            MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                return nResult;
            case (RequestResult)BuySaveUserDeckSlotRequestResult.BSUDSRR_CANT_ADD:
                {
                    // 계약 스쿨 전장 종료 후 서비스 중단.
                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1919), null, MsgBoxType.MSG_SHADOW_OK, 0.0f,
                            MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                return nResult;
        }
        return RequestComplete(nResult);
    }
}
