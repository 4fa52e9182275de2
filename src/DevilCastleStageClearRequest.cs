/*
 * Reports a finished castle stage and applies the outcome. The constructor sends the battle
 * result, three special-condition values and the clear point; for a win, OnRequestParse grants
 * goods, applies special rewards, updates the stage record, top score and missions, and may send
 * chat alarms. BattlePlayManager.ResultData collects the granted goods, and DevilCastleManager
 * holds stage records, current score and focus stage. Non-OK results, or a missing castle mode,
 * return without RequestComplete.
 */
using UnityEngine;

public class DevilCastleStageClearRequest : WebRequestBasic
{
	/// <summary>
	/// Kept because the response is handled by battle result; only the value 1 takes the reward
	/// path.
	/// </summary>
	private int		_bResult;
	
	public DevilCastleStageClearRequest(
		int							_battleResult,
		int							_specialCondition1,
		int							_specialCondition2,
		int							_specialCondition3,
		int							_clearPoint,
		RequestCompleteDelegate		_onDelegate)
		: base("castleStageClear", _onDelegate)
	{
		_bResult = _battleResult;

		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("special_condition1", _specialCondition1.ToString());
		_requestJson.AddField("special_condition2", _specialCondition2.ToString());
		_requestJson.AddField("special_condition3", _specialCondition3.ToString());
		_requestJson.AddField("castle_clear_point", _clearPoint.ToString());
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));

		switch ((RequestResult)resultTemp)
		{
			case RequestResult.RR_OK:
			{
				DevilCastleModeBasic devilCastleModeBasic = BattlePlayManager.GetDevilCastleModeBasic();
				// Without the current castle mode there is no stage index, so parsing stops here
				// and RequestComplete is skipped.
				if (devilCastleModeBasic == null)
					return resultTemp;

				// Reset for every OK result, so a loss leaves CurrentStageScore at 0.
				DevilCastleManager.CurrentStageScore = 0;

				if (_bResult == 1)
				{
					int stageIndex = devilCastleModeBasic._index;
					bool bFirstClear = false;
					
					// Any top-level entry with a "count" field sets bFirstClear, which decides
					// below whether a new stage record is inserted or the existing one updated.
					for (int i = 0, count = _json.Count; i < count; ++i)
					{
						JSONObject jsonArray = _json[i];
						if (jsonArray.GetField("count") == null)
							continue;

						bFirstClear = true;

						MissionManager.CompleteMission(
							(int)MissionMainType.MMT_DEVIL_CASTLE,
							stageIndex,
							1
							);
						
						RandomGoodsBasic randomGoods = new RandomGoodsBasic();
						uint userItemIndex	= System.Convert.ToUInt32(GetJsonToString(jsonArray, "index"));
						randomGoods._type	= System.Convert.ToInt32(GetJsonToString(jsonArray, "type"));
						randomGoods._code	= System.Convert.ToInt32(GetJsonToString(jsonArray, "code"));
						randomGoods._count	= System.Convert.ToInt32(GetJsonToString(jsonArray, "count"));
						
						UserDataManager.AddUserItemByClient(
							userItemIndex, 
							randomGoods._type,
							randomGoods._code, 
							randomGoods._count, false);
						
						BattlePlayManager.ResultData.AddGoodsBasic(randomGoods);
					}

					// Each flag becomes 1 when its reward list is present; e.g. lists 1 and 3 give
					// special1 = 1, special3 = 1 and clearSpecialTerms = 2.
					int clearSpecialTerms = 0;
					int special1 = 0;
					int special2 = 0;
					int special3 = 0;

					if (_json.HasField("special_reward1") == true)
					{
						special1 = 1;
						SetReward(_json.GetField("special_reward1"));
					}

					if (_json.HasField("special_reward2") == true)
					{
						special2 = 1;
						SetReward(_json.GetField("special_reward2"));
					}

					if (_json.HasField("special_reward3") == true)
					{
						special3 = 1;
						SetReward(_json.GetField("special_reward3"));
					}

					clearSpecialTerms = special1 + special2 + special3;

					// The server's clear point, not the one sent, becomes the current score and
					// the stored record.
					int clearPoint = System.Convert.ToInt32(GetJsonToString(_json, "castle_clear_point"));
					DevilCastleManager.CurrentStageScore = clearPoint;

					// 이전 탑 유저 점수보다 높으면 새로 설정해줌.
					DevilCastleTopUserBasic topUserBasic = DevilCastleManager.GetCastleTopUserBasic(stageIndex);
					// Becomes the top record when none exists or the score is strictly higher, so
					// a tie keeps the earlier holder; stages at or above the alarm stage also
					// broadcast it.
					if (topUserBasic == null || clearPoint > topUserBasic._clearScore)
					{
						string deckInfo = GetDeckInfoByDeckList(BattlePlayManager.GetOwnerBattleCharList());
						DevilCastleManager.SetCastleTopData(stageIndex, UserDataManager.UserData.GetUserIndex(), clearPoint, deckInfo);

						if (stageIndex >= ChatInfoData.Data._chatAlarmDevilCastleStage)
							ChannelManager.instance.SendAlarm(ElementType.ET_EX_DEVIL_CASTLE_SCORE, 9, (uint)stageIndex);
					}

					if (bFirstClear == true)
					{
						UserDataManager.UserData.DevilCastleClearStage = stageIndex;
						// Focus moves to the next stage, capped at the last; e.g. clearing stage
						// 10 of 10 keeps focus on 10.
						DevilCastleManager.LastFocusStage = Mathf.Min(stageIndex + 1, DevilCastleData.GetLastStageNum());
						
						DevilCastleManager.InsertCastleInvenBasic(stageIndex, 
							new DevilCastleInvenBasic(clearPoint, 0, special1, special2, special3));
					}
					else
					{
						// Used without a null check, so a repeat clear needs the stage record
						// already present in DevilCastleManager.
						DevilCastleInvenBasic invenBasic = DevilCastleManager.GetCastleInvenBasic(stageIndex);
						invenBasic.UpdateClearData(clearPoint, special1, special2, special3);
					}

					if (clearSpecialTerms > 0) 
					{
						// Read after the insert or update above, so the mission count includes
						// conditions cleared in this run.
						DevilCastleInvenBasic invenBasic = DevilCastleManager.GetCastleInvenBasic(stageIndex);

						MissionManager.CompleteMission(
							(int)MissionMainType.MMT_DEVIL_CASTLE_SPECIAL_CONDITION,
							stageIndex,
							invenBasic.GetClearSpecialTermsCount()
							);

						if (stageIndex >= ChatInfoData.Data._chatAlarmDevilCastleStage && invenBasic.IsAllClear() == true)
							ChannelManager.instance.SendAlarm(ElementType.ET_EX_DEVIL_CASTLE_SCORE, 8, (uint)stageIndex);
					}
				}

				BattlePlayManager.ResultData.SetCurrency(0, 0u, 0, 0, 0);
			}
			break;
			default:
				return resultTemp;
		}

		return RequestComplete(resultTemp);
	}

	/// <summary>
	/// Unlike the score-reward version, adds each item to ResultData instead of showing a popup; it
	/// still stops at the first entry without "count".
	/// </summary>
	void SetReward(JSONObject _jsonArray)
	{
		for (int i = 0, count = _jsonArray.Count; i < count; ++i)
		{
			JSONObject jsonArray = _jsonArray[i];
			if (jsonArray.GetField("count") == null)
			{
				return;
			}
			
			RandomGoodsBasic randomGoods = new RandomGoodsBasic();
			uint userItemIndex = System.Convert.ToUInt32(GetJsonToString(jsonArray, "index"));
			randomGoods._type = System.Convert.ToInt32(GetJsonToString(jsonArray, "type"));
			randomGoods._code = System.Convert.ToInt32(GetJsonToString(jsonArray, "code"));
			randomGoods._count = System.Convert.ToInt32(GetJsonToString(jsonArray, "count"));

			UserDataManager.AddUserItemByClient(userItemIndex, 
				randomGoods._type,
				randomGoods._code, 
				randomGoods._count, false);
			
			BattlePlayManager.ResultData.AddGoodsBasic(randomGoods);
		}
	}
	
	/// <summary>
	/// Appends eleven '*'-terminated values per valid character: code, level, skill level, two
	/// slots, grid index, sequence, costume code and three soul item codes. Null entries and
	/// characters without GetChar are skipped; a null list yields an empty string. E.g. two
	/// characters give 22 values.
	/// </summary>
	string GetDeckInfoByDeckList(System.Collections.Generic.List<BattleCharData> _deckList)
	{
		if (_deckList == null)
			return string.Empty;
		
		string splitString = "*";
		System.Text.StringBuilder deckBuilder = new System.Text.StringBuilder();
		for (int i = 0, count = _deckList.Count; i < count; ++i)
		{
			if (_deckList[i] == null)
				continue;
			
			if (_deckList[i].GetChar() == null)
				continue;
			
			deckBuilder.Append(_deckList[i].GetChar()._code).Append(splitString);
			deckBuilder.Append(_deckList[i].GetLevel()).Append(splitString);
			deckBuilder.Append(_deckList[i].GetSkillLevel()).Append(splitString);
			deckBuilder.Append(_deckList[i].GetSlot1()).Append(splitString);
			deckBuilder.Append(_deckList[i].GetSlot2()).Append(splitString);
			deckBuilder.Append(_deckList[i].GetGridIndex()).Append(splitString);
			deckBuilder.Append(_deckList[i].GetSequence()).Append(splitString);
			deckBuilder.Append(_deckList[i].GetCostumeCode()).Append(splitString);

			deckBuilder.Append(_deckList[i].GetSoulItem1().GetFullCode()).Append(splitString);
			deckBuilder.Append(_deckList[i].GetSoulItem2().GetFullCode()).Append(splitString);
			deckBuilder.Append(_deckList[i].GetSoulItem3().GetFullCode()).Append(splitString);
		}

		return deckBuilder.ToString();
	}
}
