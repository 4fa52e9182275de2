/*
 * Builds the start request for an escort battle. The request carries the chosen friend support
 * (none, a dummy, or a real friend), the player's deck without the escort target, and the escort
 * target's grid position and sequence. The friend choice is kept in two fields, so the reply
 * handler can charge a dummy's gold and mark it used, or refresh a real friend's leader and pass
 * it to the ready screen. Error codes show a localized message and return without RequestComplete.
 * Codes 6 and 7 also tell the ready screen that the friend deck is out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EscortBattleStart : WebRequestBasic
{
	/// <summary>
	/// Friend inventory index when a real friend was chosen, otherwise 0. The success path and the
	/// code 6 and 7 paths look the friend up with it.
	/// </summary>
	private uint _friendTableIndex;

	/// <summary>
	/// Dummy friend code, 0 unless a dummy was chosen. The constructor leaves at most one of these
	/// two fields non-zero, and the reply checks the dummy first.
	/// </summary>
	private uint _friendDummyCode;

	private GameObject _objectBattleReadyExtend;

	public EscortBattleStart(List<BattleCharData> _battleCharDataList, FriendCharItemData _friendCharItemData, GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("escortBattleStart", _onDelegate)
	{
		_objectBattleReadyExtend = _object;
		// With no friend chosen, all three friend fields are sent as 0.
		if (_friendCharItemData == null)
		{
			_requestJson.AddField("dummy_code", "0");
			_requestJson.AddField("friend_index", "0");
			_requestJson.AddField("friend_table_index", "0");
			_friendTableIndex = 0u;
			_friendDummyCode = 0u;
		}
		else if (_friendCharItemData.IsDummy())
		{
			// For a dummy, the value from GetFriendIndex is sent as dummy_code rather than
			// friend_index.
			_requestJson.AddField("friend_index", "0");
			_requestJson.AddField("friend_table_index", "0");
			_requestJson.AddField("dummy_code", _friendCharItemData.GetFriendIndex().ToString());
			_friendTableIndex = 0u;
			_friendDummyCode = _friendCharItemData.GetFriendIndex();
		}
		else
		{
			_requestJson.AddField("dummy_code", "0");
			_requestJson.AddField("friend_index", _friendCharItemData.GetFriendIndex().ToString());
			_requestJson.AddField("friend_table_index", _friendCharItemData.GetFriendInvenIndex().ToString());
			// Only a real friend adds friend_leader_code to the request.
			_requestJson.AddField("friend_leader_code", _friendCharItemData.GetLeaderChar()._code.ToString());
			_friendTableIndex = (uint)_friendCharItemData.GetFriendInvenIndex();
			_friendDummyCode = 0u;
		}
		// The last-sent deck record is reset for the current battle mode. It then receives every
		// list entry, including nulls and the escort target, before any filtering.
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());
		int i = 0;
		int sentCount = 0;
		int count = _battleCharDataList.Count;
		JSONObject jsonDeckList = new JSONObject();
		for (i = 0; i < count; i++)
		{
			BattleCharData battleCharData = _battleCharDataList[i];
			BugCheckManager.AddLastSendCharData(battleCharData);
			// Null entries, entries without a character, and the escort target are all left out of
			// deck_list.
			if (battleCharData != null && battleCharData.GetChar() != null && !battleCharData.IsBattleCharByEscort())
			{
				JSONObject jsonChar = new JSONObject();
				jsonChar.AddField("index", battleCharData.GetBattleInvenIndex().ToString());
				jsonChar.AddField("position", battleCharData.GetGridIndex().ToString());
				jsonChar.AddField("sequence", battleCharData.GetSequence().ToString());
				// Keys run from 0 to sentCount-1 with no gaps, even when entries are skipped.
				// list_count tells the server how many there are.
				jsonDeckList.AddField(sentCount++.ToString(), jsonChar);
			}
		}
		jsonDeckList.AddField("list_count", sentCount.ToString());
		_requestJson.AddField("deck_list", jsonDeckList);
		// When the list holds no escort target, -1 is sent for both the position and the sequence.
		int escortPosition = -1;
		int escortSequence = -1;
		for (i = 0; i < count; i++)
		{
			BattleCharData escortCharData = _battleCharDataList[i];
			if (escortCharData != null && escortCharData.GetChar() != null && escortCharData.IsBattleCharByEscort())
			{
				escortPosition = escortCharData.GetGridIndex();
				escortSequence = escortCharData.GetSequence();
				// Only the first escort target found is sent.
				break;
			}
		}
		_requestJson.AddField("escort_position", escortPosition.ToString());
		_requestJson.AddField("escort_sequence", escortSequence.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			// For a dummy, the gold is charged only if its table entry is found. The dummy is
			// still marked used, and the dummy friends are reset either way.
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
					// The leader timer is reset. The leader is then rebuilt from the reply's
					// leader and soul item fields and sent to the ready screen through
					// OnFriendDeckUpdate.
					myFriendByIndex.InitUseLeaderSeconds();
					myFriendByIndex.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(GetJsonToString(_json, "leader_code")), short.Parse(GetJsonToString(_json, "leader_level")), int.Parse(GetJsonToString(_json, "leader_skill_level")), int.Parse(GetJsonToString(_json, "leader_slot_1")), int.Parse(GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(GetJsonToString(_json, "leader_costume_code")), int.Parse(GetJsonToString(_json, "soul_item_slot1")), int.Parse(GetJsonToString(_json, "soul_item_slot2")), int.Parse(GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(GetJsonToString(_json, "leader_inven_index")), int.Parse(GetJsonToString(_json, "leader_frame_code"))));
					_objectBattleReadyExtend.SendMessage("OnFriendDeckUpdate", myFriendByIndex.GetPlayerInfoData().GetLeaderCharData());
				}
			}
			// The seed field is optional and is passed to the plugin manager only when the reply
			// has it.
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
			return result;
		case 6:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1046)));
			}
			// Code 6 removes the friend from the local list by the stored table index, then tells
			// the ready screen the friend deck is out.
			FriendManager.DeleteFriendList(_friendTableIndex);
			_objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			return result;
		case 5:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1045)));
			}
			return result;
		case 3:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21)));
			}
			return result;
		case 4:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1491)));
			}
			return result;
		case 7:
		{
			if (FindObjectManager.instance != null)
			{
				// For code 7, the leader refresh and BattleStartFriendDeckOut run only inside this
				// check, so they happen only when the message manager exists.
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(441)));
				FriendDataBasic myFriend = FriendManager.GetMyFriendByIndex(_friendTableIndex);
				if (myFriend != null)
				{
					// This rebuilds the leader from the same reply fields as the success path, but
					// does not send OnFriendDeckUpdate.
					myFriend.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(GetJsonToString(_json, "leader_code")), short.Parse(GetJsonToString(_json, "leader_level")), int.Parse(GetJsonToString(_json, "leader_skill_level")), int.Parse(GetJsonToString(_json, "leader_slot_1")), int.Parse(GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(GetJsonToString(_json, "leader_costume_code")), int.Parse(GetJsonToString(_json, "soul_item_slot1")), int.Parse(GetJsonToString(_json, "soul_item_slot2")), int.Parse(GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(GetJsonToString(_json, "leader_inven_index")), int.Parse(GetJsonToString(_json, "leader_frame_code"))));
				}
				_objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			}
			return result;
		}
		}
		return RequestComplete(result);
	}
}
