/*
 * Enters a territory battle on one object, sending the object index and the stored revenge battle
 * index. On success, the local territory entry for that object takes the looting count and deck
 * info from the response. Results 1 and 2 show messages, and results 2 and 3 notify the triggering
 * object through SendMessage. Only a success with both local records present reaches
 * RequestComplete.
 */
using System;
using UnityEngine;

public class TerritoryBattleEnterRequest : WebRequestBasic
{
	/// <summary>
	/// Kept for the response handler, which looks up both the inventory entry and the object data
	/// by it.
	/// </summary>
	private int _objectIndex;

	private GameObject _objectEventTrigger;

	public TerritoryBattleEnterRequest(GameObject _objectTrigger, int _objectIndex, RequestCompleteDelegate _onDelegate)
		: base("territoryBattleEnter", _onDelegate)
	{
		_objectEventTrigger = _objectTrigger;
		this._objectIndex = _objectIndex;
		_requestJson.AddField("object_index", _objectIndex.ToString());
		_requestJson.AddField("battle_index", TerritorialManager.RevengeBattleIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			TerritoryInvenBasic territoryInvenBasicByObjectIndex = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(_objectIndex, false);
			// If either lookup fails, the missing record is logged and the success code is
			// returned without calling RequestComplete.
			if (territoryInvenBasicByObjectIndex == null)
			{
				GameUtil.Log("TerritoryInvenBasic is null _objectIndex " + _objectIndex);
				return result;
			}
			TerritorialObjectBasic objectData = TerritorialData.GetObjectData(_objectIndex);
			if (objectData == null)
			{
				GameUtil.Log("_objectBasic is null _objectIndex " + _objectIndex);
				return result;
			}
			territoryInvenBasicByObjectIndex.SetRewardLootingCount(Convert.ToInt32(GetJsonToString(_json, "looting_count")), true);
			territoryInvenBasicByObjectIndex.SetDeckInfo(GetJsonToString(_json, "deck_info"), false);
			break;
		}
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2631), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 2:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2643), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			// The trigger is messaged only when it is non-null and active in the hierarchy. Here
			// the handler receives the object index, while result 3 sends no argument.
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnFailedPacket", _objectIndex);
			}
			return result;
		case 3:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnFailedRevengeRequest");
			}
			return result;
		// Unrecognized codes are returned unchanged, with no message and no RequestComplete.
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
