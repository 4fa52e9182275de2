using System;
using UnityEngine;

/// <summary>
/// Enchants the equipment at an inventory index (slot 0) or in slot 1 or 2 of the character at
/// that index. The reply holds the new enchant and its remaining count and the gold used; the
/// materials of the equipment's enchant growth row are taken off on the client.
/// </summary>
public class EquipExtendsRequest : WebRequestBasic
{
	private uint		_index;
	private int			_slot;
	private GameObject	_obj;

	public EquipExtendsRequest(uint _invenIndex, int _equipSlot, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("equipExtends", _onDelegate)
	{
		_index = _invenIndex;
		_slot = _equipSlot;
		_obj = _object;
		_requestJson.AddField("inven_index", _index.ToString());
		_requestJson.AddField("slot", _slot.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int _returnCode = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (_returnCode)
		{
		case 0:
			{
				int _extendsCode = int.Parse(GetJsonToString(_json, "extends_code"));
				int _extendsCount = int.Parse(GetJsonToString(_json, "extends_count"));
				UserDataManager.UserData.AddGoldByClient(-int.Parse(GetJsonToString(_json, "use_gold")));

				EquipmentBasic _equipmentBasic = null;
				if (_slot == 0)
				{
					EquipInvenBasic _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_index);
					_equipInvenBasic.SetExtends(_extendsCode, _extendsCount);
					_equipmentBasic = _equipInvenBasic.GetBasic();
				}
				else
				{
					CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
					_charInvenBasic.SetSlotExtends(_slot, _extendsCode, _extendsCount);
					_equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_slot == 1 ? _charInvenBasic.GetSlot1() : _charInvenBasic.GetSlot2());
				}

				EnchantGrowthBasic _growthBasic = _equipmentBasic._mainBasic.GetEnchantGrowthBasic();
				for (int i = 0; i < _growthBasic._resourceList.Count; ++i)
				{
					ItemInvenManager.AddInvenByClient(_growthBasic._resourceList[i]._code, 1, -_growthBasic._resourceList[i]._count);
				}
			}
			break;
		case 1:
			// Not enough gold or materials; no enchant count left.
			if (_obj != null)
				_obj.SendMessage("NotEnoughCurrency");
			return _returnCode;
		case 2:
			if (_obj != null)
				_obj.SendMessage("NotEnoughEnchantCount");
			return _returnCode;
		}
		return RequestComplete(_returnCode);
	}
}
