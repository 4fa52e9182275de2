using System;

/// <summary>
/// Replaces the event list in EventDateManager with the events the server reports, each row
/// carrying its start and end as seconds from now.
/// </summary>
public class EventDateRequest : WebRequestBasic
{
	public EventDateRequest(RequestCompleteDelegate _onDelegate)
		: base("eventDate", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			EventDateManager.EventDateClear();
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject data = _json[i];
				if (data.GetField("event_index") == null)
					continue;

				EventDateData eventDateData = new EventDateData(Convert.ToUInt32(GetJsonToString(data, "event_index")),
					Convert.ToInt32(GetJsonToString(data, "event_type")),
					Convert.ToUInt32(GetJsonToString(data, "event_code")),
					Convert.ToInt32(GetJsonToString(data, "populer_count")),
					Convert.ToInt32(GetJsonToString(data, "start_remain_seconds")),
					Convert.ToInt32(GetJsonToString(data, "end_remain_seconds")),
					GetJsonToString(data, "start_date"),
					GetJsonToString(data, "end_date"),
					GetJsonToString(data, "web_event_url"));
				eventDateData.CheckChangeEvent();
				EventDateManager.InsertEventDateData(eventDateData);
			}
		}
		return RequestComplete(result);
	}
}
