/*
 * Sends the request that starts a growth-mode battle from the battle-ready screen and applies the
 * server's answer. The constructor writes into the request JSON the stage index, the chosen helper
 * (none, dummy or real friend), the deck and an event flag. It also keeps the helper's table index
 * and dummy code. OnRequestParse reads the result. On 0 it seeds battle randomness, charges gold
 * for a dummy and refreshes a real friend's leader, then finishes through RequestComplete. Listed
 * failure codes show a message or notify the ready-screen object and return early. Unlisted codes
 * also reach RequestComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OwnerGrowthModeBattleStart : WebRequestBasic
{
	/// <summary>
	/// Inventory index of a real friend helper, or 0 for no helper or a dummy. It is used to find,
	/// refresh or remove that friend in OnRequestParse.
	/// </summary>
	private uint _friendTableIndex;

	/// <summary>
	/// Dummy helper code, or 0 unless a dummy was chosen. A nonzero value selects the gold charge
	/// and dummy consumption on success.
	/// </summary>
	private uint _friendDummyCode;

	/// <summary>
	/// Ready-screen object that receives the SendMessage notifications sent by OnRequestParse.
	/// </summary>
	private GameObject _objectBattleReadyExtend;

	public OwnerGrowthModeBattleStart(List<BattleCharData> _battleCharDataList, FriendCharItemData _friendCharItemData, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("growthBattleStart", _onDelegate)
	{
		this._objectBattleReadyExtend = _object;
		// The stage index comes from BattlePlayManager at construction time, so the special-mode
		// battle must be set before this request is built.
		this._requestJson.AddField("xml_index", BattlePlayManager.GetSpecialModeBattleBasic()._index.ToString());
		// The three helper fields are always sent, with "0" where unused; friend_leader_code is
		// added only for a real friend.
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
			// A dummy's GetFriendIndex value is sent as dummy_code and kept for the success-path
			// gold charge.
			this._requestJson.AddField("dummy_code", _friendCharItemData.GetFriendIndex().ToString());
			this._friendTableIndex = 0u;
			this._friendDummyCode = _friendCharItemData.GetFriendIndex();
		}
		else
		{
			this._requestJson.AddField("dummy_code", "0");
			this._requestJson.AddField("friend_index", _friendCharItemData.GetFriendIndex().ToString());
			this._requestJson.AddField("friend_table_index", _friendCharItemData.GetFriendInvenIndex().ToString());
			this._requestJson.AddField("friend_leader_code", _friendCharItemData.GetLeaderChar()._code.ToString());
			this._friendTableIndex = (uint)_friendCharItemData.GetFriendInvenIndex();
			this._friendDummyCode = 0u;
		}
		// The bug-check record is reset and then given every list entry, including null entries
		// and entries without a character, before filtering.
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());
		int charIndex = 0;
		int sentCount = 0;
		JSONObject jsonDeckList = new JSONObject();
		for (charIndex = 0; charIndex < _battleCharDataList.Count; charIndex++)
		{
			BattleCharData battleCharData = _battleCharDataList[charIndex];
			BugCheckManager.AddLastSendCharData(battleCharData);
			// Skipped entries leave sentCount unchanged, so keys stay contiguous. Example: [A,
			// null, B] gives keys "0" and "1" with list_count "2".
			if (battleCharData != null && battleCharData.GetChar() != null)
			{
				JSONObject jsonChar = new JSONObject();
				uint invenIndex = 0u;
				// A friend-owned character is sent with inventory index 0; only its grid position
				// and sequence are meaningful.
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
		// event_check is "1" while EventDateManager reports the growth dungeon event as active,
		// and "0" otherwise.
		int eventCheck = 0;
		if (EventDateManager.isEventGrowthDungeon())
		{
			eventCheck = 1;
		}
		this._requestJson.AddField("event_check", eventCheck.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		// A non-numeric result makes Convert.ToInt32 throw before any handling.
		int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
		switch (result)
		{
		case 0:
			PlayRandomManager.CreateRandom(Convert.ToInt32(base.GetJsonToString(_json, "rand_seed")));
			// This success path deducts no movement. Only a dummy helper costs gold here.
			if (this._friendDummyCode > 0u)
			{
				FriendDummyBasic dummyBasicByCode = FriendDummyData.GetDummyBasicByCode(this._friendDummyCode);
				if (dummyBasicByCode != null)
				{
					UserDataManager.UserData.AddGoldByClient(-dummyBasicByCode._goldValue);
				}
				// The dummy is consumed even when its FriendDummyBasic lookup fails; only the gold
				// charge is skipped.
				FriendDummyData.UseDummyFriendByCode(this._friendDummyCode);
				FriendManager.InitDummyFrined();
			}
			else if (this._friendTableIndex > 0u)
			{
				FriendDataBasic myFriendByIndex = FriendManager.GetMyFriendByIndex(this._friendTableIndex);
				if (myFriendByIndex != null)
				{
					myFriendByIndex.InitUseLeaderSeconds();
					// The friend's leader is replaced with the values from the response's leader_*
					// fields. Parse throws if any of them is non-numeric.
					myFriendByIndex.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(base.GetJsonToString(_json, "leader_code")), short.Parse(base.GetJsonToString(_json, "leader_level")), int.Parse(base.GetJsonToString(_json, "leader_skill_level")), int.Parse(base.GetJsonToString(_json, "leader_slot_1")), int.Parse(base.GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(base.GetJsonToString(_json, "leader_costume_code")), int.Parse(base.GetJsonToString(_json, "soul_item_slot1")), int.Parse(base.GetJsonToString(_json, "soul_item_slot2")), int.Parse(base.GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(base.GetJsonToString(_json, "leader_inven_index")), int.Parse(base.GetJsonToString(_json, "leader_frame_code"))));
					this._objectBattleReadyExtend.SendMessage("OnFriendDeckUpdate", myFriendByIndex.GetPlayerInfoData().GetLeaderCharData());
				}
			}
			// The seed is forwarded only when the field is present.
			if (_json.HasField("xigncode_seed"))
			{
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(base.GetJsonToString(_json, "xigncode_seed"));
			}
			break;
		// Failure cases return the code directly and skip base.RequestComplete.
		case 1:
			if (FindObjectManager.instance)
			{
				MessageBoxData messageBox = new MessageBoxData(LocalTextData.GetLocalText(2430), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1");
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
			// Result 6 removes the friend at _friendTableIndex from the list and tells the ready
			// screen to drop that friend's character.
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
			// Result 7 passes the mode's usable character type code to the ready screen rather
			// than opening a message box.
			if (specialModeBattleBasic != null)
			{
				this._objectBattleReadyExtend.SendMessage("MessageSpecialModeUsableCharType", specialModeBattleBasic._usableCharTypeCode);
			}
			return result;
		case 8:
			if (FindObjectManager.instance != null)
			{
				// The stage limit is shown as "chapter-stage". Example: chapter 2, stage 7 turns
				// "@" into "2-7". Text 2799 is used when no campaign battle matches.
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
				// Result 10 updates the friend's leader without InitUseLeaderSeconds and then
				// drops the friend from the deck, all only while FindObjectManager.instance is
				// set.
				FriendDataBasic myFriendByIndex2 = FriendManager.GetMyFriendByIndex(this._friendTableIndex);
				if (myFriendByIndex2 != null)
				{
					myFriendByIndex2.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(base.GetJsonToString(_json, "leader_code")), short.Parse(base.GetJsonToString(_json, "leader_level")), int.Parse(base.GetJsonToString(_json, "leader_skill_level")), int.Parse(base.GetJsonToString(_json, "leader_slot_1")), int.Parse(base.GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(base.GetJsonToString(_json, "leader_costume_code")), int.Parse(base.GetJsonToString(_json, "soul_item_slot1")), int.Parse(base.GetJsonToString(_json, "soul_item_slot2")), int.Parse(base.GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(base.GetJsonToString(_json, "leader_inven_index")), int.Parse(base.GetJsonToString(_json, "leader_frame_code"))));
				}
				this._objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
			}
			return result;
		}
		// Reached by result 0 and by any code not listed in the switch.
		return base.RequestComplete(result);
	}
}
