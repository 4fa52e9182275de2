/// <summary>
/// Loads the purchase-limit counters for every period into ShopBuyLimitManager. Each period's list
/// holds numbered keys that map onto a fixed id range, and its "rs" remaining seconds are stored
/// under the first id of that range.
/// </summary>
public class ShopBuyLimitRequest : WebRequestBasic
{
	public ShopBuyLimitRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectBuyLimit", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return RequestComplete(num);
		}
		JSONObject field = _json.GetField("oneDayList");
		// Keys "0" to "39" map to ids 1 to 40; the week, month and once lists use 101, 1001 and
		// 10001 as their bases instead.
		for (int i = 0; i <= 39; i++)
		{
			// int.Parse throws if any of these keys is missing, so each list must carry all forty
			// keys.
			ShopBuyLimitManager.SetLimitData(1 + i, int.Parse(GetJsonToString(field, i.ToString())));
		}
		ShopBuyLimitManager.SetLimitDateRemainSeconds(1, int.Parse(GetJsonToString(field, "rs")));
		JSONObject field2 = _json.GetField("oneWeekList");
		for (int i = 0; i <= 39; i++)
		{
			ShopBuyLimitManager.SetLimitData(101 + i, int.Parse(GetJsonToString(field2, i.ToString())));
		}
		ShopBuyLimitManager.SetLimitDateRemainSeconds(101, int.Parse(GetJsonToString(field2, "rs")));
		JSONObject field3 = _json.GetField("oneMonthList");
		for (int i = 0; i <= 39; i++)
		{
			ShopBuyLimitManager.SetLimitData(1001 + i, int.Parse(GetJsonToString(field3, i.ToString())));
		}
		ShopBuyLimitManager.SetLimitDateRemainSeconds(1001, int.Parse(GetJsonToString(field3, "rs")));
		JSONObject field4 = _json.GetField("onceList");
		for (int i = 0; i <= 39; i++)
		{
			ShopBuyLimitManager.SetLimitData(10001 + i, int.Parse(GetJsonToString(field4, i.ToString())));
		}
		// The once list is not read for "rs", and its remaining time is set to 0.
		ShopBuyLimitManager.SetLimitDateRemainSeconds(10001, 0);
		JSONObject field5 = _json.GetField("skillLimit");
		// The skill list has only five keys, mapped to ids 20001 to 20005.
		for (int i = 0; i <= 4; i++)
		{
			ShopBuyLimitManager.SetLimitData(20001 + i, int.Parse(GetJsonToString(field5, i.ToString())));
		}
		ShopBuyLimitManager.SetLimitDateRemainSeconds(20001, int.Parse(GetJsonToString(field5, "rs")));
		return RequestComplete(num);
	}
}
