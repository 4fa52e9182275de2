/*
 * Recalls the extraction on one territory object at once. On success, the win count advances a
 * mission, the local entry is cleared and its object is returned through CharInvenManager. Each
 * item entry is granted and forwarded to the window, and an alarm is raised. Results 1 and 2 show
 * different messages, and these and other codes return without RequestComplete.
 */
using System;
using UnityEngine;

public class TerritoryImmediatelyReturnRequest : WebRequestBasic
{
	private GameObject _objectRequestWindow;

	private TerritoryInvenBasic _territoryInvenBasic;

	public TerritoryImmediatelyReturnRequest(TerritoryInvenBasic _invenBasic, GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("territoryImmediatelyReturn", _onDelegate)
	{
		_territoryInvenBasic = _invenBasic;
		_requestJson.AddField("object_index", _territoryInvenBasic.GetObjectIndex().ToString());
		_objectRequestWindow = _object;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			// The win count is taken before the entry is cleared on the next line.
			if (_territoryInvenBasic.WinCount > 0)
			{
				MissionManager.CompleteMission(69, 0, _territoryInvenBasic.WinCount);
			}
			_territoryInvenBasic.Clear();
			// GetObjectIndex is called after Clear, so this relies on Clear keeping the object
			// index.
			CharInvenManager.ReturnTerritoryInven(_territoryInvenBasic.GetObjectIndex());
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jsonGoods = _json[i];
				if (jsonGoods.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint uiIndex = Convert.ToUInt32(GetJsonToString(jsonGoods, "index"));
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(jsonGoods, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(jsonGoods, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(jsonGoods, "count"));
					UserDataManager.AddUserItemByClient(uiIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					// The window is used without a null check, so it must outlive the request.
					_objectRequestWindow.SendMessage("AddResultGoods", randomGoodsBasic);
				}
			}
			if (NotificationManager.instance != null)
			{
				NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic(17));
			}
			break;
		}
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2637), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 2:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2644), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
