/*
 * Asks the server whether payment is possible for the user's market type. Result 1 shows a
 * localized message box when the finder object exists and returns without RequestComplete, and any
 * other code goes through RequestComplete.
 */
using System;
using UnityEngine;

public class StoreCheckRequest : WebRequestBasic
{
	private enum StoreCheckRequestResult
	{
		SCRR_UNABLE = 1
	}

	public StoreCheckRequest(RequestCompleteDelegate _onDelegate)
		: base("checkPayable", _onDelegate)
	{
		_requestJson.AddField("market_type", ((int)UserDataManager.MarketType).ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
			break;
		case 1:
			if ((UnityEngine.Object)FindObjectManager.instance != (UnityEngine.Object)null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1533), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return num;
		}
		return RequestComplete(num);
	}
}
