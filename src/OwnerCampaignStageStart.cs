/*
 * Asks the server to start a campaign battle with the chosen deck and an optional helper, then
 * charges the entry costs once the server agrees. The constructor records which helper kind was
 * sent in _friendDummyCode and _friendTableIndex. OnRequestParse uses them to decide whether to
 * charge gold for a dummy or refresh a real friend's leader. On success the battle random is
 * seeded from the reply. Results 1 and 3 to 7 show a localized message and return before
 * RequestComplete, while 0, 2 and other codes reach it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OwnerCampaignStageStart : WebRequestBasic
{
	private enum OwnerCampaignStageStartResult
	{
		BE_NOT_ENOUGH = 1,
		BE_USE_RESULT,
		DUMMY_NONE_GOLD,
		DUMMY_NONE_CODE,
		FRIEND_LIMIT_USE_SECONDS,
		FRIEND_NONE_USER,
		FRIEND_LEADER_CHANGE
	}

	private int _seasonNum;

	/// <summary>
	/// Nonzero only when a real friend's leader is borrowed. Results 6 and 7 also use it to find
	/// that friend.
	/// </summary>
	private uint _friendTableIndex;

	/// <summary>
	/// Nonzero only for a dummy helper. The reply handler checks it before _friendTableIndex, and
	/// the constructor never makes both nonzero.
	/// </summary>
	private uint _friendDummyCode;

	private GameObject _objectBattleReadyExtend;

	public OwnerCampaignStageStart(List<BattleCharData> _battleCharDataList, FriendCharItemData _friendCharItemData, GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("userCampaignStageStart", _onDelegate)
	{
		_objectBattleReadyExtend = _object;
		_requestJson.AddField("campaign_level", ((int)UserCampaignManager.GetSelectChapterLevel(_seasonNum)).ToString());
		_requestJson.AddField("campaign_number", BattlePlayManager.GetCampaignModeBattleBasicStageNumber().ToString());
		// Exactly one helper form is sent. No helper sends zeros for all three ids, a dummy sends
		// its id as dummy_code, and a real friend sends friend_index, its inventory index and the
		// leader's code.
		if (_friendCharItemData == null)
		{
			_requestJson.AddField("dummy_code", "0");
			_requestJson.AddField("friend_index", "0");
			_requestJson.AddField("friend_table_index", "0");
			_friendTableIndex = 0u;
			_friendDummyCode = 0u;
		}
		else
		{
			if (_friendCharItemData.IsDummy())
			{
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
				_requestJson.AddField("friend_leader_code", _friendCharItemData.GetLeaderChar()._code.ToString());
				_friendTableIndex = (uint)_friendCharItemData.GetFriendInvenIndex();
				_friendDummyCode = 0u;
			}
		}
		// The debug record of the sent deck is reset, then receives every list entry, including
		// null ones, because AddLastSendCharData runs before the skip check.
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());
		int deckCount = 0;
		JSONObject deckListJson = new JSONObject();
		for (int charIndex = 0; charIndex < _battleCharDataList.Count; charIndex++)
		{
			BattleCharData battleCharData = _battleCharDataList[charIndex];
			BugCheckManager.AddLastSendCharData(battleCharData);
			// Empty slots are skipped without using up a key, so keys stay contiguous. For
			// example, [A, null, B] gives keys 0 and 1 and a list_count of 2.
			if (battleCharData == null || battleCharData.GetChar() == null)
			{
				continue;
			}
			JSONObject charJson = new JSONObject();
			uint invenIndex = 0u;
			// A character borrowed from a friend is sent with inventory index 0.
			if (!battleCharData.IsBattleCharByFriend())
			{
				invenIndex = battleCharData.GetBattleInvenIndex();
			}
			charJson.AddField("index", invenIndex.ToString());
			charJson.AddField("position", battleCharData.GetGridIndex().ToString());
			charJson.AddField("sequence", battleCharData.GetSequence().ToString());
			deckListJson.AddField(deckCount.ToString(), charJson);
			deckCount++;
		}
		deckListJson.AddField("list_count", deckCount.ToString());
		_requestJson.AddField("deck_list", deckListJson);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			PlayRandomManager.CreateRandom(System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")));
			CampaignModeBattleBasic campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
			// Level 0 charges the stage's normal movement cost; any other level charges its hard
			// cost.
			if ((int)UserCampaignManager.GetSelectChapterLevel(_seasonNum) == 0)
			{
				UserDataManager.UserData.AddMovementByClient(-campaignModeBattleBasic._movement);
			}
			else
			{
				UserDataManager.UserData.AddMovementByClient(-campaignModeBattleBasic._hardMovement);
			}
			// A dummy helper costs its configured gold only if its data is found. It is marked
			// used and the dummy list is reset even when that data is missing.
			if (_friendDummyCode > 0)
			{
				FriendDummyBasic dummyBasicByCode = FriendDummyData.GetDummyBasicByCode(_friendDummyCode);
				if (dummyBasicByCode != null)
				{
					UserDataManager.UserData.AddGoldByClient(-dummyBasicByCode._goldValue);
					MissionManager.CompleteMission(24, 0, 1);
				}
				FriendDummyData.UseDummyFriendByCode(_friendDummyCode);
				FriendManager.InitDummyFrined();
			}
			else if (_friendTableIndex > 0)
			{
				// For a real friend, the use timer is reset and the leader is replaced from the
				// reply. The ready screen then gets the new leader through OnFriendDeckUpdate. A
				// friend missing from the local list changes nothing.
				FriendDataBasic myFriendByIndex = FriendManager.GetMyFriendByIndex(_friendTableIndex);
				if (myFriendByIndex != null)
				{
					myFriendByIndex.InitUseLeaderSeconds();
					MissionManager.CompleteMission(24, 0, 1);
					myFriendByIndex.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(GetJsonToString(_json, "leader_code")), short.Parse(GetJsonToString(_json, "leader_level")), int.Parse(GetJsonToString(_json, "leader_skill_level")), int.Parse(GetJsonToString(_json, "leader_slot_1")), int.Parse(GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(GetJsonToString(_json, "leader_costume_code")), int.Parse(GetJsonToString(_json, "soul_item_slot1")), int.Parse(GetJsonToString(_json, "soul_item_slot2")), int.Parse(GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(GetJsonToString(_json, "leader_inven_index")), int.Parse(GetJsonToString(_json, "leader_frame_code"))));
					_objectBattleReadyExtend.SendMessage("OnFriendDeckUpdate", myFriendByIndex.GetPlayerInfoData().GetLeaderCharData());
				}
			}
			// The seed is optional in the reply and is forwarded only when present.
			if (_json.HasField("xigncode_seed"))
			{
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
			}
			break;
		}
		// Result 1 (BE_NOT_ENOUGH) only shows a message, and no cost is charged.
		case 1:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(168), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		// Result 6 (FRIEND_NONE_USER) drops the friend from the local list and tells the ready
		// screen to take the friend out of the deck.
		case 6:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1046), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			FriendManager.DeleteFriendList(_friendTableIndex);
			_objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			return result;
		// Result 5 (FRIEND_LIMIT_USE_SECONDS) only shows a message and leaves the friend's timer
		// unchanged.
		case 5:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1045), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		// Results 3 and 4 are the dummy cases DUMMY_NONE_GOLD and DUMMY_NONE_CODE; each only shows
		// its own message.
		case 3:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 4:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1491), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		// Result 7 (FRIEND_LEADER_CHANGE) updates the friend's leader from the reply and removes
		// the friend from the deck. All of these steps run only when FindObjectManager.instance
		// exists.
		case 7:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(441), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				FriendDataBasic myFriendByIndex2 = FriendManager.GetMyFriendByIndex(_friendTableIndex);
				if (myFriendByIndex2 != null)
				{
					myFriendByIndex2.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(GetJsonToString(_json, "leader_code")), short.Parse(GetJsonToString(_json, "leader_level")), int.Parse(GetJsonToString(_json, "leader_skill_level")), int.Parse(GetJsonToString(_json, "leader_slot_1")), int.Parse(GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(GetJsonToString(_json, "leader_costume_code")), int.Parse(GetJsonToString(_json, "soul_item_slot1")), int.Parse(GetJsonToString(_json, "soul_item_slot2")), int.Parse(GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(GetJsonToString(_json, "leader_inven_index")), int.Parse(GetJsonToString(_json, "leader_frame_code"))));
				}
				_objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			}
			return result;
		}
		return RequestComplete(result);
	}
}
