/*
 * Buys one goods entry from the territory shop and applies the purchase on the client. The
 * constructor keeps the goods data and posts its index. On code 0 the cost from the response is
 * removed from the user's currency, and each bought item is added to the user and to
 * PurchaseManager's result list. The goods index is then recorded as bought and counted once
 * against its purchase limit. Codes 1 and 3 report a failure type to PurchaseManager. Code 2
 * stores the new timer and seed, empties the bought list and tells the window to redraw. Every
 * non-zero code returns without RequestComplete.
 */
using UnityEngine;

public class TerritoryShopBuyRequest : WebRequestBasic
{
    private GameObject _objectShopWindow;
    private GoodsDataBasic _goodsBuyData;

    public TerritoryShopBuyRequest(GameObject _objectShop, GoodsDataBasic _goodsDataBasic, RequestCompleteDelegate _onDelegate) : base("territoryShopBuy", _onDelegate)
    {
        this._objectShopWindow = _objectShop;
        this._goodsBuyData = _goodsDataBasic;

        this._requestJson.AddField("goods_index", _goodsDataBasic._index.ToString());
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

                // The cost comes from the response's buy type, code and count, not from the goods
                // data that was sent.
                UserDataManager.RemoveUserCurrencyByClient(_buyType, _buyCode, _buyCount);

                for (int i = 0; i < _json.Count; i++)
                {
                    JSONObject _buyItemData = _json[i];

                    RandomGoodsBasic _goodsBasic = new RandomGoodsBasic();

                    // Only entries with a count field are treated as bought items, although a
                    // RandomGoodsBasic is created for every entry.
                    if (_buyItemData.GetField("count") != null)
                    {
                        uint _buyItemIndex = System.Convert.ToUInt32(this.GetJsonToString(_buyItemData, "index"));
                        _goodsBasic._type = System.Convert.ToInt32(this.GetJsonToString(_buyItemData, "type"));
                        _goodsBasic._code = System.Convert.ToInt32(this.GetJsonToString(_buyItemData, "code"));
                        _goodsBasic._count = System.Convert.ToInt32(this.GetJsonToString(_buyItemData, "count"));

                        UserDataManager.AddUserItemByClient(_buyItemIndex, _goodsBasic._type, _goodsBasic._code, _goodsBasic._count);

                        PurchaseManager.Instance.AddResultGoodsItem(_goodsBasic);
                    }
                }

                TerritorialManager.AddShopBuyList(this._goodsBuyData._index);
                ShopBuyLimitManager.AddLimitData(this._goodsBuyData._goodsLimitCountField, 1);

                break;

            case 1:
                // 골드 부족
                PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_NOT_ENOUGH);
                return _result;

            case 3:
                // 구매 횟수 초과
                PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_LIMIT_COUNT);
                return _result;

            case 2:
                // 영토 상점 구매 실패, 이미 다른 곳에서 갱신이 발생함
                TerritorialManager.ShopRemainSeconds = System.Convert.ToInt32(this.GetJsonToString(_json, "refresh_remain_seconds"));
                TerritorialManager.ShopRandomSeed = System.Convert.ToInt32(this.GetJsonToString(_json, "rand_seed"));

                // The bought list is emptied to match the new shop state before the window is told
                // to redraw.
                TerritorialManager.ClearShopBuyList();

                if (this._objectShopWindow != null && this._objectShopWindow.activeInHierarchy)
                    this._objectShopWindow.SendMessage("OnRefreshGoodsComplete");

                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2671), null, MsgBoxType.MSG_SHADOW_OK));

                return _result;

            default:
                return _result;
        }

        return this.RequestComplete(_result);
    }
}
