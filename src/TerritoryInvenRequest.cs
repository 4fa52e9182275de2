using System;

public class TerritoryInvenRequest : WebRequestBasic
{
	public TerritoryInvenRequest(RequestCompleteDelegate _onDelegate)
		: base("selectTerritoryInven", _onDelegate)
	{
	}

	/// <summary>
	/// Each child with "object_index" becomes an inventory entry; scalar fields are skipped. The
	/// alarm is raised after all entries are inserted.
	/// </summary>
	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return RequestComplete(num);
		}
		int i = 0;
		for (int count = _json.Count; i < count; i++)
		{
			JSONObject jSONObject = _json[i];
			if (jSONObject.GetField("object_index") != null)
			{
				TerritorialManager.InsertInven(new TerritoryInvenBasic(Convert.ToInt32(GetJsonToString(jSONObject, "object_index")), Convert.ToInt32(GetJsonToString(jSONObject, "looted_count")), Convert.ToInt32(GetJsonToString(jSONObject, "complete_seconds")), Convert.ToByte(GetJsonToString(jSONObject, "state")), Convert.ToInt32(GetJsonToString(jSONObject, "boost_flag"))));
			}
		}
		if ((bool)NotificationManager.instance)
		{
			NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic(17));
		}
		return RequestComplete(num);
	}
}
