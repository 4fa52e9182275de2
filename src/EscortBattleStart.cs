using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the escort start request from the deck and the optional friend or dummy helper.
/// </summary>
public class EscortBattleStart : WebRequestBasic
{
	private uint _friendTableIndex;

	private uint _friendDummyCode;

	private GameObject _objectBattleReadyExtend;

	public EscortBattleStart(List<BattleCharData> _battleCharDataList, FriendCharItemData _friendCharItemData, GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("escortBattleStart", _onDelegate)
	{
		_objectBattleReadyExtend = _object;
		// Exactly one helper mode is sent: none, dummy or real friend. The fields that do not
		// apply are sent as "0".
		if (_friendCharItemData == null)
		{
			_requestJson.AddField("dummy_code", "0");
			_requestJson.AddField("friend_index", "0");
			_requestJson.AddField("friend_table_index", "0");
			// These cached values decide which branch runs in OnRequestParse. A value of 0 marks a
			// field as unused.
			_friendTableIndex = 0u;
			_friendDummyCode = 0u;
		}
		else if (_friendCharItemData.IsDummy())
		{
			_requestJson.AddField("friend_index", "0");
			_requestJson.AddField("friend_table_index", "0");
			// For a dummy helper, GetFriendIndex supplies the dummy code.
			_requestJson.AddField("dummy_code", _friendCharItemData.GetFriendIndex().ToString());
			_friendTableIndex = 0u;
			_friendDummyCode = _friendCharItemData.GetFriendIndex();
		}
		else
		{
			_requestJson.AddField("dummy_code", "0");
			_requestJson.AddField("friend_index", _friendCharItemData.GetFriendIndex().ToString());
			_requestJson.AddField("friend_table_index", _friendCharItemData.GetFriendInvenIndex().ToString());
			_requestJson.AddField("friend_leader_code", _friendCharItemData.GetLeaderChar()._code.ToString());
			_friendTableIndex = (uint)_friendCharItemData.GetFriendInvenIndex();
			_friendDummyCode = 0u;
		}
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());
		int num = 0;
		int num2 = 0;
		int count = _battleCharDataList.Count;
		JSONObject jSONObject = new JSONObject();
		// Every entry is recorded for the bug check, including null entries. Only non-escort
		// characters are serialized.
		for (num = 0; num < count; num++)
		{
			BattleCharData battleCharData = _battleCharDataList[num];
			BugCheckManager.AddLastSendCharData(battleCharData);
			if (battleCharData != null && battleCharData.GetChar() != null && !battleCharData.IsBattleCharByEscort())
			{
				JSONObject jSONObject2 = new JSONObject();
				jSONObject2.AddField("index", battleCharData.GetBattleInvenIndex().ToString());
				jSONObject2.AddField("position", battleCharData.GetGridIndex().ToString());
				jSONObject2.AddField("sequence", battleCharData.GetSequence().ToString());
				// Keys run from 0 to num2-1 with no gaps, even when entries are skipped.
				// list_count tells the server how many there are.
				jSONObject.AddField(num2++.ToString(), jSONObject2);
			}
		}
		jSONObject.AddField("list_count", num2.ToString());
		_requestJson.AddField("deck_list", jSONObject);
		// -1 is sent when the deck contains no escort character. Only the first escort character
		// found is used.
		int num3 = -1;
		int num4 = -1;
		for (num = 0; num < count; num++)
		{
			BattleCharData battleCharData2 = _battleCharDataList[num];
			if (battleCharData2 != null && battleCharData2.GetChar() != null && battleCharData2.IsBattleCharByEscort())
			{
				num3 = battleCharData2.GetGridIndex();
				num4 = battleCharData2.GetSequence();
				break;
			}
		}
		_requestJson.AddField("escort_position", num3.ToString());
		_requestJson.AddField("escort_sequence", num4.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (num)
		{
		case 0:
			// The dummy is checked before the table index. Only one of the two can be non-zero,
			// because of the constructor.
			if (_friendDummyCode > 0)
			{
				FriendDummyBasic dummyBasicByCode = FriendDummyData.GetDummyBasicByCode(_friendDummyCode);
				if (dummyBasicByCode != null)
				{
					UserDataManager.UserData.AddGoldByClient(-dummyBasicByCode._goldValue);
				}
				FriendDummyData.UseDummyFriendByCode(_friendDummyCode);
				FriendManager.InitDummyFrined();
			}
			else if (_friendTableIndex > 0)
			{
				FriendDataBasic myFriendByIndex = FriendManager.GetMyFriendByIndex(_friendTableIndex);
				if (myFriendByIndex != null)
				{
					myFriendByIndex.InitUseLeaderSeconds();
					// The friend's leader is refreshed from the response, so int.Parse throws an
					// exception if any leader field is absent.
					myFriendByIndex.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(GetJsonToString(_json, "leader_code")), short.Parse(GetJsonToString(_json, "leader_level")), int.Parse(GetJsonToString(_json, "leader_skill_level")), int.Parse(GetJsonToString(_json, "leader_slot_1")), int.Parse(GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(GetJsonToString(_json, "leader_costume_code")), int.Parse(GetJsonToString(_json, "soul_item_slot1")), int.Parse(GetJsonToString(_json, "soul_item_slot2")), int.Parse(GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(GetJsonToString(_json, "leader_inven_index")), int.Parse(GetJsonToString(_json, "leader_frame_code"))));
					_objectBattleReadyExtend.SendMessage("OnFriendDeckUpdate", myFriendByIndex.GetPlayerInfoData().GetLeaderCharData());
				}
			}
			// The seed is forwarded only when the response includes it.
			if (_json.HasField("xigncode_seed"))
			{
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
			}
			break;
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(392)));
			}
			return num;
		// Result 6 drops this friend from the local list and tells the ready screen that the
		// friend deck is gone.
		case 6:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1046)));
			}
			FriendManager.DeleteFriendList(_friendTableIndex);
			_objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			return num;
		case 5:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1045)));
			}
			return num;
		case 3:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21)));
			}
			return num;
		case 4:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1491)));
			}
			return num;
		// Result 7 refreshes the friend's leader data from the response. This whole block runs
		// only when FindObjectManager exists.
		case 7:
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(441)));
				FriendDataBasic myFriendByIndex2 = FriendManager.GetMyFriendByIndex(_friendTableIndex);
				if (myFriendByIndex2 != null)
				{
					myFriendByIndex2.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(GetJsonToString(_json, "leader_code")), short.Parse(GetJsonToString(_json, "leader_level")), int.Parse(GetJsonToString(_json, "leader_skill_level")), int.Parse(GetJsonToString(_json, "leader_slot_1")), int.Parse(GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(GetJsonToString(_json, "leader_costume_code")), int.Parse(GetJsonToString(_json, "soul_item_slot1")), int.Parse(GetJsonToString(_json, "soul_item_slot2")), int.Parse(GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(GetJsonToString(_json, "leader_inven_index")), int.Parse(GetJsonToString(_json, "leader_frame_code"))));
				}
				_objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			}
			return num;
		}
		}
		return RequestComplete(num);
	}
}
