using System;
using UnityEngine;

/// <summary>
/// Buys back the enchant count of the equipment at an inventory index (slot 0) or in slot 1 or 2
/// of the character at that index, paid in jewels. The reply holds the new count and the jewels
/// used.
/// </summary>
public class EquipInitExtendsCountRequest : WebRequestBasic
{
	private uint		_index;
	private int			_slot;
	private GameObject	_obj;

	public EquipInitExtendsCountRequest(uint _invenIndex, int _equipSlot, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("equipInitExtendsCount", _onDelegate)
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
				int _extendsCount = int.Parse(GetJsonToString(_json, "extends_count"));
				UserDataManager.UserData.AddJewelryByClient(-int.Parse(GetJsonToString(_json, "use_jewelry")));

				if (_slot == 0)
				{
					EquipInvenBasic _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_index);
					_equipInvenBasic.SetExtends(_equipInvenBasic.GetExtendsCode(), _extendsCount);
				}
				else
				{
					CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex(_index);
					_charInvenBasic.SetSlotExtends(_slot, _slot == 1 ? _charInvenBasic.GetSlot1ExtendsCode() : _charInvenBasic.GetSlot2ExtendsCode(), _extendsCount);
				}
			}
			break;
		case 1:
			// Not enough jewels; the count is not used up yet.
			if (_obj != null)
				_obj.SendMessage("NotEnoughCurrencyByJewely");
			return _returnCode;
		case 2:
			if (_obj != null)
				_obj.SendMessage("EnoughEnchantCount");
			return _returnCode;
		}
		return RequestComplete(_returnCode);
	}
}
