/*
 * Sends a scout shop purchase for one goods entry and applies the server's answer to local state.
 * The constructor builds the request body from the goods data. On success, OnRequestParse deducts
 * the paid currency and grants each returned item. It then raises the goods' purchase-limit count,
 * records a discount entry for the next goods and finally grants any bonus items. Result codes 1
 * to 4 report the failure and return early without calling RequestComplete.
 */
using UnityEngine;

public class ScoutShopBuyRequest : WebRequestBasic
{
	private GoodsDataBasic _goodsBuyData;

	public ScoutShopBuyRequest(uint _eventIndex, GoodsDataBasic _goodsBasic, WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("scoutShopBuy", _onDelegate)
	{
		// Stored before the fields are added because GetFreeScoutCount reads it.
		_goodsBuyData = _goodsBasic;
		_requestJson.AddField("goods_index", _goodsBuyData._index.ToString());
		_requestJson.AddField("create_index", _eventIndex.ToString());
		_requestJson.AddField("count", _goodsBasic._popularCount.ToString());
		_requestJson.AddField("free_scout", GetFreeScoutCount().ToString());
	}

	/// <summary>
	/// Returns the daily free scout count only when the goods allow free scouts (_useFreeScout
	/// above zero). Null goods or a zero value give 0, which is sent as "0".
	/// </summary>
	private int GetFreeScoutCount()
	{
		if (_goodsBuyData == null)
		{
			return 0;
		}
		if (_goodsBuyData._useFreeScout > 0)
		{
			return UserDataManager.DailyData.GetFreeScoutCount();
		}
		return 0;
	}

	private void OnBonusItem(JSONObject _json)
	{
		if (_json.HasField("bonus"))
		{
			JSONObject jSONObject = _json["bonus"];
			// Bonus entries without a "count" field are skipped.
			for (int i = 0; i < jSONObject.Count; i++)
			{
				JSONObject jSONObject2 = jSONObject[i];
				if (jSONObject2.GetField("count") != null)
				{
					UserDataManager.AddUserItemByClient(uint.Parse(GetJsonToString(jSONObject2, "index")), int.Parse(GetJsonToString(jSONObject2, "type")), int.Parse(GetJsonToString(jSONObject2, "code")), int.Parse(GetJsonToString(jSONObject2, "count")));
				}
			}
		}
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
		{
			int type = System.Convert.ToInt32(GetJsonToString(_json, "buy_type"));
			int num2 = System.Convert.ToInt32(GetJsonToString(_json, "buy_code"));
			int count = System.Convert.ToInt32(GetJsonToString(_json, "buy_count"));
			UserDataManager.RemoveUserCurrencyByClient(type, num2, count);
			// Walks every child of the response, and only children carrying a "count" field are
			// treated as granted items.
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jSONObject = _json[i];
				if (jSONObject.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint num3 = System.Convert.ToUInt32(GetJsonToString(jSONObject, "index"));
					randomGoodsBasic._type = System.Convert.ToInt32(GetJsonToString(jSONObject, "type"));
					randomGoodsBasic._code = System.Convert.ToInt32(GetJsonToString(jSONObject, "code"));
					randomGoodsBasic._count = System.Convert.ToInt32(GetJsonToString(jSONObject, "count"));
					UserDataManager.AddUserItemByClient(num3, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count);
					// An item of type 1 also sends an ET_CHAR alarm with the item's index.
					if (randomGoodsBasic._type == 1)
					{
						ChannelManager.instance.SendAlarm(ElementType.ET_CHAR, 3, num3);
					}
					PurchaseManager.Instance.AddResultGoodsItem(randomGoodsBasic);
					PackageManager.CheckScoutChar(num3);
				}
			}
			// Adds one to this goods' limit counter. It then stores a discount entry under shop
			// type 3 that points at _nextGoodsIndex, timed by that shop type's sale seconds.
			ShopBuyLimitManager.AddLimitData(_goodsBuyData._goodsLimitCountField, 1);
			ShopDiscountManager.InsertShopDiscountData(3, _goodsBuyData._index, _goodsBuyData._nextGoodsIndex, ShopGoodsData.GetShopSaleSeconds(3));
			OnBonusItem(_json);
			break;
		}
		case 1:
			PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_NOT_ENOUGH);
			return num;
		case 2:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(5031), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return num;
		case 3:
			PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_LIMIT_COUNT);
			return num;
		case 4:
			PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_SHOP_DISCOUNT_TIMEOUT);
			return num;
		}
		// Result 0 and any code not listed above reach RequestComplete.
		return RequestComplete(num);
	}
}
