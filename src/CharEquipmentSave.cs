/*
 * Equips an inventory item into a character slot, with the slot taken from
 * ViewerCardInfo.GetCount. On success it only plays a sound; no inventory data changes here.
 * Result 1 sends OnErrorEquipmentSave to the owner object, only when that object is active in the
 * hierarchy, and returns without calling RequestComplete.
 */
using UnityEngine;

/// <summary>
/// 캐릭터 장비 장착 요청 class
/// </summary>
public class CharEquipmentSave : WebRequestBasic
{
	public GameObject _thisObj;
	public CharEquipmentSave(ViewerCardInfo _data,
		GameObject _obj,
		RequestCompleteDelegate _onDelegate) : base("charEquipment", _onDelegate)
	{
		_thisObj = _obj;
        _requestJson.AddField("inven_index", _data.GetCharInvenIndex().ToString());
        _requestJson.AddField("equip_index", _data.GetOtherInvenIndex().ToString());
        _requestJson.AddField("slot_type", _data.GetCount().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch ((RequestResult)nResult)
		{
			case RequestResult.RR_OK:
				{
					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeEquip);
				}
				break;
			case (RequestResult)1:
				{
					// _thisObj is dereferenced without a null check, so the owner must still exist
					// for result 1.
					if (_thisObj.activeInHierarchy)
					{
						_thisObj.SendMessage("OnErrorEquipmentSave");
					}
				}
				return nResult;
		}

		return RequestComplete(nResult);
	}
}
