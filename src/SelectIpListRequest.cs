using System.Collections.Generic;

public class SelectIpListRequest : WebRequestBasic
{
	public SelectIpListRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectServerInfoRequest", _onDelegate)
	{
	}

	public override string GetRequestURL()
	{
		// Asked of the distribution host, not the game server, since the game server address is
		// what this reply provides.
		return AppLocaleData.GetDistributeURL() + _requestURL;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
		{
			List<LocaleIPBasic> list = new List<LocaleIPBasic>();
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jSONObject = _json[i];
				if (jSONObject.GetField("region") != null)
				{
					int num2 = System.Convert.ToInt32(GetJsonToString(jSONObject, "region"));
					LocaleIPBasic localeIPBasic = new LocaleIPBasic();
					localeIPBasic._groupCode = num2;
					localeIPBasic._requestURL = GetJsonToString(jSONObject, "game_server_info");
					localeIPBasic._bundleURL = GetJsonToString(jSONObject, "cdn_info");
					localeIPBasic._openFlag = System.Convert.ToInt32(GetJsonToString(jSONObject, "open_flag"));
					list.Add(localeIPBasic);
					GameUtil.Log("CrateIpBasic Info _groupCode : " + localeIPBasic._groupCode + "  gameserURL : " + localeIPBasic._requestURL + " cdnURL : " + localeIPBasic._bundleURL);
				}
			}
			// An empty list keeps the current server list rather than replacing it with nothing.
			if (list.Count != 0)
			{
				AppLocaleData.ChangeIpBasicList(list);
			}
			else
			{
				GameUtil.Log("SelectIpListRequest Result ipList 0");
			}
            break;
		}
		// A missing server info result is only logged and still goes through RequestComplete.
		case 2:
			GameUtil.Log("SelectIpListRequest Result SIRR_NOT_FIND_SERVER_INFO");
			break;
		}
		return RequestComplete(num);
	}
}
