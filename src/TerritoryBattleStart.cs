/*
 * Starts a territory battle against one object, sending the object index and a deck list built
 * from the given characters. Every character, valid or not, is also recorded with BugCheckManager
 * after a reset for the current battle mode. On success the battle's random generator is seeded
 * from the server value, and an optional seed is handed to the plugin manager. A daily territory
 * count is then decreased.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TerritoryBattleStart : WebRequestBasic
{
	private TerritoryInvenBasic _territoryInvenBasic;

	public TerritoryBattleStart(List<BattleCharData> _battleCharDataList, TerritoryInvenBasic _invenBasic, RequestCompleteDelegate _onDelegate)
		: base("territoryBattleStart", _onDelegate)
	{
		_territoryInvenBasic = _invenBasic;
		_requestJson.AddField("object_index", _territoryInvenBasic.GetObjectIndex().ToString());
		// The reset comes before the loop so that the recorded deck matches exactly the list this
		// request is built from.
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());
		int deckCount = 0;
		JSONObject jsonDeckList = new JSONObject();
		for (int i = 0; i < _battleCharDataList.Count; i++)
		{
			BattleCharData battleCharData = _battleCharDataList[i];
			BugCheckManager.AddLastSendCharData(battleCharData);
			// Only entries with data, a character and a nonzero battle inventory index are sent.
			// Keys run "0", "1", … over the included entries only, so "list_count" equals the
			// number sent.
			if (battleCharData != null && battleCharData.GetChar() != null && battleCharData.GetBattleInvenIndex() != 0)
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
			PlayRandomManager.CreateRandom(Convert.ToInt32(GetJsonToString(_json, "random_value")));
			if (_json.HasField("xigncode_seed"))
			{
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
			}
			UserDataManager.DailyData.MinusTerritoryClearCount();
			break;
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2631), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			// Results 1 and 2 return without RequestComplete, and only result 1 shows a message.
			return result;
		case 2:
			return result;
		}
		return RequestComplete(result);
	}
}
