/*
 * Raises the skill levels of target characters by consuming material characters. The constructor
 * turns the request list into nested JSON and counts the materials used. On success the parser
 * charges the total gold, applies each returned skill level, removes the materials from the
 * inventory and passes the material count to CompleteMission with id 8. Codes 1 to 3 send
 * "ErrorMsgBox" with the code to the given object and skip RequestComplete.
 */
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
		int targetCount = 0;
		int stuffCount = 0;
		JSONObject jsonInvenList = new JSONObject();
		// Targets with index 0 or an empty material list are left out, and zero material indices
		// are dropped. Example: target 12 with [3, 0, 7] plus a target 0 give inven_list "0" →
		// {inven_index 12, stuff_list "0" → 3, "1" → 7, list_count 2}, list_count 1, and
		// _useStuffCount becomes 2.
		for (int i = 0; i < _requestList.Count; i++)
		{
			if (_requestList[i].TargetIndex == 0)
			{
				continue;
			}
			if (_requestList[i]._stuffList.Count == 0)
			{
				continue;
			}
			JSONObject jsonTarget = new JSONObject();
			jsonTarget.AddField("inven_index", _requestList[i].TargetIndex.ToString());
			JSONObject jsonStuffList = new JSONObject();
			stuffCount = 0;
			for (int j = 0; j < _requestList[i]._stuffList.Count; j++)
			{
				if (_requestList[i]._stuffList[j] != 0)
				{
					_useStuffCount++;
					JSONObject jsonStuff = new JSONObject();
					jsonStuff.AddField("inven_index", _requestList[i]._stuffList[j].ToString());
					jsonStuffList.AddField(stuffCount++.ToString(), jsonStuff);
				}
			}
			jsonStuffList.AddField("list_count", stuffCount.ToString());
			jsonTarget.AddField("stuff_list", jsonStuffList);
			jsonInvenList.AddField(targetCount++.ToString(), jsonTarget);
		}
		jsonInvenList.AddField("list_count", targetCount.ToString());
		_requestJson.AddField("inven_list", jsonInvenList);
		GameUtil.Log("사용된 재료 용병 갯수 : " + _useStuffCount);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			// The gold cost is charged by adding the negated total_gold.
			UserDataManager.UserData.AddGoldByClient(-int.Parse(GetJsonToString(_json, "total_gold")));
			int i = 0;
			for (int count = _json.Count; i < count; i++)
			{
				JSONObject jsonChar = _json[i];
				if (jsonChar.HasField("inven_index"))
				{
					uint invenIndex = uint.Parse(GetJsonToString(jsonChar, "inven_index"));
					CharInvenManager.SkillUpInven(invenIndex, int.Parse(GetJsonToString(jsonChar, "skill_level")));
					CharInvenManager.CheckCollectionUpdate(invenIndex, 1);
				}
			}
			int j = 0;
			// The stored material list is removed for every target whose index is nonzero.
			for (int count2 = _requestList.Count; j < count2; j++)
			{
				if (_requestList[j].TargetIndex != 0)
				{
					CharInvenManager.RemoveInvenByClient(_requestList[j]._stuffList, IssueUpdateStateType.NONE);
				}
			}
			MissionManager.CompleteMission(8, 0, _useStuffCount);
			break;
		}
		case 1:
		case 2:
		case 3:
			if ((bool)_obj)
			{
				_obj.SendMessage("ErrorMsgBox", result);
			}
			return result;
		}
		return RequestComplete(result);
	}
}
