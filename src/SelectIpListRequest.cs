/*
 * Fetches the list of regional servers from the distribute address and replaces the locale's
 * server list with it. Each response child carrying a "region" field becomes one entry with its
 * game server address, content address and open flag.
 */
using System.Collections.Generic;

public class SelectIpListRequest : WebRequestBasic
{
	public SelectIpListRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectServerInfoRequest", _onDelegate)
	{
	}

	/// <summary>
	/// Builds the address from AppLocaleData's distribute URL followed by this request's endpoint
	/// name.
	/// </summary>
	public override string GetRequestURL()
	{
		return AppLocaleData.GetDistributeURL() + _requestURL;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			List<LocaleIPBasic> ipBasicList = new List<LocaleIPBasic>();
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jsonServer = _json[i];
				if (jsonServer.GetField("region") != null)
				{
					int regionCode = System.Convert.ToInt32(GetJsonToString(jsonServer, "region"));
					LocaleIPBasic localeIPBasic = new LocaleIPBasic();
					localeIPBasic._groupCode = regionCode;
					localeIPBasic._requestURL = GetJsonToString(jsonServer, "game_server_info");
					localeIPBasic._bundleURL = GetJsonToString(jsonServer, "cdn_info");
					localeIPBasic._openFlag = System.Convert.ToInt32(GetJsonToString(jsonServer, "open_flag"));
					ipBasicList.Add(localeIPBasic);
					GameUtil.Log("CrateIpBasic Info _groupCode : " + localeIPBasic._groupCode + "  gameserURL : " + localeIPBasic._requestURL + " cdnURL : " + localeIPBasic._bundleURL);
				}
			}
			// An empty result leaves the current server list in place and only logs.
			if (ipBasicList.Count != 0)
			{
				AppLocaleData.ChangeIpBasicList(ipBasicList);
			}
			else
			{
				GameUtil.Log("SelectIpListRequest Result ipList 0");
			}
            break;
		}
		case 2:
			GameUtil.Log("SelectIpListRequest Result SIRR_NOT_FIND_SERVER_INFO");
			break;
		}
		// Every result, including 2 and any unlisted code, ends in RequestComplete.
		return RequestComplete(result);
	}
}
