/*
 * Pays to open another territory shop slot. On code 0 the cost from the response is taken and the
 * new open slot count is stored. Code 1 shows a lack-of-currency message for the goods that would
 * open the next slot, and code 2 shows a quantity-limit message. Non-zero codes return without
 * RequestComplete.
 */
using UnityEngine;

public class TerritoryShopSlotOpenRequest : WebRequestBasic
{
    public TerritoryShopSlotOpenRequest(RequestCompleteDelegate _onDelegate) : base("territoryShopSlotOpen", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        switch (_result)
        {
            case 0:
                int _buyType = System.Convert.ToInt32(this.GetJsonToString(_json, "buy_type"));
                int _buyCode = System.Convert.ToInt32(this.GetJsonToString(_json, "buy_code"));
                int _buyCount = System.Convert.ToInt32(this.GetJsonToString(_json, "buy_count"));

                UserDataManager.RemoveUserCurrencyByClient(_buyType, _buyCode, _buyCount);

                TerritorialManager.ShopOpenSlot = System.Convert.ToInt32(this.GetJsonToString(_json, "open_slot"));
                break;

            case 1:
                // 화폐 부족
                SlotOpenGoods _slotOpenGoods = ShopGoodsData.GetTerritoryTradeGoodsBasicList().GetSlotOpenGoods(TerritorialManager.ShopOpenSlot);

                if (_slotOpenGoods != null)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_slotOpenGoods._type), null, MsgBoxType.MSG_SHADOW_OK));

                return _result;

            case 2:
                // 수량 제한 초과
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2672), null, MsgBoxType.MSG_SHADOW_OK));

                return _result;

            default:
                return _result;
        }

        return this.RequestComplete(_result);
    }
}
