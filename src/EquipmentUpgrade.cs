/*
 * Requests an upgrade of one equipment piece, with an optional promotion item and an event flag,
 * and applies the result on the client. Success writes the new equipment code to the equipment
 * inventory or to a character slot, deducts gold and one promotion item, and completes missions. A
 * failed upgrade deducts the same gold and item but leaves the equipment unchanged. The error, max
 * and not-promote codes show a message, send UpgradeError to the owner object and return without
 * RequestComplete.
 */
using System;
using UnityEngine;

public class EquipmentUpgrade : WebRequestBasic
{
	private enum EquipmentUpgradeResult
	{
		UPGRADE_ERROR = 1,
		UPGRADE_MAX,
		UPGRADE_FAIL,
		UPGRADE_NOT_PROMOTE
	}

	private GameObject _objectOwner;

	private EquipmentBasic _equipBasic;

	/// <summary>
	/// Item inventory index of the promotion item. A value of 0 means none was used, and nothing is
	/// deducted for it.
	/// </summary>
	private uint _promoteIndex;

	private int _eventcheck;

	public EquipmentUpgrade(uint _inven_index, uint _promote_inven_index, int _event_check, GameObject _obj, EquipmentBasic _eBasic, int _equipSlotType, RequestCompleteDelegate _onDelegate)
		: base("equipGrowUp", _onDelegate)
	{
		_objectOwner = _obj;
		_equipBasic = _eBasic;
		_promoteIndex = _promote_inven_index;
		_eventcheck = _event_check;
		_requestJson.AddField("inven_index", _inven_index.ToString());
		_requestJson.AddField("promote_index", _promoteIndex.ToString());
		_requestJson.AddField("slot_type", _equipSlotType.ToString());
		_requestJson.AddField("event_check", _eventcheck.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		EquipGrowthBasic equipGrowthBasic = _equipBasic.GetEquipGrowthBasic();
		// The gold cost is the growth table's value times the event sale factor, rounded with
		// Math.Round, which rounds halves to even. For example, 1000 * 0.85 gives 850. It is
		// computed before the switch so success and failure charge the same amount. With no growth
		// entry the cost is 0 and no gold is taken.
		int goldCost = (equipGrowthBasic != null) ? (int)Math.Round((double)(equipGrowthBasic._growGoldValue * EventDateManager.GetEventEquipUpgradeSale())) : 0;
		switch (result)
		{
		case 0:
		{
			uint invenIndex = Convert.ToUInt32(GetJsonToString(_json, "inven_index"));
			int equipCode = Convert.ToInt32(GetJsonToString(_json, "code"));
			int slotType = Convert.ToInt32(GetJsonToString(_json, "slot_type"));
			// This looks up the piece the server returned, that is, the upgraded one. Its value
			// feeds mission 47 below.
			EquipmentBasic equipmentByCode = EquipmentInfoData.GetEquipmentByCode(equipCode);
			if (slotType == 0)
			{
				EquipInvenBasic equipInvenByIndex = EquipInvenManager.GetEquipInvenByIndex(invenIndex);
				if (equipInvenByIndex != null)
				{
					equipInvenByIndex.SetCode(equipCode);
				}
			}
			else
			{
				CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(invenIndex);
				if (charInvenByIndex != null)
				{
					switch (slotType)
					{
					case 1:
						charInvenByIndex.SetSlot1(equipCode);
						break;
					case 2:
						charInvenByIndex.SetSlot2(equipCode);
						break;
					}
				}
			}
			if (equipGrowthBasic != null)
			{
				UserDataManager.UserData.AddGoldByClient(-goldCost);
			}
			if (_promoteIndex != 0)
			{
				ItemInvenBasic itemInvenByIndex = ItemInvenManager.GetItemInvenByIndex(_promoteIndex);
				if (itemInvenByIndex != null)
				{
					// One unit of the promotion item is removed by its code, which is read through
					// the stored inventory index.
					ItemInvenManager.AddInvenByClient(itemInvenByIndex.GetCode(), 1, -1);
				}
			}
			MissionManager.CompleteMission(7);
			// Mission 7 completes on every attempt that reaches this point. Mission 47 completes
			// only on success, with a value taken from the new piece, and mission 46 completes
			// only on failure.
			MissionManager.CompleteMission(47, equipmentByCode.GetMissionSuccessItemValue());
			GameUtil.WebEventIssueCheck();
			break;
		}
		case (int)EquipmentUpgradeResult.UPGRADE_ERROR:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21)));
			}
			_objectOwner.SendMessage("UpgradeError");
			return result;
		case (int)EquipmentUpgradeResult.UPGRADE_MAX:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1272)));
			}
			_objectOwner.SendMessage("UpgradeError");
			return result;
		// A failed upgrade charges gold and the promotion item exactly as success does, changes no
		// equipment code, and then falls through to RequestComplete.
		case (int)EquipmentUpgradeResult.UPGRADE_FAIL:
			if (equipGrowthBasic != null)
			{
				UserDataManager.UserData.AddGoldByClient(-goldCost);
			}
			if (_promoteIndex != 0)
			{
				ItemInvenBasic promoteItemInven = ItemInvenManager.GetItemInvenByIndex(_promoteIndex);
				if (promoteItemInven != null)
				{
					ItemInvenManager.AddInvenByClient(promoteItemInven.GetCode(), 1, -1);
				}
			}
			MissionManager.CompleteMission(7);
			MissionManager.CompleteMission(46);
			break;
		case (int)EquipmentUpgradeResult.UPGRADE_NOT_PROMOTE:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1611)));
			}
			_objectOwner.SendMessage("UpgradeError");
			return result;
		}
		return RequestComplete(result);
	}
}
