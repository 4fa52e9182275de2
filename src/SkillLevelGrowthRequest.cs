using System.Collections.Generic;
using UnityEngine;

public class SkillLevelGrowthRequest : WebRequestBasic
{
	private List<CharGrowthUpRequestData> _requestList;

	private int _useStuffCount;

	private GameObject _obj;

	public SkillLevelGrowthRequest(List<CharGrowthUpRequestData> _requestList, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("charSkillUp", _onDelegate)
	{
		_obj = _object;
		this._requestList = _requestList;
		int num = 0;
		int num2 = 0;
		JSONObject jSONObject = new JSONObject();
		for (int i = 0; i < _requestList.Count; i++)
		{
			// Targets with index 0 or no materials are left out, and numbering counts only the
			// targets that are sent.
			if (_requestList[i].TargetIndex == 0)
			{
				continue;
			}
			if (_requestList[i]._stuffList.Count == 0)
			{
				continue;
			}
			JSONObject jSONObject2 = new JSONObject();
			jSONObject2.AddField("inven_index", _requestList[i].TargetIndex.ToString());
			JSONObject jSONObject3 = new JSONObject();
			num2 = 0;
			for (int j = 0; j < _requestList[i]._stuffList.Count; j++)
			{
				if (_requestList[i]._stuffList[j] != 0)
				{
					// Counts only nonzero materials. This total feeds mission 8 on success.
					_useStuffCount++;
					JSONObject jSONObject4 = new JSONObject();
					jSONObject4.AddField("inven_index", _requestList[i]._stuffList[j].ToString());
					jSONObject3.AddField(num2++.ToString(), jSONObject4);
				}
			}
			jSONObject3.AddField("list_count", num2.ToString());
			jSONObject2.AddField("stuff_list", jSONObject3);
			jSONObject.AddField(num++.ToString(), jSONObject2);
		}
		jSONObject.AddField("list_count", num.ToString());
		_requestJson.AddField("inven_list", jSONObject);
		GameUtil.Log("사용된 재료 용병 갯수 : " + _useStuffCount);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
		{
			// Gold is subtracted on the client by the server's "total_gold".
			UserDataManager.UserData.AddGoldByClient(-int.Parse(GetJsonToString(_json, "total_gold")));
			int i = 0;
			for (int count = _json.Count; i < count; i++)
			{
				JSONObject jSONObject = _json[i];
				if (jSONObject.HasField("inven_index"))
				{
					uint invenIndex = uint.Parse(GetJsonToString(jSONObject, "inven_index"));
					CharInvenManager.SkillUpInven(invenIndex, int.Parse(GetJsonToString(jSONObject, "skill_level")));
					CharInvenManager.CheckCollectionUpdate(invenIndex, 1);
				}
			}
			int j = 0;
			for (int count2 = _requestList.Count; j < count2; j++)
			{
				// Materials are removed for every target with a nonzero index, including ones
				// skipped because their list was empty, and removal receives the whole list
				// including any zero entries.
				if (_requestList[j].TargetIndex != 0)
				{
					CharInvenManager.RemoveInvenByClient(_requestList[j]._stuffList, IssueUpdateStateType.NONE);
				}
			}
			MissionManager.CompleteMission(8, 0, _useStuffCount);
			break;
		}
		// Codes 1-3 go to the object's ErrorMsgBox and skip RequestComplete.
		case 1:
		case 2:
		case 3:
			if ((bool)_obj)
			{
				_obj.SendMessage("ErrorMsgBox", num);
			}
			return num;
		}
		return RequestComplete(num);
	}
}
