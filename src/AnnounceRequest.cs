/*
 * Sends an empty "announce" request. On result 0 it passes the announcement index, both texts and
 * their start and remaining seconds to ChannelManager. Any other result skips parsing and goes
 * straight to RequestComplete.
 */
using UnityEngine;

public class AnnounceRequest : WebRequestBasic
{
	public AnnounceRequest(RequestCompleteDelegate _onDelegate = null) : base("announce", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
		case 0:
			// Every numeric field is read with int.Parse, so a missing or non-numeric value throws
			// here before RequestComplete can run.
			ChannelManager.instance.SetAnnounceInfo(
				int.Parse(GetJsonToString(_json, "announce_index")),
				GetJsonToString(_json, "announce_text"),
				GetJsonToString(_json, "announce_chat_text"),
				int.Parse(GetJsonToString(_json, "start_seconds")),
				int.Parse(GetJsonToString(_json, "remain_seconds")),
				int.Parse(GetJsonToString(_json, "chat_start_seconds")),
				int.Parse(GetJsonToString(_json, "chat_remain_seconds"))
			);
			
			if (_json.HasField("maintenance_flag") == true)
			{
				if(int.Parse(GetJsonToString(_json, "maintenance_flag")) == 1)
				{
                    // The maintenance countdown reuses the same "remain_seconds" value given to
                    // the announcement. It is skipped when there is no MaintenanceManager
                    // instance.
                    if(MaintenanceManager.instance != null)
                    {

                        MaintenanceManager.instance.SetMaintenanceSeconds(
                           int.Parse(GetJsonToString(_json, "remain_seconds"))
                           );
                    }
				}
			}
		
			break;
		}
		
		return RequestComplete(valueResult);
	}
}
