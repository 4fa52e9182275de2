/*
 * Claims the reward of one territory battle history entry by sending its battle index. The reply's
 * result is passed straight to RequestComplete, and no other field is applied.
 */
using System;
using UnityEngine;

public class TerritoryHistoryReward : WebRequestBasic
{
	private TerritoryHistoryBasic _territoryHistoryBasic;

	public TerritoryHistoryReward(TerritoryHistoryBasic _basic, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("rewardTerritoryBattleHistory", _onDelegate)
	{
		_territoryHistoryBasic = _basic;
		_requestJson.AddField("battle_index", _territoryHistoryBasic.GetBattleIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		return RequestComplete(Convert.ToInt32(GetJsonToString(_json, "result")));
	}
}
