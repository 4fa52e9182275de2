/// <summary>
/// 인벤토리 슬롯 개수 늘리기
/// </summary>
using System;

/// <summary>
/// Requests a capacity increase for one inventory type. On result 0 it raises the local maximum by
/// one step, shows a confirmation and deducts gold. Results 1 and 2 only show a message.
/// </summary>
public class InventoryOpenRequest : WebRequestBasic
{
    /// <summary>
    /// Inventory type as an ElementType value. It is sent as inven_type and cast back to
    /// ElementType when the response is parsed.
    /// </summary>
    private int _elementType = 0;

    public InventoryOpenRequest(int _etype, RequestCompleteDelegate _onDelegate)
        : base("inventoryOpen", _onDelegate)
    {
        _elementType = _etype;
        _requestJson.AddField("inven_type", _elementType.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(GetJsonToString(_json, "result"));
        int count = 0;
        switch (result)
        {
            case 0:
                // The gold cost is read before the type switch and is deducted below for any
                // successful type, including types that have no case here.
                int needGold = GameDefaultData.Data.GetSlotAddNeedGold((ElementType)_elementType);
                switch ((ElementType)_elementType)
                {
                    case ElementType.ET_CHAR:
                        // Every type grows by _charInvenSlotOpenCount. For example, a current
                        // maximum of 60 with a step of 5 gives 65.
                        count = UserDataManager.UserData.GetMaxCharInventory() + GameDefaultData.Data._charInvenSlotOpenCount;
                        // Number of expansions beyond the default. With default 50, step 5 and new
                        // count 65, this gives (65 - 50) / 5 = 3.
                        int addCharSlotCount = (count - NewbieContentsData.GetDefaultCharInven()) / GameDefaultData.Data._charInvenSlotOpenCount;
                        AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_ADD_CHAR_INVEN_COUNT, addCharSlotCount);
                        UserDataManager.UserData.SetMaxCharInventory(count);

                        if (FindObjectManager.instance != null)
                        {
                            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1432), null, MsgBoxType.MSG_BASE));
                        }
                        break;
                    case ElementType.ET_EQUIP:
                        count = UserDataManager.UserData.GetMaxEquipInventory() + GameDefaultData.Data._charInvenSlotOpenCount;
                        UserDataManager.UserData.SetMaxEquipInventory(count);

                        if (FindObjectManager.instance != null)
                        {
                            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2248), null, MsgBoxType.MSG_BASE));
                        }
                        break;
                    case ElementType.ET_SOUL_ITEM:
                        count = UserDataManager.UserData.GetMaxSoulItemInventory() + GameDefaultData.Data._charInvenSlotOpenCount;
                        UserDataManager.UserData.SetMaxSoulItemInventory(count);

                        if (FindObjectManager.instance != null)
                        {
                            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6660), null, MsgBoxType.MSG_BASE));
                        }
                        break;
                }

                // Gold is removed locally with the amount looked up above, not a value from the
                // response.
                UserDataManager.RemoveUserCurrencyByClient((int)CurrencyType.GOLD, 0, needGold);
                GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._characterInvenSlotAdd);
                break;
            // Result 1 shows the generic gold-shortage text for the gold currency.
            case 1:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack((int)CurrencyType.GOLD), null, MsgBoxType.MSG_BASE));
                }
                break;
            case 2:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1431), null, MsgBoxType.MSG_BASE));
                }
                break;
        }
        // All three handled results, and any other code, return through RequestComplete.
        return RequestComplete(result);
    }
}
