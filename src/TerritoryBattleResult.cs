/*
 * Reports a territory battle's outcome, stars, turn and death counts and the revenge battle index,
 * then applies the server's reply. A win is judged by matching the server's battle result against
 * the owner's team. On a win it either closes a pending revenge or refreshes the search count,
 * grants each item entry, stores the last item's count as the territory result and advances two
 * missions. On a loss it records the looted object index and zeroes the result currency. A nonzero
 * result goes straight to RequestComplete.
 */
using System;

public class TerritoryBattleResult : WebRequestBasic
{
	public TerritoryBattleResult(int _battleResult, int _star, int _turnCount, int _dieCount, RequestCompleteDelegate _onDelegate)
		: base("territoryBattleResult", _onDelegate)
	{
		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("battle_index", TerritorialManager.RevengeBattleIndex.ToString());
		_requestJson.AddField("territory_stars", _star.ToString());
		_requestJson.AddField("turn_count", _turnCount.ToString());
		_requestJson.AddField("die_count", _dieCount.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		int lastGoodsCount = 0;
		int battleResult = Convert.ToInt32(GetJsonToString(_json, "battle_result"));
		// A blue owner needs RESULT_BLUE_WIN and a red owner needs RESULT_RED_WIN; any other
		// pairing takes the loss branch.
		if ((BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE && battleResult == (int)ResultType.RESULT_BLUE_WIN) || (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED && battleResult == (int)ResultType.RESULT_RED_WIN))
		{
			// A nonzero index marks a revenge battle. The index resets to 0 only when its history
			// entry is found, so a missing entry leaves the index set.
			if (TerritorialManager.RevengeBattleIndex != 0)
			{
				TerritoryHistoryBasic territoryHistoryBasicByIndex = TerritorialHistoryManager.GetTerritoryHistoryBasicByIndex(TerritorialManager.RevengeBattleIndex);
				if (territoryHistoryBasicByIndex != null)
				{
					territoryHistoryBasicByIndex.IsPossibleRevenge = false;
					TerritorialManager.RevengeBattleIndex = 0u;
				}
			}
			else
			{
				TerritorialManager.SearchCount = Convert.ToInt32(GetJsonToString(_json, "search_count"));
			}
			int i = 0;
			int count = _json.Count;
			for (; i < count; i++)
			{
				JSONObject jsonGoods = _json[i];
				if (jsonGoods.GetField("count") == null)
				{
					continue;
				}
				RandomGoodsBasic goodsBasic = new RandomGoodsBasic();
				uint uiIndex = Convert.ToUInt32(GetJsonToString(jsonGoods, "index"));
				goodsBasic._type = Convert.ToInt32(GetJsonToString(jsonGoods, "type"));
				goodsBasic._code = Convert.ToInt32(GetJsonToString(jsonGoods, "code"));
				goodsBasic._count = Convert.ToInt32(GetJsonToString(jsonGoods, "count"));
				// This is overwritten on every entry, so only the last item's count survives. For
				// example, counts 5 then 12 give 12, and with no item entries it stays 0.
				lastGoodsCount = goodsBasic._count;
				UserDataManager.AddUserItemByClient(uiIndex, goodsBasic._type, goodsBasic._code, goodsBasic._count, false);
				BattlePlayManager.ResultData.AddGoodsBasic(goodsBasic);
			}
			BattlePlayManager.ResultData.SetTerritoryResult(lastGoodsCount);
			MissionManager.CompleteMission(23, 0, 1);
			// This mission advances by that last count, not by a sum over all items.
			MissionManager.CompleteMission(22, 0, lastGoodsCount);
		}
		else
		{
			TerritoryInvenBasic territoryInvenBasic = BattlePlayManager.GetTerritoryInvenBasic();
			if (territoryInvenBasic != null)
			{
				TerritorialManager.LootingObjectIndex = territoryInvenBasic.GetObjectIndex();
			}
			BattlePlayManager.ResultData.SetCurrency(0, 0u, 0, 0, 0);
		}
		return RequestComplete(result);
	}
}
