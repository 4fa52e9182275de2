/*
 * Buys one soul-item shop entry, identified by its goods index, and applies the server's answer on
 * the client. On result 0 it deducts the paid currency and adds each granted item to the user's
 * data and the purchase result list. It then counts one purchase toward the entry's buy limit and
 * records a shop-7 discount entry that points at the next goods index. Results 1, 3 and 4 report a
 * failure to PurchaseManager and return without calling RequestComplete, while every other code
 * ends in RequestComplete.
 */
using System;

public class SoulItemShopBuyRequest : WebRequestBasic
{
	/// <summary>
	/// Kept so that, after the response arrives, the success path can read the entry's limit field,
	/// index and next goods index.
	/// </summary>
	private GoodsDataBasic _goodsBuyData;

	public SoulItemShopBuyRequest(GoodsDataBasic _goodsBasic, RequestCompleteDelegate _onDelegate)
		: base("soulItemShopBuy", _onDelegate)
	{
		_goodsBuyData = _goodsBasic;
		_requestJson.AddField("goods_index", _goodsBasic._index.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
		{
			int num2 = Convert.ToInt32(GetJsonToString(_json, "buy_type"));
			int num3 = Convert.ToInt32(GetJsonToString(_json, "buy_code"));
			int num4 = Convert.ToInt32(GetJsonToString(_json, "buy_count"));
			UserDataManager.RemoveUserCurrencyByClient(num2, num3, num4);
			// Every child of the response is visited, and only those holding a "count" field are
			// treated as granted items.
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jSONObject = _json[i];
				RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
				if (jSONObject.GetField("count") != null)
				{
					uint uiIndex = Convert.ToUInt32(GetJsonToString(jSONObject, "index"));
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(jSONObject, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(jSONObject, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(jSONObject, "count"));
					// The final flag is true exactly when the item entry also carries a "cash"
					// field.
					UserDataManager.AddUserItemByClient(uiIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, jSONObject.GetField("cash") != null);
					if (randomGoodsBasic._type == 19)
					{
						ChannelManager.instance.SendAlarm(ElementType.ET_SOUL_ITEM, 17, (uint)randomGoodsBasic._code);
					}
					PurchaseManager.Instance.AddResultGoodsItem(randomGoodsBasic);
				}
			}
			ShopBuyLimitManager.AddLimitData(_goodsBuyData._goodsLimitCountField, 1);
			ShopDiscountManager.InsertShopDiscountData(7, _goodsBuyData._index, _goodsBuyData._nextGoodsIndex, ShopGoodsData.GetShopSaleSeconds(7));
			break;
		}
		case 1:
			PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_NOT_ENOUGH);
			return num;
		case 3:
			PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_LIMIT_COUNT);
			return num;
		case 4:
			PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_SHOP_DISCOUNT_TIMEOUT);
			return num;
		}
		return RequestComplete(num);
	}
}
