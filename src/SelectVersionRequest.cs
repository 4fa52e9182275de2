/*
 * Asks the distribute server for the current version and maintenance state, then decides whether
 * login can continue. Maintenance text and type are read from the response, but they are dropped
 * when a region list is present and the selected region is not in it. OnBuildDistribute then
 * compares the client and server versions. A client that is not newer than the server, or a live
 * build, gets "OnCompleteVersion" sent to the login object, while other builds change their build
 * settings and resend the request.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectVersionRequest : WebRequestBasic
{
	private GameObject _objectLoginInterface;

	public SelectVersionRequest(GameObject _objectLogin, WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectVersion", _onDelegate)
	{
		_objectLoginInterface = _objectLogin;
		_requestJson.AddField("market_type", ((int)UserDataManager.MarketType).ToString());
	}

	public override string GetRequestURL()
	{
		return AppLocaleData.GetDistributeURL() + _requestURL;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		int maintenanceType = 0;
		string maintenanceText = string.Empty;
		string regionList = string.Empty;
		if (_json.HasField("region_list"))
		{
			regionList = GetJsonToString(_json, "region_list");
		}
		if (_json.HasField("maintenance"))
		{
			maintenanceText = GetJsonToString(_json, "maintenance");
		}
		if (_json.HasField("maintenance_type"))
		{
			maintenanceType = int.Parse(GetJsonToString(_json, "maintenance_type"));
		}
		// Example: a region list is given and the selected region is absent from the maintenance
		// regions, so the text is cleared and the type set to 0, and no maintenance applies.
		if (!string.IsNullOrEmpty(regionList))
		{
			MaintenanceManager.SetMaintenanceRegionState(regionList);
			// The last connected region is loaded before the selected region is checked against
			// the maintenance list.
			AppLocaleData.LoadLastConnectRegion();
			List<int> maintenanceRegionList = MaintenanceManager.GetMaintenanceRegionList();
			if (!maintenanceRegionList.Contains(AppLocaleData.GetSelectRegion()))
			{
				maintenanceText = string.Empty;
				maintenanceType = 0;
			}
		}
		MaintenanceManager.SetAnnounceList(maintenanceText);
		MaintenanceManager.Element = (MaintenanceElement)maintenanceType;
		MaintenanceManager.DownloadURL = GetJsonToString(_json, "download_url");
		MaintenanceManager.ServerVersion = GetJsonToString(_json, "version");
		OnBuildDistribute();
		return RequestComplete(result);
	}

	private void OnBuildDistribute()
	{
		// Example: client "1.25" gives 10000000025 and server "1.24" gives 10000000024, so the
		// client counts as newer.
		long clientVersion = GetVersionParseLong(Application.version.Split('.'));
		long serverVersion = GetVersionParseLong(MaintenanceManager.ServerVersion.Split('.'));
		if (clientVersion > serverVersion)
		{
			switch (GameUtil.GetBuildType())
			{
			case BuildServerType.BST_ALPHA:
			case BuildServerType.BST_RND:
				GameUtil.SetExcuteBuildType();
				BrowndustPluginManager.Instance.UpdateDebugState();
				break;
			case BuildServerType.BST_DEV:
				GameUtil.SetDevExcute();
				BrowndustPluginManager.Instance.UpdateDebugState();
				break;
			case BuildServerType.BST_LIVE:
				_objectLoginInterface.SendMessage("OnCompleteVersion");
				return;
			}
			// Every non-live build, including types not listed in the switch, resends with a null
			// delegate after its settings change.
			WebServerModule.instance.Request(new SelectVersionRequest(_objectLoginInterface, null));
			GameUtil.Log("OnBuildDistribute " + GameUtil.GetBuildServerName() + "Check : " + clientVersion + " > " + serverVersion);
		}
		else
		{
			_objectLoginInterface.SendMessage("OnCompleteVersion");
		}
	}

	/// <summary>
	/// Packs major and minor into one number as major × 10^10 + minor. Parts after the second are
	/// ignored, and fewer than two parts or a non-numeric part throws.
	/// </summary>
	private long GetVersionParseLong(string[] _version)
	{
		return long.Parse(_version[0]) * 10000000000L + long.Parse(_version[1]);
	}
}
