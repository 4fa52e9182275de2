/*
 * Sends a deck setting for one territory object, made of a set flag, the object index and the deck
 * list, under the extraction start command. On success with flag 0, extraction begins on the local
 * entry: the loot count is reset, the state is set to extraction, the timer and boost flag come
 * from the response, and CharInvenManager is updated for the object. For any flag, the stored deck
 * is then replaced by the sent list and a confirmation is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TerritoryDeckSettingRequest : WebRequestBasic
{
	private int _setFlag;

	private int _objectIndex;

	/// <summary>
	/// Holds the caller's list itself rather than a copy, and ChangeDeck receives it after success.
	/// </summary>
	private List<BattleCharData> _battleCharDataList;

	public TerritoryDeckSettingRequest(int _setFlag, int _objectIndex, List<BattleCharData> _settingBattleCharDataList, RequestCompleteDelegate _onDelegate)
		: base("territoryExtractionStart", _onDelegate)
	{
		this._setFlag = _setFlag;
		this._objectIndex = _objectIndex;
		_battleCharDataList = _settingBattleCharDataList;
		_requestJson.AddField("set_flag", _setFlag.ToString());
		_requestJson.AddField("object_index", _objectIndex.ToString());
		int deckCount = 0;
		JSONObject jsonDeckList = new JSONObject();
		for (int i = 0; i < _battleCharDataList.Count; i++)
		{
			BattleCharData battleCharData = _settingBattleCharDataList[i];
			// Unlike the battle start request, entries with a zero battle inventory index are
			// still sent. For example, three slots with the middle one empty give keys "0" and "1"
			// and a list_count of 2.
			if (battleCharData != null && battleCharData.GetChar() != null)
			{
				JSONObject jsonChar = new JSONObject();
				jsonChar.AddField("index", battleCharData.GetBattleInvenIndex().ToString());
				jsonChar.AddField("position", battleCharData.GetGridIndex().ToString());
				jsonChar.AddField("sequence", battleCharData.GetSequence().ToString());
				jsonDeckList.AddField((deckCount++).ToString(), jsonChar);
			}
		}
		jsonDeckList.AddField("list_count", deckCount.ToString());
		_requestJson.AddField("deck_list", jsonDeckList);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			// The entry of the player's own territory; without one, returns without completing.
			TerritoryInvenBasic territoryInvenBasicByObjectIndex = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(_objectIndex, true);
			if (territoryInvenBasicByObjectIndex == null)
			{
				return result;
			}
			// Any other flag value skips the extraction setup and only replaces the deck.
			if (_setFlag == 0)
			{
				territoryInvenBasicByObjectIndex.SetLootCount(0);
				territoryInvenBasicByObjectIndex.SetInvenState(TerritoryInvenState.TIS_EXTRACTION);
				territoryInvenBasicByObjectIndex.SetCompleteSeconds(Convert.ToInt32(GetJsonToString(_json, "complete_seconds")));
				territoryInvenBasicByObjectIndex.SetBoostFlag(Convert.ToInt32(GetJsonToString(_json, "boost_flag")));
				CharInvenManager.CharDeckSetTerritoryInven(territoryInvenBasicByObjectIndex.GetObjectIndex());
			}
			territoryInvenBasicByObjectIndex.ChangeDeck(_battleCharDataList);
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(12313), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2674), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		// Codes other than 0 and 1 return with no message and no RequestComplete.
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
