/*
 * Verifies a store purchase by sending its payload and purchase token to checkBilling. On success
 * it updates the cumulative payment total and tracking, records a buy-limit or hot-deal purchase,
 * and grants reward items and active items while adding them to the purchase result list. It then
 * finishes the purchase on the platform and grants bonus items. An already-processed result also
 * finishes the purchase, shows a message and returns early. An error result only shows a message
 * and returns early.
 */
using System;
using UnityEngine;

public class CheckBillingRquest : WebRequestBasic
{
    /// <summary>
    /// Held from construction so the platform purchase can be finished when the response arrives.
    /// </summary>
    private PurchasePaymentData _purchasePaymentData;

    public CheckBillingRquest(PurchasePaymentData _data, RequestCompleteDelegate _onDelegate)
        : base("checkBilling", _onDelegate)
    {
        _purchasePaymentData = _data;
        _requestJson.AddField("payload", _purchasePaymentData._dev_payload);
        _requestJson.AddField("purchase_token", _purchasePaymentData._purchase_token);
    }

    /// <summary>
    /// Grants items from an optional bonus array. Without it nothing happens. Each child with a
    /// count field is added, flagged as cash when the child has a cash field.
    /// </summary>
    void OnBonusItem(JSONObject _json)
    {
        if(_json.HasField("bonus") == false)
        {
            return;
        }

        JSONObject bonus = _json["bonus"];

        for (int i = 0, count = bonus.Count; i < count; i++)
        {
            JSONObject data = bonus[i];
            if (data.GetField("count") == null)
            {
                continue;
            }
            UserDataManager.AddUserItemByClient(uint.Parse(GetJsonToString(data, "index")), int.Parse(GetJsonToString(data, "type")), int.Parse(GetJsonToString(data, "code")), int.Parse(GetJsonToString(data, "count")), (data.GetField("cash") == null) == false);
        }
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = int.Parse(GetJsonToString(_json, "result"));
        switch (result)
        {
            case (int)PaymentResultType.PRT_SUCCESS:
                // Parsed with the invariant culture so a value such as "4.99" reads the same under
                // any device locale.
                float cumulativePay = float.Parse(GetJsonToString(_json, "cumulative_pay"), System.Globalization.CultureInfo.InvariantCulture);
                // The first-payment event fires only while the stored total is zero or less, that
                // is, before this payment is added.
                if(UserDataManager.UserData.CumulativePay <= 0)
                {
                    AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_FIRST_PAYMENT, UserDataManager.UserData.CumulativePay, cumulativePay);
                }
                AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CUMULATIVE_PAYMENT, UserDataManager.UserData.CumulativePay, cumulativePay);
                // Added after both tracking events, so the events receive the pre-purchase total
                // together with this payment.
                UserDataManager.UserData.CumulativePay += cumulativePay;
                int goodsIndex = Convert.ToInt32(GetJsonToString(_json, "goods_index"));
                int hotDealIndex = Convert.ToInt32(GetJsonToString(_json, "hotdeal_index"));
                int hotDealpackageIndex = Convert.ToInt32(GetJsonToString(_json, "hotdeal_package_index"));
                // Only one record is made, in order goods, then hot deal, then package. With goods
                // 0, hot deal 3 and package 5, only hot deal 3 is recorded. Goods needs a positive
                // index, while the others need only a non-zero one.
                if (goodsIndex > 0)
                {
                    GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(goodsIndex);
                    if(goodsBasic != null)
                    {
                        // Increments the purchase count on the goods' limit field by one.
                        ShopBuyLimitManager.AddLimitData(goodsBasic._goodsLimitCountField, 1);
                    }
                    else
                    {
                        GameUtil.Log("CheckBillingRquest _goodsBuyData null");
                    }                   
                }
                else if(hotDealIndex != 0)
                {
                    HotDealManager.AddBuyHotDealItem(hotDealIndex);
                    // The mail inventory is requested from the last known mail index.
                    WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex()));
                }
                else if(hotDealpackageIndex != 0)
                {
                    HotDealManager.AddBuyHotDealPackageBasic((uint)hotDealpackageIndex);
                    WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex()));
                }
                else
                {
                    GameUtil.Log("CheckBillingRquest HotDeal Index , goodsIndex 0");
                }

                // Each child is either a reward item (has type) or an active item (has
                // active_item_index). Other children are ignored.
                for (int i = 0, count = _json.Count; i < count; i++)
                {
                    JSONObject data = _json[i];
                    // A fresh entry is built per child and reaches the result list only through
                    // the two AddResultGoodsItem calls.
                    RandomGoodsBasic rewardBasic = new RandomGoodsBasic();
                    if (data.HasField("type") == true)
                    {
                        uint index = Convert.ToUInt32(GetJsonToString(data, "index"));
                        rewardBasic._type = Convert.ToInt32(GetJsonToString(data, "type"));
                        rewardBasic._code = Convert.ToInt32(GetJsonToString(data, "code"));
                        rewardBasic._count = Convert.ToInt32(GetJsonToString(data, "count"));
                        // The cash flag is true exactly when the child carries a cash field.
                        UserDataManager.AddUserItemByClient(index, rewardBasic._type, rewardBasic._code, rewardBasic._count, (data.GetField("cash") == null) == false);
                        PurchaseManager.Instance.AddResultGoodsItem(rewardBasic);
                    }
                    else if(data.HasField("active_item_index") == true)
                    {
                        uint activeItemIndex = Convert.ToUInt32(GetJsonToString(data, "active_item_index"));
                        int activeItemRemainSec = Convert.ToInt32(GetJsonToString(data, "remain_seconds"));
                        int activeItemCode = Convert.ToInt32(GetJsonToString(data, "active_item_code"));

                        // The active item is inserted first and then looked up by code to read its
                        // resource data.
                        UseItemInvenManager.InsertUseItemInvenBaisic(new UseItemInvenBasic(activeItemIndex, activeItemCode, activeItemRemainSec));
                       
                        UseItemInvenBasic useItemInven = UseItemInvenManager.GetUseItemInvenBasicByCode(activeItemCode);
                        if(useItemInven != null)
                        {
                            ResourcesBasic resourcesBas = useItemInven.GetResourceBasic();
                            if (resourcesBas != null)
                            {
                                // Only picture-change resources are added to the purchase results,
                                // as a resource entry with count 1.
                                if (resourcesBas._resourceType == (int)BoxOpenResourceType.BORT_CHANGE_PICTURE)
                                {
                                    rewardBasic._type = (int)RandomGoodsType.RGT_RESOURCE;
                                    rewardBasic._code = resourcesBas._code;
                                    rewardBasic._count = 1;
                                    PurchaseManager.Instance.AddResultGoodsItem(rewardBasic);
                                }
                            }
                        }
                    }
                }
                
                // The purchase is finished on the platform after all local grants, and bonus items
                // follow.
                PlatformManager.OnFinishPurchase(_purchasePaymentData);
                OnBonusItem(_json);
                break;
            // Already processed: the platform purchase is still finished, then a message is shown
            // and the method returns before RequestComplete.
            case (int)PaymentResultType.PRT_ALREADY_RESULT:
                PlatformManager.OnFinishPurchase(_purchasePaymentData);
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData("Already Result", null, MsgBoxType.MSG_SHADOW_OK));
                }
                return result;
            // On error the platform purchase is not finished. The method only shows the message
            // and returns.
            case (int)PaymentResultType.PRT_ERROR:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData("Fail Billing Request Code -1", null, MsgBoxType.MSG_SHADOW_OK));
                }
                return result;
        }

        // Success and unlisted results go through RequestComplete.
        return RequestComplete(result);
    }

}
