/*
 * Pays to refresh the territory shop. On code 0 it takes the cost given in the response, stores
 * the new timer and seed, and rebuilds the bought list from entries with buy_index, as the open
 * request does. Code 1 shows a lack-of-currency message for the shop's refresh currency type. That
 * code and any other non-zero code return without RequestComplete.
 */
using UnityEngine;

public class TerritoryShopRefreshRequest : WebRequestBasic
{
    public TerritoryShopRefreshRequest(RequestCompleteDelegate _onDelegate) : base("territoryShopRefresh", _onDelegate)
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

                TerritorialManager.ShopRemainSeconds = System.Convert.ToInt32(this.GetJsonToString(_json, "refresh_remain_seconds"));
                TerritorialManager.ShopRandomSeed = System.Convert.ToInt32(this.GetJsonToString(_json, "rand_seed"));

                // The list is cleared before refilling, so only the indices in this response
                // remain.
                TerritorialManager.ClearShopBuyList();

                for (int i = 0, _max = _json.Count; i < _max; i++)
                {
                    JSONObject _shopGoodsJson = _json[i];

                    if (_shopGoodsJson.GetField("buy_index") == null)
                        continue;

                    TerritorialManager.AddShopBuyList(System.Convert.ToInt32(this.GetJsonToString(_shopGoodsJson, "buy_index")));
                }
                break;

            case 1:
                // 영토상점 갱신 실패 (화폐부족)
                if (FindObjectManager.instance)
                {
                    // The message uses the refresh currency type from the trade goods list; the
                    // response's buy type is only read on success.
                    int _currencyType = ShopGoodsData.GetTerritoryTradeGoodsBasicList()._refreshType;

                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_currencyType), null, MsgBoxType.MSG_SHADOW_OK));
                }

                return _result;

            default:
                return _result;
        }

        return this.RequestComplete(_result);
    }
}
