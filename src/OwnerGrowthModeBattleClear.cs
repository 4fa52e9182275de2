/*
 * Reports a growth-mode battle's outcome and turn count to the server and applies the rewards
 * locally on success. Success adds gold and exp, records both in the battle result data and adds
 * each reward item. On an owner win it also lowers the daily win limit and stores the clear turn.
 * Result 1 triggers the mismatch handling of WebServerModule and the plugin manager. Every code
 * ends through RequestComplete.
 */
using System;

public class OwnerGrowthModeBattleClear : WebRequestBasic
{
	private int _battleResult;

	private int _battleTurn;

	public OwnerGrowthModeBattleClear(int _result, int _turn, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("growthBattleClear", _onDelegate)
	{
		this._battleResult = _result;
		this._battleTurn = _turn;
		this._requestJson.AddField("battle_result", this._battleResult.ToString());
		this._requestJson.AddField("turn_count", _turn.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
		{
			int clearGold = Convert.ToInt32(base.GetJsonToString(_json, "clear_gold"));
			uint clearExp = Convert.ToUInt32(base.GetJsonToString(_json, "clear_exp"));
			UserDataManager.UserData.AddGoldByClient(clearGold);
			UserDataManager.UserData.AddExpByClient(clearExp, false);
			BattlePlayManager.ResultData.SetCurrency(clearGold, clearExp, 0, 0, 0);
			// Every child of the response that has a "count" field is treated as a reward item;
			// children without it, such as result, are skipped.
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jsonItem = _json[i];
				if (jsonItem.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint invenIndex = Convert.ToUInt32(base.GetJsonToString(jsonItem, "index"));
					randomGoodsBasic._type = Convert.ToInt32(base.GetJsonToString(jsonItem, "type"));
					randomGoodsBasic._code = Convert.ToInt32(base.GetJsonToString(jsonItem, "code"));
					randomGoodsBasic._count = Convert.ToInt32(base.GetJsonToString(jsonItem, "count"));
					UserDataManager.AddUserItemByClient(invenIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					BattlePlayManager.ResultData.AddGoodsBasic(randomGoodsBasic);
				}
			}
			// A win is battle_result 1 for a blue owner or 2 for a red owner. Example: result 2
			// with a blue owner still grants rewards but consumes no win and records no turn.
			if ((this._battleResult == 1 && BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE) || (this._battleResult == 2 && BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED))
			{
				UserDataManager.DailyData.MinusGrowthModeWinLimitCount();
				SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
				BackgroundBattleManager.Instance.SetClearTurnByBattleIndex(specialModeBattleBasic._enemyBattleIndex, this._battleTurn);
			}
			break;
		}
		case 1:
			WebServerModule.instance.ExceptionXigncodeNotMatch();
			BrowndustPluginManager.Instance.OnNotMatch();
			break;
		}
		return base.RequestComplete(num);
	}
}
