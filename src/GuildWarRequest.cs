/*
 * Holds the client-side requests for guild and guild-war server calls, each built on
 * WebRequestBasic. A constructor names the server command and fills _requestJson with the fields
 * to send. OnRequestParse reads the numeric "result" code, updates local state through the manager
 * classes, and shows message boxes for failure codes. Most paths end in RequestComplete(result),
 * but several branches return the code early and skip that call. Some responses chain follow-up
 * requests, such as a GlobalDateRequest when server and local dates differ, or the next page of
 * battle history that reuses the caller's delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sends a leave request for one guild member and, on success, moves that member's house state
/// forward locally.
/// </summary>
public class GuildReservationLeaveRequest : WebRequestBasic
{
	/// <summary>
	/// The caller's member object is kept and changed in place on success, so anything holding the
	/// same reference sees the new house state.
	/// </summary>
	private GuildMemberBasic _leaveMemberBasic;

	public GuildReservationLeaveRequest(GuildMemberBasic _memberBasic, RequestCompleteDelegate _onDelegate) : base("guildLeaveReservation", _onDelegate)
	{
		_leaveMemberBasic = _memberBasic;
		_requestJson.AddField("user_index", _leaveMemberBasic.GetIndex().ToString());
		// The guild index is read from the stored my-info copy, not from the member being removed.
		_requestJson.AddField("guild_index", GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// The house state changes only on result 0; any other code goes straight to
		// RequestComplete.
		if (result == 0)
		{
			// Only two starting states move forward: NONE becomes 2 and RESERVATION_EXPELLED
			// becomes 3. Any other state is logged and left as it was.
			switch ((GuildMemberHouseState)_leaveMemberBasic.GetUserHouseState())
			{
			case GuildMemberHouseState.NONE:
				_leaveMemberBasic.SetUserHouseState(2);
				break;
			case GuildMemberHouseState.RESERVATION_EXPELLED:
				_leaveMemberBasic.SetUserHouseState(3);
				break;
			default:
				GameUtil.Log("GuildReservationLeave  Error Alleary HouseType" + _leaveMemberBasic.GetUserHouseState().ToString());
				break;
			}
		}
		return RequestComplete(result);
	}
}

public class GuildTodayAttendance : WebRequestBasic
{
	public GuildTodayAttendance(RequestCompleteDelegate _onDelegate) : base("guildTodayAttendance", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// Code 0 records the server's attendance date. Code 1 removes the user from the guild
		// locally and returns early. Code 2 records the local date. Any other code only completes.
		switch (result)
		{
		case 0:
		{
			string attendanceDate = GetJsonToString(_json, "attendance_date");
			// The server's date is stored before the comparison below, so the stored attendance
			// matches the server even when the local date is stale.
			GuildManager.GetGuildMyInfo().SetAttendance(attendanceDate);
			// A mismatch means the local "today" differs from the server's, so a GlobalDateRequest
			// is sent to resync. The attendance flow still finishes normally.
			if (attendanceDate != GlobalDateManager.GetTodayDate())
			{
				Debug.LogWarning(attendanceDate + "///  " + GlobalDateManager.GetTodayDate());
				WebServerModule.instance.Request(new GlobalDateRequest(null));
			}
			MissionManager.CompleteMission(36, 0, 1);
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1176), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		case 1:
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1172), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			// The home lookup and the member removal run before InitGuild, so they see the guild
			// data as it stood when the response arrived.
			GuildHomeBasic guildHomeInfo = GuildManager.GetGuildHomeByIndex(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex());
			if (guildHomeInfo != null)
			{
				guildHomeInfo.RemoveMemberBasicList(UserDataManager.UserData.GetUserIndex());
			}
			GuildManager.InitGuild();
			if ((bool)FindObjectManager.instance)
			{
				// The guild window is asked to reload only if it exists and is active.
				GameObject guildWindow = FindObjectManager.instance.GetObject("GuildWindow - Modal");
				if ((bool)guildWindow && guildWindow.activeSelf)
				{
					guildWindow.SendMessage("GetGuildInfo");
				}
			}
			// Code 1 returns without calling RequestComplete, so the completion step at the end is
			// skipped for this case.
			return result;
		}
		case 2:
			// Code 2 gets no date from the server, so attendance is marked with the local date.
			GuildManager.GetGuildMyInfo().SetAttendance(GlobalDateManager.GetTodayDate());
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1175), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		return RequestComplete(result);
	}
}

public class GuildTodayReward : WebRequestBasic
{
	public GuildTodayReward(RequestCompleteDelegate _onDelegate) : base("guildTodayReward", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// The user's own member entry is looked up once before the switch. It stays null when
		// there is no guild home or no matching member, and each use below checks for that.
		GuildHomeBasic myGuildHomeInfo = GuildManager.GetMyGuildHomeInfo();
		GuildMemberBasic myMemberBasic = (myGuildHomeInfo != null) ? myGuildHomeInfo.GetMemberByIndex(UserDataManager.UserData.GetUserIndex()) : null;
		// The attendance issue flag is cleared for every result code before branching.
		GuildManager.SetAttendanceIssue(false);
		switch (result)
		{
		case 0:
		{
			string rewardDay = GetJsonToString(_json, "reward_date");
			if (myMemberBasic != null)
			{
				myMemberBasic.SetRewardDay(rewardDay);
			}
			// Reward items arrive as child objects of the response. Only children with a "count"
			// field are treated as items, and the rest are skipped.
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject itemJson = _json[i];
				RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
				if (itemJson.GetField("count") != null)
				{
					uint index = Convert.ToUInt32(GetJsonToString(itemJson, "index"));
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(itemJson, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(itemJson, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(itemJson, "count"));
					// Each item is added to the client inventory and gets its own popup. For
					// example, three item children give three AddUserItemByClient calls and three
					// popups.
					UserDataManager.AddUserItemByClient(index, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					if ((bool)FindObjectManager.instance)
					{
						FindObjectManager.instance.SetRewardPopup(randomGoodsBasic, null);
					}
				}
			}
			// As in the attendance request, a reward date that differs from the local today
			// triggers a date resync.
			if (rewardDay != GlobalDateManager.GetTodayDate())
			{
				WebServerModule.instance.Request(new GlobalDateRequest(null));
			}
			break;
		}
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1172), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			if (myGuildHomeInfo != null)
			{
				myGuildHomeInfo.RemoveMemberBasicList(UserDataManager.UserData.GetUserIndex());
			}
			GuildManager.InitGuild();
			if ((bool)FindObjectManager.instance)
			{
				GameObject guildWindow = FindObjectManager.instance.GetObject("GuildWindow - Modal");
				if ((bool)guildWindow && guildWindow.activeSelf)
				{
					guildWindow.SendMessage("GetGuildInfo");
				}
			}
			return result;
		case 2:
			// Code 2 always requests a date resync and sets the reward day to the local date. It
			// needs the member entry to be found for the reward-day update.
			WebServerModule.instance.Request(new GlobalDateRequest(null));
			if (myGuildHomeInfo != null && myMemberBasic != null)
			{
				myMemberBasic.SetRewardDay(GlobalDateManager.GetTodayDate());
			}
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1178), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		return RequestComplete(result);
	}
}

public class GuildTypeChange : WebRequestBasic
{
	/// <summary>
	/// The requested type is kept so that a success can apply the same value locally, cast to
	/// GuildAdmissionType.
	/// </summary>
	private int _guildType;

	public GuildTypeChange(int _type, RequestCompleteDelegate _onDelegate) : base("guildTypeChange", _onDelegate)
	{
		_guildType = _type;
		_requestJson.AddField("guild_type", _guildType.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// Code 0 applies the new admission type to my guild home. Code 1 shows a message. Other
		// codes only complete.
		switch (result)
		{
		case 0:
		{
			GuildHomeBasic myGuildHomeInfo = GuildManager.GetMyGuildHomeInfo();
			myGuildHomeInfo.SetAdmissionType((GuildAdmissionType)_guildType);
			break;
		}
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1171), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		return RequestComplete(result);
	}
}

public class GuildUnmakeMaster : WebRequestBasic
{
	/// <summary>
	/// Holds both the outgoing master and the intended new master, and both are updated in place on
	/// codes 0 and 1.
	/// </summary>
	private GuildDismissionData _dismissionData;

	public GuildUnmakeMaster(GuildDismissionData _data, RequestCompleteDelegate _onDelegate) : base("guildUnmakeMaster", _onDelegate)
	{
		_dismissionData = _data;
		_requestJson.AddField("guild_master_index", _dismissionData._oldMaster.GetIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		uint masterIndex = 0u;
		switch (result)
		{
		case 0:
		{
			// The server returns the index of the actual new master, which may differ from the
			// requested _newMaster.
			masterIndex = Convert.ToUInt32(GetJsonToString(_json, "guild_master_index"));
			_dismissionData._oldMaster.SetMemberType(GuildMemberPosition.GMP_MEMBER);
			// When the server picked the requested member, that member is promoted and the case
			// ends here, with no system board posts.
			if (masterIndex == _dismissionData._newMaster.GetIndex())
			{
				_dismissionData._newMaster.SetMemberType(GuildMemberPosition.GMP_MASTER);
				break;
			}
			// Otherwise the real new master is looked up in my guild home. Two system board posts
			// are then sent, one for the demoted master and one for the new master, each with its
			// name and level.
			GuildHomeBasic myGuildHomeInfo = GuildManager.GetMyGuildHomeInfo();
			if (myGuildHomeInfo != null)
			{
				if (_dismissionData._oldMaster != null)
				{
					BoardWriteSystemMentData _data = new BoardWriteSystemMentData(19, myGuildHomeInfo.GetGuildIndex(), _dismissionData._oldMaster.GetIndex(), _dismissionData._oldMaster.GetPlayerInfoData().GetPlayerName(), _dismissionData._oldMaster.GetPlayerInfoData().GetPlayerLevel(), BoardWriteSystemMentType.CHANGE_MASTER_TO_MEMBER);
					WebServerModule.instance.Request(new BoardWriteSystemMentRequest(_data, null));
				}
				GuildMemberBasic memberByIndex = myGuildHomeInfo.GetMemberByIndex(masterIndex);
				if (memberByIndex != null)
				{
					memberByIndex.SetMemberType(GuildMemberPosition.GMP_MASTER);
					BoardWriteSystemMentData _data2 = new BoardWriteSystemMentData(19, myGuildHomeInfo.GetGuildIndex(), memberByIndex.GetIndex(), memberByIndex.GetPlayerInfoData().GetPlayerName(), memberByIndex.GetPlayerInfoData().GetPlayerLevel(), BoardWriteSystemMentType.CHANGE_MASTER);
					WebServerModule.instance.Request(new BoardWriteSystemMentRequest(_data2, null));
				}
			}
			break;
		}
		case 1:
			// Code 1 applies the same role changes as code 0 but sends no board posts, then shows
			// a message.
			masterIndex = Convert.ToUInt32(GetJsonToString(_json, "guild_master_index"));
			_dismissionData._oldMaster.SetMemberType(GuildMemberPosition.GMP_MEMBER);
			if (masterIndex == _dismissionData._newMaster.GetIndex())
			{
				_dismissionData._newMaster.SetMemberType(GuildMemberPosition.GMP_MASTER);
			}
			else
			{
				GuildHomeBasic guildHomeInfo = GuildManager.GetMyGuildHomeInfo();
				if (guildHomeInfo != null)
				{
					GuildMemberBasic masterMember = guildHomeInfo.GetMemberByIndex(masterIndex);
					if (masterMember != null)
					{
						masterMember.SetMemberType(GuildMemberPosition.GMP_MASTER);
					}
				}
			}
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3019), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		case 2:
			// Code 2 only shows a message, and no roles change.
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3020), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		return RequestComplete(result);
	}
}

public class GuildwarBattleHistoryRequest : WebRequestBasic
{
	private uint _ownerGuildIndex;

	private uint _enemyGuildIndex;

	/// <summary>
	/// The page size is sent as limit_count with every history request, including chained ones.
	/// </summary>
	private int _logRequestCount = 50;

	public GuildwarBattleHistoryRequest(uint _ownerGuildIndex, uint _enemyGuildIndex, RequestCompleteDelegate _onDelegate, uint _battleIndex = 0u) : base("requestGuildwarBattleHistory", _onDelegate)
	{
		this._ownerGuildIndex = _ownerGuildIndex;
		this._enemyGuildIndex = _enemyGuildIndex;
		// A battle index of 0 means the request continues from
		// GuildwarMapManager.GetLastBattleIndex(). Every chained request passes 0, so its start
		// point is read again each time a new request is built.
		if (_battleIndex == 0)
		{
			_battleIndex = GuildwarMapManager.GetLastBattleIndex();
		}
		_requestJson.AddField("guild_index", _ownerGuildIndex.ToString());
		_requestJson.AddField("enemy_guild_index", _enemyGuildIndex.ToString());
		_requestJson.AddField("battle_index", _battleIndex.ToString());
		_requestJson.AddField("limit_count", _logRequestCount.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			List<GuildWarCastleBasic> castleList = null;
			List<GuildWarCastleBasic> ownerGuildwarObjectBasicList = GuildwarMapManager.GetOwnerGuildwarObjectBasicList();
			List<GuildWarCastleBasic> enemyGuildwarObjectBasicList = GuildwarMapManager.GetEnemyGuildwarObjectBasicList();
			int initCheck = Convert.ToInt32(GetJsonToString(_json, "init_check"));
			// When init_check is 1, the stored history is cleared, guild-war objects are
			// refetched, and history restarts with a new request that carries the caller's
			// delegate. This request returns without completing.
			if (initCheck == 1)
			{
				GuildwarMapManager.PreveHistoryInfoDataClear();
				WebServerModule.instance.Request(new GuildwarObjectRequest(_ownerGuildIndex, _enemyGuildIndex, null, null));
				WebServerModule.instance.Request(new GuildwarBattleHistoryRequest(_ownerGuildIndex, _enemyGuildIndex, GetCompleteDelegate(), 0u));
				return result;
			}
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject historyJson = _json[i];
				if (historyJson.GetField("battle_index") == null)
				{
					continue;
				}
				uint blueGuildIndex = uint.Parse(GetJsonToString(historyJson, "blue_guild_index"));
				uint redGuildIndex = uint.Parse(GetJsonToString(historyJson, "red_guild_index"));
				// History entries in which neither side is the owner guild are logged and ignored.
				if (blueGuildIndex != _ownerGuildIndex && redGuildIndex != _ownerGuildIndex)
				{
					GameUtil.Log("HistoryLogException!!!! _attackGuildIndex" + blueGuildIndex.ToString() + "_redGuildIndex" + redGuildIndex.ToString() + " requestGuildIndex = " + _ownerGuildIndex.ToString());
				}
				else
				{
					uint battleIndex = uint.Parse(GetJsonToString(historyJson, "battle_index"));
					uint blueIndex = uint.Parse(GetJsonToString(historyJson, "blue_index"));
					uint redIndex = uint.Parse(GetJsonToString(historyJson, "red_index"));
					string blueId = GetJsonToString(historyJson, "blue_id");
					int winTeam = int.Parse(GetJsonToString(historyJson, "win_team"));
					int battlePoint = int.Parse(GetJsonToString(historyJson, "battle_point"));
					// When the owner guild was blue, the red side's castles are in the enemy list.
					// Otherwise the owner was red and its own list is searched. For example, with
					// owner 10, blue 10 and red 20, the enemy list is searched for castles whose
					// _ownerIndex equals red_index.
					castleList = ((blueGuildIndex != _ownerGuildIndex) ? ownerGuildwarObjectBasicList : enemyGuildwarObjectBasicList);
					for (int j = 0; j < castleList.Count; j++)
					{
						// Every castle owned by the red player gets the entry and a refresh, not
						// just the first match.
						if (castleList[j]._ownerIndex != redIndex)
						{
							continue;
						}
						castleList[j].InsertHistory(new SimpleGuildwarCastleHistory(battleIndex, blueGuildIndex, blueIndex, winTeam, blueId, battlePoint));
						castleList[j].UpdateCastleBasic();
					}
					// Each accepted entry is also stored in the map-wide history, keyed by the
					// blue guild, blue object and blue player, with the red side and battle_count
					// in the record.
					GuildwarMapManager.InsertBattleHistory(blueGuildIndex, uint.Parse(GetJsonToString(historyJson, "blue_object_index")), blueIndex, blueId, new GuildwarBattleHistory(battleIndex, winTeam, uint.Parse(GetJsonToString(historyJson, "red_object_index")), redIndex, GetJsonToString(historyJson, "red_id"), battlePoint, int.Parse(GetJsonToString(historyJson, "battle_count"))));
				}
			}
			int moreResult = Convert.ToInt32(GetJsonToString(_json, "more_result"));
			// MORE_LOG requests the next page with the same delegate and returns early, so only
			// the last page completes. NONE and any other value complete normally.
			switch ((GuildwarBattleHistoryMoreResult)moreResult)
			{
			case GuildwarBattleHistoryMoreResult.NONE:
				break;
			case GuildwarBattleHistoryMoreResult.MORE_LOG:
				WebServerModule.instance.Request(new GuildwarBattleHistoryRequest(_ownerGuildIndex, _enemyGuildIndex, GetCompleteDelegate(), 0u));
				return result;
			}
			break;
		}
		// Code 1 completes without touching any history.
		case 1:
			break;
		}
		return RequestComplete(result);
	}
}

public class GuildwarBattleJoinRequest : WebRequestBasic
{
	public GuildwarBattleJoinRequest(GuildWarCastleBasic _casleBasic, RequestCompleteDelegate _onDelegate) : base("requestGuildwarBattleJoin", _onDelegate)
	{
		// The castle's object index and its owner index, sent as the enemy, identify the target.
		_requestJson.AddField("object_index", _casleBasic._objectIndex.ToString());
		_requestJson.AddField("enemy_index", _casleBasic._ownerIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// Code 0 stores the enemy deck string for the match. Codes 1 to 7 each show a message and
		// return without RequestComplete. Any other code completes.
		switch (result)
		{
		case 0:
			GuildWarManager.SetMatchEnemyDeck(GetJsonToString(_json, "deck_list"));
			break;
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2909), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 2:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2910), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 3:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3059), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 4:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2897), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 5:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3057), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 6:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3058), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 7:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2747), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		}
		return RequestComplete(result);
	}
}

public class GuildwarBattleStartRequest : WebRequestBasic
{
	/// <summary>
	/// A UI object that receives messages when the start fails with code 6.
	/// </summary>
	private GameObject _objectEventTrigger;

	public GuildwarBattleStartRequest(GameObject _object, List<BattleCharData> _battleCharDataList, GuildWarCastleBasic _basic, RequestCompleteDelegate _onDelegate) : base("requestGuildwarBattleStart", _onDelegate)
	{
		_objectEventTrigger = _object;
		_requestJson.AddField("enemy_index", _basic._ownerIndex.ToString());
		_requestJson.AddField("object_index", _basic._objectIndex.ToString());
		// The debug record of the last sent deck is reset and then gets every list entry, null
		// entries included.
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());
		int i = 0;
		int deckCount = 0;
		JSONObject deckJson = new JSONObject();
		// Only entries with a character are sent, and their keys are consecutive counters, not
		// list positions. For example, [A, null, B] gives key "0" for A, key "1" for B, and
		// list_count "2".
		for (i = 0; i < _battleCharDataList.Count; i++)
		{
			BattleCharData battleCharData = _battleCharDataList[i];
			BugCheckManager.AddLastSendCharData(battleCharData);
			if (battleCharData != null && battleCharData.GetChar() != null)
			{
				JSONObject charJson = new JSONObject();
				charJson.AddField("index", battleCharData.GetBattleInvenIndex().ToString());
				charJson.AddField("position", battleCharData.GetGridIndex().ToString());
				charJson.AddField("sequence", battleCharData.GetSequence().ToString());
				deckJson.AddField(deckCount.ToString(), charJson);
				deckCount++;
			}
		}
		deckJson.AddField("list_count", deckCount.ToString());
		_requestJson.AddField("deck_list", deckJson);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			// The server's random value seeds the battle's random generator.
			PlayRandomManager.CreateRandom(Convert.ToInt32(GetJsonToString(_json, "random_value")));
			// The seed is passed to the plugin manager only when the response has that field.
			if (_json.HasField("xigncode_seed")) BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
			MissionManager.CompleteMission(30, 0, 1);
			break;
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3059), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 2:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2908), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		// Codes 2 and 3 show the same text.
		case 3:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2908), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 4:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2897), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 5:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3057), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 6:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3058), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			// Code 6 also returns the battle-ready screen to BRS_MAIN and refreshes its widget,
			// but only while the object is active in the hierarchy.
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("ChangeState", BattleReadyState.BRS_MAIN);
				_objectEventTrigger.SendMessage("UpdateGuildWarBattleReadyWidget");
			}
			return result;
		case 7:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2747), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		}
		return RequestComplete(result);
	}
}

public class GuildwarCreateObjectRequest : WebRequestBasic
{
	private uint _ownerGuildIndex;

	private GameObject _object;

	public GuildwarCreateObjectRequest(uint _guildIndex, GameObject _object, RequestCompleteDelegate _onDelegate) : base("requestGuildwarCreateObject", _onDelegate)
	{
		this._object = _object;
		_ownerGuildIndex = _guildIndex;
		_requestJson.AddField("guild_index", _ownerGuildIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		// Codes 0 and 3 are both treated as success. They clear the stored history and complete.
		case 0:
		case 3:
			GuildwarMapManager.PreveHistoryInfoDataClear();
			break;
		// Codes 1, 2 and 4 only send a message to the given object, when it exists and is active,
		// and return without RequestComplete.
		case 1:
			if ((bool)_object && _object.activeInHierarchy)
			{
				_object.SendMessage("GuildwarObjectExceptionMsg", GuildwarObjectExceptionMsgType.GOEMT_NOT_FIND_GUILDINFO);
			}
			return result;
		case 2:
			if ((bool)_object && _object.activeInHierarchy)
			{
				_object.SendMessage("GuildwarObjectExceptionMsg", GuildwarObjectExceptionMsgType.GOEMT_NOT_MATCH_GUILDMEMBER);
			}
			return result;
		case 4:
			if ((bool)_object && _object.activeInHierarchy)
			{
				_object.SendMessage("EnterGuildwarLobby");
			}
			return result;
		}
		return RequestComplete(result);
	}
}

public class GuildwarDailyRewardRequest : WebRequestBasic
{
	/// <summary>
	/// The caller's reward data is filled in place: the reward type is set, and goods are appended
	/// to the existing list.
	/// </summary>
	private GuildWarObjectRewardData _guildWarObjectRewardData;

	public GuildwarDailyRewardRequest(GuildWarObjectRewardData _data, RequestCompleteDelegate _onDelegate) : base("requestGuildwarDailyReward", _onDelegate)
	{
		_guildWarObjectRewardData = _data;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// The reward state is set to 0 for every result before branching.
		GuildWarManager.SetGuildwarRewardState(0);
		switch (result)
		{
		case 0:
			_guildWarObjectRewardData._rewardType = int.Parse(GetJsonToString(_json, "reward_type"));
			// As in the daily guild reward, only children with a "count" field are items. Each one
			// is added to the inventory and to the goods list, with no popup shown here.
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject itemJson = _json[i];
				if (itemJson.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(itemJson, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(itemJson, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(itemJson, "count"));
					uint index = Convert.ToUInt32(GetJsonToString(itemJson, "index"));
					UserDataManager.AddUserItemByClient(index, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					_guildWarObjectRewardData._goodsBasicList.Add(randomGoodsBasic);
				}
			}
			break;
		case 1:
		case 2:
			GuildWarManager.SetGuildwarRewardState(0);
			break;
		}
		return RequestComplete(result);
	}
}
