/*
 * Sends the request that starts a special-mode battle from the battle-ready screen and applies the
 * server's answer on the client. The constructor writes into the request JSON the stage index, the
 * chosen helper (none, dummy or real friend) and the deck. It also keeps the helper's table index
 * and dummy code for later. OnRequestParse reads the numeric result. On 0 it seeds battle
 * randomness, charges movement (plus gold for a dummy) and refreshes a real friend's leader. Each
 * listed failure code shows a message or notifies the ready-screen object and returns early.
 * Result 0 and unlisted codes finish through RequestComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OwnerEventModeBattleStart : WebRequestBasic
{
	/// <summary>
	/// Inventory index of a real friend helper, or 0 when there is no helper or the helper is a
	/// dummy. OnRequestParse uses it to find that friend after success, to remove it on result 6
	/// and to refresh it on result 10.
	/// </summary>
	private uint _friendTableIndex;

	/// <summary>
	/// Dummy helper code, or 0 unless a dummy was chosen. A nonzero value makes the success path
	/// charge gold and consume the dummy instead of touching a real friend.
	/// </summary>
	private uint _friendDummyCode;

	/// <summary>
	/// Ready-screen object that receives SendMessage notifications (OnFriendDeckUpdate,
	/// BattleStartFriendDeckOut, MessageSpecialModeUsableCharType) from OnRequestParse.
	/// </summary>
	private GameObject _objectBattleReadyExtend;

	public OwnerEventModeBattleStart(List<BattleCharData> _battleCharDataList, FriendCharItemData _friendCharItemData, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("eventBattleStart", _onDelegate)
	{
		this._objectBattleReadyExtend = _object;
		// The stage index is read from BattlePlayManager at construction time, so the special-mode
		// battle must already be set before this request is built.
		this._requestJson.AddField("xml_index", BattlePlayManager.GetSpecialModeBattleBasic()._index.ToString());
		// Each branch sends dummy_code, friend_index and friend_table_index, with "0" for the
		// unused ones, so only one kind of helper is ever named.
		if (_friendCharItemData == null)
		{
			this._requestJson.AddField("dummy_code", "0");
			this._requestJson.AddField("friend_index", "0");
			this._requestJson.AddField("friend_table_index", "0");
			this._friendTableIndex = 0u;
			this._friendDummyCode = 0u;
		}
		else if (_friendCharItemData.IsDummy())
		{
			this._requestJson.AddField("friend_index", "0");
			this._requestJson.AddField("friend_table_index", "0");
			// For a dummy, the value from GetFriendIndex goes out as dummy_code, not as
			// friend_index, and is kept for the gold charge on success.
			this._requestJson.AddField("dummy_code", _friendCharItemData.GetFriendIndex().ToString());
			this._friendTableIndex = 0u;
			this._friendDummyCode = _friendCharItemData.GetFriendIndex();
		}
		else
		{
			this._requestJson.AddField("dummy_code", "0");
			this._requestJson.AddField("friend_index", _friendCharItemData.GetFriendIndex().ToString());
			this._requestJson.AddField("friend_table_index", _friendCharItemData.GetFriendInvenIndex().ToString());
			// friend_leader_code is added only for a real friend; the other two branches omit it.
			this._requestJson.AddField("friend_leader_code", _friendCharItemData.GetLeaderChar()._code.ToString());
			this._friendTableIndex = (uint)_friendCharItemData.GetFriendInvenIndex();
			this._friendDummyCode = 0u;
		}
		// The bug-check record is reset and then given every list entry, including null entries
		// and entries without a character, before the filter below.
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());
		int charIndex = 0;
		int sentCount = 0;
		JSONObject jsonDeckList = new JSONObject();
		for (charIndex = 0; charIndex < _battleCharDataList.Count; charIndex++)
		{
			BattleCharData battleCharData = _battleCharDataList[charIndex];
			BugCheckManager.AddLastSendCharData(battleCharData);
			// Skipped entries do not advance sentCount, so the keys stay contiguous. Example: a
			// list [A, null, B] gives keys "0" and "1" and list_count "2".
			if (battleCharData != null && battleCharData.GetChar() != null)
			{
				JSONObject jsonChar = new JSONObject();
				uint invenIndex = 0u;
				// A character borrowed from the friend is sent with inventory index 0, so only its
				// position and sequence describe it.
				if (!battleCharData.IsBattleCharByFriend())
				{
					invenIndex = battleCharData.GetBattleInvenIndex();
				}
				jsonChar.AddField("index", invenIndex.ToString());
				jsonChar.AddField("position", battleCharData.GetGridIndex().ToString());
				jsonChar.AddField("sequence", battleCharData.GetSequence().ToString());
				jsonDeckList.AddField((sentCount++).ToString(), jsonChar);
			}
		}
		jsonDeckList.AddField("list_count", sentCount.ToString());
		this._requestJson.AddField("deck_list", jsonDeckList);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		// Convert.ToInt32 throws if the result text is not numeric, so nothing below runs in that
		// case.
		int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
		switch (result)
		{
		case 0:
			// The server-supplied seed initialises PlayRandomManager, so battle randomness is
			// fixed by the server's value.
			PlayRandomManager.CreateRandom(Convert.ToInt32(base.GetJsonToString(_json, "rand_seed")));
			// The mode's movement cost is deducted locally by adding its negation.
			UserDataManager.UserData.AddMovementByClient(-specialModeBattleBasic._movement);
			// The dummy is checked before the friend index. When both are 0 (no helper), neither
			// branch runs.
			if (this._friendDummyCode > 0u)
			{
				FriendDummyBasic dummyBasicByCode = FriendDummyData.GetDummyBasicByCode(this._friendDummyCode);
				if (dummyBasicByCode != null)
				{
					UserDataManager.UserData.AddGoldByClient(-dummyBasicByCode._goldValue);
				}
				// The dummy is marked used even when no FriendDummyBasic is found; only the gold
				// charge depends on that lookup.
				FriendDummyData.UseDummyFriendByCode(this._friendDummyCode);
				FriendManager.InitDummyFrined();
			}
			else if (this._friendTableIndex > 0u)
			{
				FriendDataBasic myFriendByIndex = FriendManager.GetMyFriendByIndex(this._friendTableIndex);
				if (myFriendByIndex != null)
				{
					myFriendByIndex.InitUseLeaderSeconds();
					// The friend's leader is rebuilt from the leader_* and soul_item_slot* fields
					// of the response, with two constant 0 arguments and false. The Parse calls
					// throw on non-numeric text.
					myFriendByIndex.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(base.GetJsonToString(_json, "leader_code")), short.Parse(base.GetJsonToString(_json, "leader_level")), int.Parse(base.GetJsonToString(_json, "leader_skill_level")), int.Parse(base.GetJsonToString(_json, "leader_slot_1")), int.Parse(base.GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(base.GetJsonToString(_json, "leader_costume_code")), int.Parse(base.GetJsonToString(_json, "soul_item_slot1")), int.Parse(base.GetJsonToString(_json, "soul_item_slot2")), int.Parse(base.GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(base.GetJsonToString(_json, "leader_inven_index")), int.Parse(base.GetJsonToString(_json, "leader_frame_code"))));
					this._objectBattleReadyExtend.SendMessage("OnFriendDeckUpdate", myFriendByIndex.GetPlayerInfoData().GetLeaderCharData());
				}
			}
			// The seed is forwarded only when the response carries the field.
			if (_json.HasField("xigncode_seed"))
			{
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(base.GetJsonToString(_json, "xigncode_seed"));
			}
			break;
		// Each failure case returns the code directly and skips base.RequestComplete, unlike
		// result 0 and unlisted codes.
		case 1:
			if (FindObjectManager.instance)
			{
				MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(168), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
				FindObjectManager.instance.SetMessageBox(messageBox);
			}
			return result;
		case 5:
			if (FindObjectManager.instance != null)
			{
				MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(1045), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
				FindObjectManager.instance.SetMessageBox(messageBox);
			}
			return result;
		case 6:
			if (FindObjectManager.instance != null)
			{
				MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(1046), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
				FindObjectManager.instance.SetMessageBox(messageBox);
			}
			// On result 6 the friend at _friendTableIndex is removed from the friend list, and the
			// ready screen is told to drop that friend's character.
			FriendManager.DeleteFriendList(this._friendTableIndex);
			this._objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			return result;
		case 3:
			if (FindObjectManager.instance != null)
			{
				MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
				FindObjectManager.instance.SetMessageBox(messageBox);
			}
			return result;
		case 4:
			if (FindObjectManager.instance != null)
			{
				MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(1491), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
				FindObjectManager.instance.SetMessageBox(messageBox);
			}
			return result;
		case 7:
			// Result 7 sends the mode's usable character type code to the ready screen instead of
			// opening a message box. Nothing happens when the battle data is null.
			if (specialModeBattleBasic != null)
			{
				this._objectBattleReadyExtend.SendMessage("MessageSpecialModeUsableCharType", specialModeBattleBasic._usableCharTypeCode);
			}
			return result;
		case 8:
			if (FindObjectManager.instance != null)
			{
				// The stage limit is shown as "chapter-stage". Example: chapter 3, stage 5
				// replaces "@" in the text with "3-5". When the lookup returns null, text 2799 is
				// shown instead.
				CampaignModeBattleBasic campaignBattleBasicByNumber = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(specialModeBattleBasic._campaignStageLimit, false);
				if (campaignBattleBasicByNumber != null)
				{
					int chapterIndex = campaignBattleBasicByNumber._chapterIndex;
					int chapterStageNumberByNumber = CampaignModeData.Data(0).GetChapterStageNumberByNumber(specialModeBattleBasic._campaignStageLimit);
					string messageText = LocalTextData.GetLocalText(1459);
					string stageText = string.Format("{0}-{1}", chapterIndex, chapterStageNumberByNumber);
					messageText = messageText.Replace("@", stageText);
					MessageBoxData messageBox = new MessageBoxData(messageText, null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
					FindObjectManager.instance.SetMessageBox(messageBox);
				}
				else
				{
					MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
					FindObjectManager.instance.SetMessageBox(messageBox);
				}
			}
			return result;
		case 9:
			if (FindObjectManager.instance != null)
			{
				MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(1465), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
				FindObjectManager.instance.SetMessageBox(messageBox);
			}
			return result;
		case 10:
			if (FindObjectManager.instance != null)
			{
				MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(441), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
				FindObjectManager.instance.SetMessageBox(messageBox);
				// Result 10 refreshes the friend's leader from the response as success does, but
				// without InitUseLeaderSeconds. It then tells the ready screen to drop the friend.
				// All of this runs only when FindObjectManager.instance is set.
				FriendDataBasic myFriendByIndex2 = FriendManager.GetMyFriendByIndex(this._friendTableIndex);
				if (myFriendByIndex2 != null)
				{
					myFriendByIndex2.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(base.GetJsonToString(_json, "leader_code")), short.Parse(base.GetJsonToString(_json, "leader_level")), int.Parse(base.GetJsonToString(_json, "leader_skill_level")), int.Parse(base.GetJsonToString(_json, "leader_slot_1")), int.Parse(base.GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(base.GetJsonToString(_json, "leader_costume_code")), int.Parse(base.GetJsonToString(_json, "soul_item_slot1")), int.Parse(base.GetJsonToString(_json, "soul_item_slot2")), int.Parse(base.GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(base.GetJsonToString(_json, "leader_inven_index")), int.Parse(base.GetJsonToString(_json, "leader_frame_code"))));
				}
				this._objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			}
			return result;
		}
		// Reached by result 0 after its break and by every code the switch does not list.
		return base.RequestComplete(result);
	}
}
