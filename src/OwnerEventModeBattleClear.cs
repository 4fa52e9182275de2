/*
 * Reports an event battle result with its turn count. On result 0 it credits the returned gold,
 * exp and items to the user data and the result screen. When the owner's team won, it stores the
 * turn count against the enemy battle index. Result 1 goes to the mismatch handlers.
 */
using System;
using UnityEngine;

public class OwnerEventModeBattleClear : WebRequestBasic
{
	private int _battleResult;

	private int _battleTurn;

	public OwnerEventModeBattleClear(int _battleResult, int _turn, RequestCompleteDelegate _onDelegate)
		: base("eventBattleClear", _onDelegate)
	{
		// The parameter shares the field's name, so this. is needed to store it in the field.
		this._battleResult = _battleResult;
		_battleTurn = _turn;
		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("turn_count", _battleTurn.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			int clearGold = System.Convert.ToInt32(GetJsonToString(_json, "clear_gold"));
			uint clearExp = System.Convert.ToUInt32(GetJsonToString(_json, "clear_exp"));
			UserDataManager.UserData.AddGoldByClient(clearGold);
			UserDataManager.UserData.AddExpByClient(clearExp);
			// The character exp slot is 0 here; only gold and exp are set as currency.
			BattlePlayManager.ResultData.SetCurrency(clearGold, clearExp, 0);
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject itemJson = _json[i];
				if (itemJson.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint itemIndex = System.Convert.ToUInt32(GetJsonToString(itemJson, "index"));
					randomGoodsBasic._type = System.Convert.ToInt32(GetJsonToString(itemJson, "type"));
					randomGoodsBasic._code = System.Convert.ToInt32(GetJsonToString(itemJson, "code"));
					randomGoodsBasic._count = System.Convert.ToInt32(GetJsonToString(itemJson, "count"));
					UserDataManager.AddUserItemByClient(itemIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					BattlePlayManager.ResultData.AddGoodsBasic(randomGoodsBasic);
				}
			}
			// && binds tighter than ||, so this is a win check: result 1 counts as a win for blue
			// and result 2 as a win for red.
			if (_battleResult == 1 && BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE || _battleResult == 2 && BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)
			{
				SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
				BackgroundBattleManager.Instance.SetClearTurnByBattleIndex(specialModeBattleBasic._enemyBattleIndex, _battleTurn);
			}
			break;
		}
		case 1:
			WebServerModule.instance.ExceptionXigncodeNotMatch();
			BrowndustPluginManager.Instance.OnNotMatch();
			break;
		}
		return RequestComplete(result);
	}
}
