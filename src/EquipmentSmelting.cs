/*
 * Requests smelting of one equipment piece, named by inventory index and slot type, and applies
 * the reply on the client. Success and the smelting-fail code share one path. That path writes the
 * returned equipment code to the equipment inventory or to a character slot, deducts the gold and
 * resource cost from the smelting table, and sends the fail code to the owner object. The
 * not-enough-resource and max codes show a message, send SmeltingError to the owner and return
 * without RequestComplete.
 */
using System;
using UnityEngine;

public class EquipmentSmelting : WebRequestBasic
{
	private enum EquipmentSmeltingResult
	{
		NOT_ENOUGH_RESOURCE = 1,
		SMELTING_MAX = 2,
		SMELTING_FAIL = 3
	}

	private GameObject _objectOwner;

	private EquipmentBasic _equipmentBasic;

	public EquipmentSmelting(uint _inven_index, GameObject _obj, EquipmentBasic _eBasic, int _equipSlotType, RequestCompleteDelegate _onDelegate)
		: base("smeltingEquip", _onDelegate)
	{
		_objectOwner = _obj;
		_equipmentBasic = _eBasic;
		_requestJson.AddField("inven_index", _inven_index.ToString());
		_requestJson.AddField("slot_type", _equipSlotType.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// The cost entry comes from the equipment the caller passed in, not from the reply, and is
		// looked up before the switch so both the success and the fail branch use it.
		SmeltingBasic smeltingBasicByIndex = EquipmentInfoData.GetSmeltingBasicByIndex(_equipmentBasic._mainBasic._smeltingIndex);
		switch (result)
		{
		case 0:
		case (int)EquipmentSmeltingResult.SMELTING_FAIL:
		{
			uint invenIndex = Convert.ToUInt32(GetJsonToString(_json, "inven_index"));
			int equipCode = Convert.ToInt32(GetJsonToString(_json, "code"));
			int slotType = Convert.ToInt32(GetJsonToString(_json, "slot_type"));
			int fail_code = 0;
			// Slot type 0 updates the equipment inventory entry, and 1 and 2 update the first or
			// second slot of a character inventory entry. Any other value changes no equipment,
			// but the cost is still charged.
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
			// The cost is charged on failure as well as on success. The resource item is deducted
			// only when its cost is non-zero.
			if (smeltingBasicByIndex != null)
			{
				UserDataManager.UserData.AddGoldByClient(-smeltingBasicByIndex._goldCost);
				if (smeltingBasicByIndex._necessaryResourceCost != 0)
				{
					ItemInvenManager.AddInvenByClient(smeltingBasicByIndex._necessaryResourceIndex, 1, -smeltingBasicByIndex._necessaryResourceCost);
				}
			}
			// On success, mission 67 completes and fail_code stays 0. On failure, fail_code is
			// read only if the reply has it. The owner receives the value in both cases.
			if (result == 0)
			{
				MissionManager.CompleteMission(67, 0);
			}
			else if (GetJsonToString(_json, "fail_code") != null)
			{
				fail_code = Convert.ToInt32(GetJsonToString(_json, "fail_code"));
			}
			_objectOwner.SendMessage("SetFailResult", fail_code);
			GameUtil.WebEventIssueCheck();
			break;
		}
		case (int)EquipmentSmeltingResult.NOT_ENOUGH_RESOURCE:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2675)));
			}
			_objectOwner.SendMessage("SmeltingError");
			return result;
		case (int)EquipmentSmeltingResult.SMELTING_MAX:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2597)));
			}
			_objectOwner.SendMessage("SmeltingError");
			return result;
		}
		return RequestComplete(result);
	}
}
