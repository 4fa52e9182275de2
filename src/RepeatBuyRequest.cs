/*
 * Loads per-goods repeat purchase counts and stores each one as a currency purchase bonus in
 * PackageManager. The result is compared through the RequestResult enum. Any non-success code
 * completes at once, and children without goods_index are skipped.
 */
using System;

public class RepeatBuyRequest : WebRequestBasic
{
	public RepeatBuyRequest(RequestCompleteDelegate _onDelegate) : base("selectRepeatBuyList", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int requestResult = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		RequestResult result = (RequestResult)requestResult;
		if (result != RequestResult.SUCCESS)
		{
			return RequestComplete(requestResult);
		}
		for (int jsonIndex = 0; jsonIndex < _json.Count; jsonIndex++)
		{
			JSONObject subJson = _json[jsonIndex];
			if (subJson.GetField("goods_index") != null)
			{
                PackageManager.SetCurrencyPurchaseBonus(Convert.ToInt32(base.GetJsonToString(subJson, "goods_index")), Convert.ToInt32(base.GetJsonToString(subJson, "count")));
			}
		}
		return RequestComplete(requestResult);
	}
}
