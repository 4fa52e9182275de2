using System;

public class TerritoryInfoRequest : WebRequestBasic
{
	public TerritoryInfoRequest(RequestCompleteDelegate _onDelegate)
		: base("selectTerritoryUserInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		RequestResult requestResult = (RequestResult)num;
		// Any non-zero result is logged and returned without RequestComplete, so the callback only
		// fires on success.
		if (requestResult != 0)
		{
			GameUtil.Log("TerritoryInfoRequest _resultType : " + num);
			return num;
		}
		int num2 = Convert.ToInt32(GetJsonToString(_json, "search_count"));
		TerritorialManager.SearchCount = num2;
		// The territory is open to a player whose territory info the server gives.
		TerritorialManager.OpenTerritory = true;
		return RequestComplete(num);
	}
}
