/*
 * Loads the player's territory summary. Any non-OK result is logged and returned without
 * RequestComplete. On success the search count is stored, the territory is marked open and the
 * request completes.
 */
using System;

public class TerritoryInfoRequest : WebRequestBasic
{
	public TerritoryInfoRequest(RequestCompleteDelegate _onDelegate)
		: base("selectTerritoryUserInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		RequestResult requestResult = (RequestResult)result;
		if (requestResult != RequestResult.RR_OK)
		{
			GameUtil.Log("TerritoryInfoRequest _resultType : " + result);
			return result;
		}
		TerritorialManager.SearchCount = Convert.ToInt32(GetJsonToString(_json, "search_count"));
		// The territory is open to a player whose territory info the server gives.
		TerritorialManager.OpenTerritory = true;
		return RequestComplete(result);
	}
}
