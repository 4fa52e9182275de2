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
		int num = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return RequestComplete(num);
		}
		if (_json.GetField("soul_item_discount_list") != null)
		{
			JSONObject field = _json.GetField("soul_item_discount_list");
			for (int i = 0; i < field.Count; i++)
			{
				JSONObject jSONObject = field[i];
				if (jSONObject.GetField("goods_index") != null)
				{
					int num2 = int.Parse(GetJsonToString(jSONObject, "goods_index"));
					int num3 = int.Parse(GetJsonToString(jSONObject, "next_goods_index"));
					int seconds = int.Parse(GetJsonToString(jSONObject, "remain_seconds"));
					// Group 7 holds rune shop discounts and group 3 holds recruit discounts. The
					// window is messaged once for every discount entry, not once per list.
					ShopDiscountManager.InsertShopDiscountData(7, num2, num3, seconds);
					if ((bool)_scoutShopWindow)
					{
						_scoutShopWindow.SendMessage("FailBuyResult");
					}
				}
			}
		}
		if (_json.GetField("scout_discount_list") != null)
		{
			JSONObject field2 = _json.GetField("scout_discount_list");
			for (int j = 0; j < field2.Count; j++)
			{
				JSONObject jSONObject2 = field2[j];
				if (jSONObject2.GetField("goods_index") != null)
				{
					int num4 = int.Parse(GetJsonToString(jSONObject2, "goods_index"));
					int num5 = int.Parse(GetJsonToString(jSONObject2, "next_goods_index"));
					int seconds2 = int.Parse(GetJsonToString(jSONObject2, "remain_seconds"));
					ShopDiscountManager.InsertShopDiscountData(3, num4, num5, seconds2);
					if ((bool)_scoutShopWindow)
					{
						_scoutShopWindow.SendMessage("SetCurrentPage");
					}
				}
			}
		}
		return RequestComplete(num);
	}
}
