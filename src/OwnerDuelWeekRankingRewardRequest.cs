/*
 * Claims the weekly duel ranking reward. Result 0 adds each returned item to the inventory and
 * collects the items into a list sent to the caller's object as SetWeekRewardGoodsList. It also
 * credits the week rank mission. Result 1 shows a message instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OwnerDuelWeekRankingRewardRequest : WebRequestBasic
{
	private GameObject _object;

	public OwnerDuelWeekRankingRewardRequest(GameObject _obj, RequestCompleteDelegate _onDelegate)
		: base("duelReward", _onDelegate)
	{
		_object = _obj;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			// Both result 0 and result 1 mark the week reward as acquired.
			DuelModeManager.SetWeekRewardAcquireComplete();
			List<RandomGoodsBasic> list = new List<RandomGoodsBasic>();
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject itemJson = _json[i];
				// Only children with a count field are rewards; each one goes both into the list
				// for the screen and into the inventory.
				if (itemJson.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint itemIndex = System.Convert.ToUInt32(GetJsonToString(itemJson, "index"));
					randomGoodsBasic._type = System.Convert.ToInt32(GetJsonToString(itemJson, "type"));
					randomGoodsBasic._code = System.Convert.ToInt32(GetJsonToString(itemJson, "code"));
					randomGoodsBasic._count = System.Convert.ToInt32(GetJsonToString(itemJson, "count"));
					list.Add(randomGoodsBasic);
					UserDataManager.AddUserItemByClient(itemIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
				}
			}
			// A week rank of 0 credits no rank mission.
			if (DuelModeManager.GetWeekRank() != 0)
			{
				MissionManager.WeekRankCompleteMission(84, DuelModeManager.GetWeekRank());
			}
			_object.SendMessage("SetWeekRewardGoodsList", list);
			break;
		}
		case 1:
			DuelModeManager.SetWeekRewardAcquireComplete();
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1389), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		return RequestComplete(result);
	}
}
