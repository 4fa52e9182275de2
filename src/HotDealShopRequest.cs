/*
 * Loads the current hot deal shop with a selectHotdeal request for a given hot deal index and
 * rebuilds HotDealManager from the reply. InitHotDealManager runs before the result is checked, so
 * it runs on failed replies too. On success the code stores the shop index and the start and end
 * countdowns in seconds. It then adds each child either as a sellable goods entry or as an already
 * bought index, and asks an open shop window to recheck itself. Every result code ends at
 * RequestComplete.
 */
using System;
using UnityEngine;


public class HotDealShopRequest : WebRequestBasic
{
    public HotDealShopRequest(uint _hotDealIndex, RequestCompleteDelegate _onDelegate) 
            : base("selectHotdeal", _onDelegate)
    {
        _requestJson.AddField("hotdeal_index", _hotDealIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "result"));

        // 핫딜 상점 정보 초기화
        HotDealManager.InitHotDealManager();

        // WSRT_NOT_ENOUGH has its own case but does nothing beyond the shared RequestComplete, the
        // same as any unlisted code.
        switch (result) 
        {
        case (int)WebServerModule.WSRET_TYPE.WSRT_SUCCESS:
            {
                // 핫딜 상점 인덱스
                HotDealManager.SetHotDealIndex(uint.Parse(RequestHelper.GetJsonToString(_json, "hotdeal_index")));

                // 핫딜 시작시간, 핫딜 타임의 종료 시간이 몇 초 남았는가.
                HotDealManager.SetRemainHotDealEndSec(int.Parse(RequestHelper.GetJsonToString(_json, "end_seconds")));

                // 핫딜 시작시간, 핫딜 오픈시간이 몇초 남았는가.
                HotDealManager.SetRemainHotDealStartSec(int.Parse(RequestHelper.GetJsonToString(_json, "start_seconds")));

                // A child that has item_index becomes a goods entry, and buy_index is checked only
                // when item_index is absent. Children with neither key are ignored.
                for (int i = 0; i < _json.Count; ++i) 
                {
                    JSONObject resultJson = _json[i];

                    // 핫딜 상점 목록 아이템
                    if (resultJson.GetField("item_index") != null)
                    {
                        // The goods are built from the item index, type, code and count, then the
                        // price type, code and count, in that order, followed by the constant 2.
                        HotDealManager.AddHotDealItemBasic(new GoodsDataBasic(int.Parse(RequestHelper.GetJsonToString(resultJson, "item_index")),
                                                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "item_type")),
                                                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "item_code")),
                                                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "item_count")),
                                                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "buy_type")),
                                                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "buy_code")),
                                                                                int.Parse(RequestHelper.GetJsonToString(resultJson, "buy_count")),
                                                                                2));
                    }
                    // 한번만 구매할 수 있는 핫딜 상품
                    else if (resultJson.GetField("buy_index") != null)
                    {
                        HotDealManager.AddBuyHotDealItem(int.Parse(RequestHelper.GetJsonToString(resultJson, "buy_index")));
                    }
                }

                // Runs only after every entry is added, so the window is notified once with the
                // full list in place.
                UpdateHotdealShop();
            }
            break;
        case (int)WebServerModule.WSRET_TYPE.WSRT_NOT_ENOUGH:
            break;
        }

        return RequestComplete(result);
    }

    /// <summary>
    /// Sends CheckHotdealShopChange only when FindObjectManager exists and the object named
    /// ShopWindow - Modal is found and active in the hierarchy. In every other case nothing
    /// happens.
    /// </summary>
    private void UpdateHotdealShop()
    {
        if (FindObjectManager.instance != null)
        {
            GameObject hotdealShopModal = FindObjectManager.instance.GetObject("ShopWindow - Modal");
            if (hotdealShopModal != null && hotdealShopModal.activeInHierarchy)
            {
                hotdealShopModal.SendMessage("CheckHotdealShopChange");
            }
        }
    }
}
