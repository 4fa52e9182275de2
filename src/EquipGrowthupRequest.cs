/*
 * Sends an equipGradeUp request for a batch of equipment, each target with its own list of
 * materials. On success the result is applied to the local inventory. The constructor filters the
 * EquipGrowRequestData entries, clearing those that cannot grow, and builds a nested list of
 * target and stuff indexes. The same entry objects are used again in OnRequestParse to attach
 * grow-effect data and to remove consumed items. Codes 1 to 4 go to the owner GameObject's
 * ErrorMsgBox handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipGrowthupRequest : WebRequestBasic
{
	private List<EquipGrowRequestData>	_requestList;
	/// <summary>
	/// _useStuffCount counts every non-zero stuff index sent; _invenListCount counts targets that
	/// passed the checks and is reused as the mission amount.
	/// </summary>
	private int							_useStuffCount;
	private int							_invenListCount;
	private GameObject					_obj;

	public EquipGrowthupRequest(List<EquipGrowRequestData> _requestList, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("equipGradeUp", _onDelegate)
	{
		this._obj = _object;
		this._requestList = _requestList;

		int iStuffInvenListCount = 0;

		JSONObject jsonEquipInvenList = new JSONObject();

		for (int i = 0; i < _requestList.Count; ++i) 
		{
			// An entry with no target, a target at max growth, or unready materials is cleared in
			// place and left out of the request; the later loops still read these same entries.
			if(_requestList[i].TargetIndex <= 0)
			{
				_requestList[i].ClearData();
				continue;
			}

			if(_requestList[i].IsTargetMaxGrowthup())
			{
				_requestList[i].ClearData();
				continue;
			}

			if(_requestList[i].IsStuffReady() == false)
			{
				_requestList[i].ClearData();
				continue;
			}

			JSONObject jsonEquipInven = new JSONObject();
			jsonEquipInven.AddField("inven_index", _requestList[i].TargetIndex.ToString());

			JSONObject jsonStuffInvenList = new JSONObject();
			// The stuff counter restarts for each target, so every stuff_list is keyed from "0"
			// with its own list_count, and zero indexes use no key.
			iStuffInvenListCount = 0;
			for(int j = 0; j < _requestList[i]._stuffList.Count; ++j)
			{
				if(_requestList[i]._stuffList[j] <= 0)
					continue;

				++_useStuffCount;

				JSONObject jsonStuffInven = new JSONObject();
				jsonStuffInven.AddField("inven_index", _requestList[i]._stuffList[j].ToString());
				jsonStuffInvenList.AddField((iStuffInvenListCount++).ToString(), jsonStuffInven);
			}
			jsonStuffInvenList.AddField("list_count", iStuffInvenListCount.ToString());

			jsonEquipInven.AddField("stuff_list", jsonStuffInvenList);
			jsonEquipInvenList.AddField((_invenListCount++).ToString(), jsonEquipInven);
		}

		jsonEquipInvenList.AddField("list_count", _invenListCount.ToString());

		_requestJson.AddField("inven_list", jsonEquipInvenList);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int _returnCode = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (_returnCode) 
		{
		case 0:
			UserDataManager.UserData.AddGoldByClient(-int.Parse(GetJsonToString(_json, "total_gold")));
			for(int i = 0; i < _json.Count; ++i)
			{
				JSONObject jsonChange = _json[i];
				if(jsonChange.HasField("inven_index") == false)
					continue;

				uint changeInven = uint.Parse(GetJsonToString(jsonChange, "inven_index"));
				int changeCode = int.Parse(GetJsonToString(jsonChange, "code"));
				// Integer division drops the last three digits, so code 123456 gives group 123,
				// which is then looked up in each entry's parsing group list.
				int checkGroupCode = changeCode / 1000;
				
				EquipInvenManager.InsertInven(new EquipInvenBasic(changeInven, changeCode, 1));
				
				// Each changed item goes to the first entry that has no effect data yet and whose
				// group list contains its group; the break stops one item from filling two
				// entries.
				for(int j = 0; j < _requestList.Count; ++j)
				{
					if(_requestList[j].GetEffectData() != null)
						continue;
					
					RuneParsingCodeGroupBasic checkBasic = _requestList[j].GetParsingBasic();
					if(checkBasic == null)
						continue;
					
					if(checkBasic.GetGroupList().Contains(checkGroupCode))
					{
						_requestList[j].SetGrowEffectData(new EquipGrowEffectWindowData(0, _requestList[j].EquipInfo.GetBasic(), EquipmentInfoData.GetEquipmentByCode(changeCode)));
						break;
					}
				}
			}

			// The target and every stuff index of each entry that still holds a target are removed
			// locally; the resulting items were already inserted above from the reply.
			for(int i = 0; i < _requestList.Count; ++i)
			{
				if(_requestList[i].TargetIndex <= 0)
					continue;

				EquipInvenManager.RemoveInvenByClient(_requestList[i].TargetIndex);
				EquipInvenManager.RemoveInvenByClient(_requestList[i]._stuffList);
			}

			MissionManager.CompleteMission((ushort)82, 0, _invenListCount);
			break;
		case 1:
		case 2:
		case 3:
		case 4:
			if(_obj != null)
				_obj.SendMessage("ErrorMsgBox", _returnCode);
			return _returnCode;

		default:
			return RequestComplete(_returnCode);
		}
		return RequestComplete(_returnCode);
	}
}
