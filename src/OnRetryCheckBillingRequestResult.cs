/*
 * Sends a pending store purchase to the server again for verification, using its payload and
 * purchase token, then applies the outcome on the client. On success it updates cumulative pay and
 * tracking events, records the bought goods or hot deal, and grants each returned item and timed
 * item. It then closes the purchase through PlatformManager, grants any bonus items and shows a
 * confirmation box. When the server finds no record, the purchase is closed but RequestComplete is
 * not run. When the store reports a failed purchase, nothing is changed.
 */
using System;
using UnityEngine;

public class OnRetryCheckBillingRequestResult : WebRequestBasic
{
	/// <summary>
	/// Kept so the same purchase can be passed to PlatformManager.OnFinishPurchase once the server
	/// has answered.
	/// </summary>
	private PurchasePaymentData _purchasePaymentData;
	public OnRetryCheckBillingRequestResult(PurchasePaymentData _data, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("checkBilling", _onDelegate)
	{
		_purchasePaymentData = _data;
		this._requestJson.AddField("payload", _purchasePaymentData._dev_payload); // 구매 고유 식별자
		this._requestJson.AddField("purchase_token", _purchasePaymentData._purchase_token); // 유저의 구매 토큰
	}

	private void OnBonusItem(JSONObject _json)
	{
		// A response without a bonus member grants nothing extra.
		if( _json.HasField("bonus") == false)
			return;

		JSONObject bonusItems = _json["bonus"];
		for(int j = 0, n = bonusItems.Count; j < n; j++)
		{
			JSONObject itemInfo = bonusItems[j];
			// Bonus entries without a count are skipped.
			if(itemInfo.GetField("count") == null)
			{
				continue;
			}

			UserDataManager.AddUserItemByClient( uint.Parse(GetJsonToString(itemInfo, "index")), 
			                                    int.Parse(GetJsonToString(itemInfo, "type")), 
			                                    int.Parse(GetJsonToString(itemInfo, "code")), 
			                                    int.Parse(GetJsonToString(itemInfo, "count")),
			                                    itemInfo.GetField("cash") != null);
		}
	}

	// 응답 파일 파싱.
	public override int OnRequestParse(JSONObject _json)
	{
		int resultCode = System.Int32.Parse(GetJsonToString(_json, "result"));

		switch(resultCode)
		{
		case (int)OnRetryCheckBillingResult.RESULT_SUCCESS_STYLE :
		{
			//구매 성공
			float _curPay = float.Parse(GetJsonToString(_json, "cumulative_pay"), System.Globalization.CultureInfo.InvariantCulture);

			// The first-payment event fires only while the stored total is 0 or less. With
			// CumulativePay 0 and a pay of 4.99, both events receive (0, 4.99) and the total
			// becomes 4.99; a later purchase sends only the cumulative event.
			if(UserDataManager.UserData.CumulativePay <= 0f)
				AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_FIRST_PAYMENT, UserDataManager.UserData.CumulativePay, _curPay);

			AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CUMULATIVE_PAYMENT, UserDataManager.UserData.CumulativePay, _curPay);
			UserDataManager.UserData.CumulativePay += _curPay;

			int purchseGoodsIndex = System.Convert.ToInt32(this.GetJsonToString(_json, "goods_index"));
			int hotDealIndex = System.Convert.ToInt32(this.GetJsonToString(_json, "hotdeal_index"));
			// A non-zero goods index takes priority; the hot deal index is only checked when the
			// goods index is 0.
			if(purchseGoodsIndex != 0)
			{
				GoodsDataBasic _goodsBuyData = ShopGoodsData.GetGoodsBasicByIndex(purchseGoodsIndex);
				if(_goodsBuyData != null)
				{
					// Adds one purchase to the goods' buy-limit counter.
					ShopBuyLimitManager.AddLimitData(_goodsBuyData._goodsLimitCountField, 1);
					PurchaseManager.Instance.CheckCurrencyPurchaseBonus(_goodsBuyData, true);
				}
				else
				{
					GameUtil.Log("OnRetryCheckBillingRequestResult _goodsBuyData null");
				}
			}
			else if(hotDealIndex != 0)
			{
				HotDealManager.AddBuyHotDealItem(hotDealIndex);
			}
			else
			{
				GameUtil.Log("OnRetryCheckBillingRequestResult HotDeal Index , goodsIndex 0");
			}

			// Each member is handled as one of two kinds. An entry with a count is a plain item,
			// granted and listed for the result. An entry with an active_item_index is a timed
			// item, inserted into the use-item inventory and listed only if its resource is a
			// profile frame.
			for (int i = 0 ; i < _json.Count ; i++)
			{
				JSONObject itemInfo = _json[i];
				RandomGoodsBasic goods = new RandomGoodsBasic();
							
				if (itemInfo.GetField("count") != null)
				{
					uint index = System.Convert.ToUInt32(this.GetJsonToString(itemInfo, "index"));

					goods._type = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "type"));
					goods._code = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "code"));
					goods._count = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "count"));

					UserDataManager.AddUserItemByClient(index, goods._type, goods._code, goods._count, itemInfo.GetField("cash") != null);
					PurchaseManager.Instance.AddResultGoodsItem(goods);
				}
				else if(itemInfo.GetField("active_item_index") != null)
				{
					uint invenIndex = System.Convert.ToUInt32(this.GetJsonToString(itemInfo, "active_item_index"));
					int remainSeconds = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "remain_seconds"));
					int code = System.Convert.ToInt32(this.GetJsonToString(itemInfo, "active_item_code"));
				
					UseItemInvenManager.InsertUseItemInvenBaisic(new UseItemInvenBasic(invenIndex, code, remainSeconds));

					// The item is looked up by code after insertion, so its resource type can be
					// checked.
					UseItemInvenBasic _useItemInfo = UseItemInvenManager.GetUseItemInvenBasicByCode(code);
					if(_useItemInfo != null)
					{
						ResourcesBasic _resourceInfo = _useItemInfo.GetResourceBasic();
						if(_resourceInfo != null && _resourceInfo._resourceType == (int)ResourceType.RT_PROFILE_FRAME)
						{
							goods._type = (int)PurchaseRequestGoodsType.PRGT_PROFILEFRAME;
							goods._code = _resourceInfo._code;
							goods._count = 1;

							PurchaseManager.Instance.AddResultGoodsItem(goods);
						}
					}
				}
			}

			// The purchase is closed only after all goods and timed items have been applied.
			PlatformManager.OnFinishPurchase(_purchasePaymentData);
			OnBonusItem(_json);

			if(FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2484), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, 
				                                                            MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
			break;
		// Closes the purchase and returns the code directly, without going through
		// RequestComplete.
		case (int)OnRetryCheckBillingResult.RESULT_DB_SELECT_NOT_EXIST_STYLE :
			//결제 진행중 에러 발생
			PlatformManager.OnFinishPurchase(_purchasePaymentData);
			return resultCode;
		// Returns the code without closing the purchase or calling RequestComplete.
		case (int)OnRetryCheckBillingResult.RESULT_PURCHASE_STATE_FAILED_STYLE:
			//결제 옵션 실패 (유저가 구매 거부)
			return resultCode;
		}

		return RequestComplete(resultCode);
	}
}
