/*
 * Buys one hot deal goods item with a buyHotdeal request that carries the goods index, then
 * applies the server reply to client state. On success, OnRequestParse first subtracts the price
 * currency. It then grants each child entry that has a type field and hands each granted item to
 * PurchaseManager. After that it marks the goods index as bought in HotDealManager, applies any
 * bonus array through OnBonusItem, and requests the mail inventory starting from the last known
 * mail index. The four listed failure codes are reported to PurchaseManager and returned directly,
 * while success and any unlisted code end in RequestComplete.
 */
using System;
using UnityEngine;


public class HotDealShopBuyRequest : WebRequestBasic
{
    // 구매 대상 정보
    private GoodsDataBasic  _goodsBuyData       = null;

    private GameObject _objectShopWindow        = null;

    /// <summary>
    /// _goodsBasic must not be null, since its _index is read here to fill goods_index.
    /// </summary>
    public HotDealShopBuyRequest(GoodsDataBasic _goodsBasic, RequestCompleteDelegate _onDelegate)
        : base("buyHotdeal", _onDelegate)
    {
        // 구매 대상 설정
        _goodsBuyData           = _goodsBasic;

        // 요청
        _requestJson.AddField("goods_index", _goodsBuyData._index.ToString());
    }

    /// <summary>
    /// Does nothing when the reply has no bonus key, and skips bonus elements that lack a count
    /// field. The cash flag passed on is true whenever the element has a cash field at all,
    /// whatever its value.
    /// </summary>
    private void OnBonusItem(JSONObject _json)
    {
        // 추가 보너스 아이템
        if (_json.HasField("bonus") == false)
        {
            return;
        }

        JSONObject bonusJson = _json["bonus"];
        for (int i = 0, cnt = bonusJson.Count; i < cnt; ++i)
        {
            JSONObject resultJson = bonusJson[i];
            if (resultJson.GetField("count") == null)
            {
                continue;
            }

            UserDataManager.AddUserItemByClient(uint.Parse(RequestHelper.GetJsonToString(resultJson, "index")),
                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "type")),
                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "code")),
                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "count")),
                                                resultJson.GetField("cash") == null ? false : true);
        }
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // The result code alone picks the branch, and a code that is not listed falls through to
        // RequestComplete with no local change.
        int result = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "result"));
        switch (result)
        {
        case (int)WebServerModule.WSRET_TYPE.WSRT_SUCCESS:
            {
                int buyType = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "buy_type"));
                int buycode = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "buy_code"));
                int buyCount = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "buy_count"));
                
                // 재화 빼기.
                UserDataManager.RemoveUserCurrencyByClient(buyType, buycode, buyCount);

                // Only direct children that carry a type field count as granted items. The bonus
                // array is applied separately by OnBonusItem after this loop.
                for (int i = 0; i < _json.Count; ++i) 
                {
                    JSONObject resultJson = _json[i];
                    if (resultJson.HasField("type") == false)
                    {
                        continue;
                    }

                    // 결과 아이템 정보
                    RandomGoodsBasic bonusItemData = new RandomGoodsBasic();
                    uint addItemIndex = Convert.ToUInt32(RequestHelper.GetJsonToString(resultJson, "index"));
                    bonusItemData._type = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "type"));
                    bonusItemData._code = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "code"));
                    bonusItemData._count = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "count"));

                    // 재화 더하기.
                    UserDataManager.AddUserItemByClient(addItemIndex, bonusItemData._type, bonusItemData._code, bonusItemData._count, resultJson.GetField("cash") == null ? false : true);

                    // Called once per granted child, after the item has already been added to the
                    // local user data.
                    PurchaseManager.Instance.AddResultGoodsItem(bonusItemData);
                }
                
                
                // 상점목록에 추가, 정보 체크
                HotDealManager.AddBuyHotDealItem(_goodsBuyData._index);

                // 추가 보너스 아이템
                OnBonusItem(_json);

                // 우편 갱신 요청
                WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex(), null));
            }
            break;
        // Each failure case returns the code without reaching RequestComplete, so the currency,
        // the items and the bought marker stay untouched.
        case (int)WebServerModule.WSRET_TYPE.WSRT_NOT_ENOUGH:
            {
                PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_NOT_ENOUGH);
                return result;
            }
        case (int)WebServerModule.WSRET_TYPE.WSRT_NONE_GOODS:
            {
                PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_NONE_GOODS);
                return result;
            }
        case (int)WebServerModule.WSRET_TYPE.WSRT_HOTDEAL_SALES_TIMEOUT:
            {
                PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_SALES_TIMEOUT);
                return result;
            }
        case (int)WebServerModule.WSRET_TYPE.WSRT_LIMIT_COUNT:
            {
                PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_LIMIT_COUNT);
                return result;
            }
        }

        // Reached for success and for any result code that the switch does not list.
        return RequestComplete(result);
    }
}
