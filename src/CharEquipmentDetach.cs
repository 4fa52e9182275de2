/*
 * Detaches a piece of equipment from a character slot. The slot number comes from
 * ViewerCardInfo.GetCount. On RR_OK the server returns the detached item's inventory index and
 * code. The client inserts it as equipment inventory, deducts the detach gold from master data
 * when it is non-zero, and plays a sound. RR_ENOUGH_GOLD shows a message box and returns without
 * calling RequestComplete.
 */
using UnityEngine;

/// <summary>
/// 캐릭터 장비 해제 요청 class
/// </summary>
public class CharEquipmentDetach : WebRequestBasic
{
	/// <param name="_data">캐릭터 보유 정보와 슬롯</param>
	public CharEquipmentDetach(ViewerCardInfo _data,
		RequestCompleteDelegate _onDelegate) : base("charDetachEquip", _onDelegate)
	{
        _requestJson.AddField("inven_index", _data.GetCharInvenIndex().ToString());
        _requestJson.AddField("slot_type", _data.GetCount().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int nResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch ((RequestResult)nResult)
		{
			case RequestResult.RR_OK:
				{
					int code = int.Parse(GetJsonToString(_json, "code"));
					EquipInvenBasic basic = new EquipInvenBasic(System.Convert.ToUInt32(GetJsonToString(_json, "inven_index")), code, 0);
	
					EquipInvenManager.InsertInven(basic, true);

					EquipmentBasic equipBasic = EquipmentInfoData.GetEquipmentByCode(code);
					// No gold is removed when the equipment code is unknown or its detach cost is
					// 0.
					if (equipBasic != null && 0 != equipBasic.GetEquipGrowthBasic()._detachGoldValue)
					{
						UserDataManager.RemoveUserCurrencyByClient((int)IndividualCurrencyData.eCURRENCY_TYPE.CT_GOLD,
							(int)IndividualCurrencyData.eGOLD_TYPE.GT_EQUIPMENT_DISPOSAL, equipBasic.GetEquipGrowthBasic()._detachGoldValue);
					}

					GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeDetach);
				}
				break;
			case RequestResult.RR_ENOUGH_GOLD:
				{
					if (FindObjectManager.instance != null)
					{
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_BASE, 0.0f,
						MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
					}
				}
				return nResult;
		}

		return RequestComplete(nResult);
	}
}
