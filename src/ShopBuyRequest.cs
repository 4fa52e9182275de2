/*
 * Buys one shop goods entry and applies the result locally. On success the paid currency is
 * deducted, and each returned child either grants an item or activates a timed use-item. Results
 * are collected in PurchaseManager, the goods' limit count rises by one and bonus items are
 * granted last. Codes 1 and 3 call PurchaseManager.OnFailed and return without RequestComplete.
 */
using UnityEngine;

public class ShopBuyRequest : WebRequestBasic
{
	private GoodsDataBasic _goodsBuyData;

	public ShopBuyRequest(GoodsDataBasic _goodsBasic, WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("shopBuy", _onDelegate)
	{
		_goodsBuyData = _goodsBasic;
		_requestJson.AddField("goods_index", _goodsBasic._index.ToString());
	}

	private void OnBonusItem(JSONObject _json)
	{
		if (_json.HasField("bonus"))
		{
			JSONObject jSONObject = _json["bonus"];
			for (int i = 0; i < jSONObject.Count; i++)
			{
				JSONObject jSONObject2 = jSONObject[i];
				if (jSONObject2.GetField("count") != null)
				{
					// A "cash" field on the entry, whatever its value, makes the last argument
					// true.
					UserDataManager.AddUserItemByClient(uint.Parse(GetJsonToString(jSONObject2, "index")), int.Parse(GetJsonToString(jSONObject2, "type")), int.Parse(GetJsonToString(jSONObject2, "code")), int.Parse(GetJsonToString(jSONObject2, "count")), jSONObject2.GetField("cash") != null);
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
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jSONObject = _json[i];
				RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
				// Children with "count" are plain items. A child without it but with
				// "active_item_index" is an active item with its remaining seconds.
				if (jSONObject.GetField("count") != null)
				{
					uint num3 = System.Convert.ToUInt32(GetJsonToString(jSONObject, "index"));
					randomGoodsBasic._type = System.Convert.ToInt32(GetJsonToString(jSONObject, "type"));
					randomGoodsBasic._code = System.Convert.ToInt32(GetJsonToString(jSONObject, "code"));
					randomGoodsBasic._count = System.Convert.ToInt32(GetJsonToString(jSONObject, "count"));
					UserDataManager.AddUserItemByClient(num3, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, jSONObject.GetField("cash") != null);
					PurchaseManager.Instance.AddResultGoodsItem(randomGoodsBasic);
				}
				else if (jSONObject.GetField("active_item_index") != null)
				{
					uint uUID = System.Convert.ToUInt32(GetJsonToString(jSONObject, "active_item_index"));
					int seconds = System.Convert.ToInt32(GetJsonToString(jSONObject, "remain_seconds"));
					int num4 = System.Convert.ToInt32(GetJsonToString(jSONObject, "active_item_code"));
					UseItemInvenManager.InsertUseItemInvenBaisic(new UseItemInvenBasic(uUID, num4, seconds));
					// The entry is looked up again by code after insertion, and if none is found
					// this child adds nothing to the results.
					UseItemInvenBasic useItemInvenBasicByCode = UseItemInvenManager.GetUseItemInvenBasicByCode(num4);
					if (useItemInvenBasicByCode == null)
					{
						continue;
					}
					ResourcesBasic resourceBasic = useItemInvenBasicByCode.GetResourceBasic();
					// Only resource type 3 appears in the results, shown as type 6 with its
					// resource code and a count of 1.
					if (resourceBasic != null && resourceBasic._resourceType == 3)
					{
						randomGoodsBasic._type = 6;
						randomGoodsBasic._code = resourceBasic._code;
						randomGoodsBasic._count = 1;
						PurchaseManager.Instance.AddResultGoodsItem(randomGoodsBasic);
					}
				}
			}
			ShopBuyLimitManager.AddLimitData(_goodsBuyData._goodsLimitCountField, 1);
			OnBonusItem(_json);
			break;
		}
		case 1:
			PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_NOT_ENOUGH);
			return num;
		case 3:
			PurchaseManager.Instance.OnFailed(PurchaseFailedType.PFT_LIMIT_COUNT);
			return num;
		}
		// Result 0, code 2 and any other unlisted code reach RequestComplete.
		return RequestComplete(num);
	}
}
