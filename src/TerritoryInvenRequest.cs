/*
 * Loads the player's own territory entries, and a nonzero result completes at once with nothing
 * applied. On success, each child with an object index becomes a new TerritoryInvenBasic inserted
 * into TerritorialManager. An in-game alarm is then raised when the notification manager exists,
 * and the request completes.
 */
using System;

public class TerritoryInvenRequest : WebRequestBasic
{
	public TerritoryInvenRequest(RequestCompleteDelegate _onDelegate)
		: base("selectTerritoryInven", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		int i = 0;
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject jsonInven = _json[i];
			// Only children holding an "object_index" field count as entries, and plain fields
			// such as "result" are passed over.
			if (jsonInven.GetField("object_index") != null)
			{
				TerritorialManager.InsertInven(new TerritoryInvenBasic(Convert.ToInt32(GetJsonToString(jsonInven, "object_index")), Convert.ToInt32(GetJsonToString(jsonInven, "looted_count")), Convert.ToInt32(GetJsonToString(jsonInven, "complete_seconds")), Convert.ToByte(GetJsonToString(jsonInven, "state")), Convert.ToInt32(GetJsonToString(jsonInven, "boost_flag"))));
			}
		}
		if ((bool)NotificationManager.instance)
		{
			NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic(17));
		}
		return RequestComplete(result);
	}
}
