/*
 * Loads the active discounts for the soul item shop and the scout shop into ShopDiscountManager,
 * keyed by shop type. Each entry maps a goods index to the next goods index, with a remaining time
 * in seconds. If the window object given to the constructor still exists, it is messaged once for
 * each inserted entry: "FailBuyResult" for a soul item entry and "SetCurrentPage" for a scout
 * entry.
 */
using UnityEngine;

public class ShopDiscountRequest : WebRequestBasic
{
	private GameObject _scoutShopWindow;

	public ShopDiscountRequest(GameObject _scoutShopWindow, WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectShopDiscount", _onDelegate)
	{
		this._scoutShopWindow = _scoutShopWindow;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		// Either list may be absent, and a missing list is simply skipped.
		if (_json.GetField("soul_item_discount_list") != null)
		{
			JSONObject soulItemDiscountList = _json.GetField("soul_item_discount_list");
			for (int i = 0; i < soulItemDiscountList.Count; i++)
			{
				JSONObject jsonDiscount = soulItemDiscountList[i];
				if (jsonDiscount.GetField("goods_index") != null)
				{
					int goodsIndex = int.Parse(GetJsonToString(jsonDiscount, "goods_index"));
					int nextGoodsIndex = int.Parse(GetJsonToString(jsonDiscount, "next_goods_index"));
					int seconds = int.Parse(GetJsonToString(jsonDiscount, "remain_seconds"));
					ShopDiscountManager.InsertShopDiscountData((int)ShopType.ST_SOULITEM, goodsIndex, nextGoodsIndex, seconds);
					// The bool cast is false for a null or destroyed object, so no message is sent
					// in that case.
					if ((bool)_scoutShopWindow)
					{
						_scoutShopWindow.SendMessage("FailBuyResult");
					}
				}
			}
		}
		if (_json.GetField("scout_discount_list") != null)
		{
			JSONObject scoutDiscountList = _json.GetField("scout_discount_list");
			for (int j = 0; j < scoutDiscountList.Count; j++)
			{
				JSONObject jsonDiscount = scoutDiscountList[j];
				if (jsonDiscount.GetField("goods_index") != null)
				{
					int goodsIndex = int.Parse(GetJsonToString(jsonDiscount, "goods_index"));
					int nextGoodsIndex = int.Parse(GetJsonToString(jsonDiscount, "next_goods_index"));
					int seconds = int.Parse(GetJsonToString(jsonDiscount, "remain_seconds"));
					ShopDiscountManager.InsertShopDiscountData((int)ShopType.ST_SCOUT, goodsIndex, nextGoodsIndex, seconds);
					if ((bool)_scoutShopWindow)
					{
						_scoutShopWindow.SendMessage("SetCurrentPage");
					}
				}
			}
		}
		return RequestComplete(result);
	}
}
