/*
 * Sends the tournament battle result and the match room index to arenaTournamentBattleClear and
 * applies the reply. On success it decides whether the owner advances a round and counts a win,
 * reports the win-count mission, and passes the result type to the trigger object. It also adds
 * every item reward to the inventory and the result screen, and sets the screen's currency to
 * zero. Result 1 runs the mismatch handlers. Every code ends in RequestComplete, including ones
 * the switch does not list.
 */
using System;
using UnityEngine;

public class ArenaTournamentBattleClearRequest : WebRequestBasic
{
	private GameObject _obj;

	/// <summary>
	/// _object receives SetResultType on success, so it must not be null when the result is 0.
	/// </summary>
	public ArenaTournamentBattleClearRequest(int _battleResult, GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentBattleClear", _onDelegate)
	{
		_obj = _object;
		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("room_index", ArenaManager.GetMatchRoomIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
		{
			int battleResult = Convert.ToInt32(GetJsonToString(_json, "battle_result"));
			// Win codes: 1 means blue won and 2 means red won. Advancing requires the owner's team
			// to match the winning code.
			if ((BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE && battleResult == 1) || (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED && battleResult == 2))
			{
				// Both branches set the flag, so a value from an earlier battle never carries
				// over. Example: owner TEAM_RED with battle_result 2 sets true and raises
				// WinCount; TEAM_RED with 1 sets false.
				ArenaTournamentManager.IsUpperRoundAdvance = true;
				ArenaTournamentManager.ArenaTournamentInfo.WinCount++;
			}
			else
			{
				ArenaTournamentManager.IsUpperRoundAdvance = false;
			}
			// From round 6 on, IsUpperRoundAdvance is forced true whatever the result.
			if (ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep() >= TournamentStep.TS_ROUND_6)
			{
				ArenaTournamentManager.IsUpperRoundAdvance = true;
			}
			if (ArenaTournamentManager.ArenaTournamentInfo != null)
			{
				// The mission gets the count after the increment above. A win taking WinCount from
				// 2 to 3 reports 3.
				MissionManager.CompleteMission(MissionActionType.MAT_TOURNAMENT_WIN_COUNT, ArenaTournamentManager.ArenaTournamentInfo.WinCount, 1);
			}
			_obj.SendMessage("SetResultType", (ResultType)battleResult);
			// Each child object with a count field is an item reward. It is stored under the
			// server's index and listed on the result screen.
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jsonItem = _json[i];
				if (jsonItem.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint userItemIndex = Convert.ToUInt32(GetJsonToString(jsonItem, "index"));
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(jsonItem, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(jsonItem, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(jsonItem, "count"));
					UserDataManager.AddUserItemByClient(userItemIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count);
					BattlePlayManager.ResultData.AddGoodsBasic(randomGoodsBasic);
				}
			}
			// Tournament clears never grant currency, so the result screen gets zeros.
			BattlePlayManager.ResultData.SetCurrency(0, 0u, 0, 0, 0);
			break;
		}
		// Result 1 runs the mismatch handlers and still reaches RequestComplete.
		case 1:
			WebServerModule.instance.ExceptionXigncodeNotMatch();
			BrowndustPluginManager.Instance.OnNotMatch();
			break;
		}
		// Reached by 0, by 1 and by any other code.
		return RequestComplete(num);
	}
}
