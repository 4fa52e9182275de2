/*
 * Collects a finished extraction on one territory object and restarts it. On success, the
 * experience reward goes to the requesting window and the battle result data is cleared and
 * refilled for the object. Missions advance, and the entry's win, loss and loot counts are zeroed
 * before its new timer and boost flag are set. Each item entry is granted and forwarded to the
 * window, and an in-game alarm is raised. Results 1 and 2 show the same message, and only success
 * reaches RequestComplete.
 */
using System;
using UnityEngine;

public class TerritoryExtractionRetryRequest : WebRequestBasic
{
	private GameObject _objectRequestWindow;

	private TerritoryInvenBasic _territoryInvenBasic;

	public TerritoryExtractionRetryRequest(TerritoryInvenBasic _invenBasic, GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("territoryExtractionRetry", _onDelegate)
	{
		// The entry is kept and changed in place once the response arrives.
		_territoryInvenBasic = _invenBasic;
		_requestJson.AddField("object_index", _territoryInvenBasic.GetObjectIndex().ToString());
		// The window is messaged without a null check, so it must still exist when the response is
		// parsed.
		_objectRequestWindow = _object;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			int rewardExp = Convert.ToInt32(GetJsonToString(_json, "reward_exp"));
			_objectRequestWindow.SendMessage("AddResultExpert", rewardExp);
			BattlePlayManager.ResultData.ClearRewardData();
			BattlePlayManager.ResultData.BattleResultAddCharByTerritory(_territoryInvenBasic.GetObjectIndex(), rewardExp);
			MissionManager.CompleteMission(68, 0, 1);
			// The win count is read before it is zeroed below. Moving the reset above this line
			// would always skip this mission update.
			if (_territoryInvenBasic.WinCount > 0)
			{
				MissionManager.CompleteMission(69, 0, _territoryInvenBasic.WinCount);
			}
			_territoryInvenBasic.WinCount = 0;
			_territoryInvenBasic.LoseCount = 0;
			_territoryInvenBasic.SetLootCount(0);
			_territoryInvenBasic.SetCompleteSeconds(Convert.ToInt32(GetJsonToString(_json, "complete_seconds")));
			_territoryInvenBasic.SetBoostFlag(Convert.ToInt32(GetJsonToString(_json, "boost_flag")));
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
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2644), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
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
