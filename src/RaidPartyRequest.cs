/*
 * Builds and parses the server calls for party raids: each class passes an endpoint name to
 * WebRequestBasic, fills _requestJson in its constructor from its arguments and from manager
 * state, and reads the reply in OnRequestParse. Every parser turns the "result" field into an int
 * and switches on it. Only the listed success codes fall through to RequestComplete; other codes
 * show a message box, send a Unity SendMessage to a trigger object, or log, and then return the
 * code directly. Successful replies copy party fields into PartyInvenBasic objects held by
 * PartyRaidManager or BattlePlayManager. They also update the shared
 * PartyRaidManager.CurrentPartyIndex, which the list and history parsers compare against to detect
 * that the player has left a party.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asks the server to enter battle with a given party, sending its attack sequence and index. The
/// same PartyInvenBasic object is kept so that the reply can overwrite its progress.
/// </summary>
public class PartyRaidBattleEnterRequest : WebRequestBasic
{
	/// <summary>
	/// Receives OnFailedBattleEnter. SendMessage is called on it directly, so it must be non-null
	/// whenever the server can answer with a failure code.
	/// </summary>
	GameObject					_objectEventTrigger = null;
	/// <summary>
	/// Kept from the constructor so that OnRequestParse updates the same party object the request
	/// was built from.
	/// </summary>
	PartyInvenBasic				_partyInvenBasic	= null;

	public PartyRaidBattleEnterRequest(PartyInvenBasic _partyInvenBasic, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
	: base("partyRaidEnter", _onDelegate)
	{
		this._partyInvenBasic		= _partyInvenBasic;
		this._objectEventTrigger	= _objectEventTrigger;

		// The attack sequence is sent as it stands locally. A code-4 reply returns the server's
		// value, and the parser writes that value back into this object.
		_requestJson.AddField("attack_seq", _partyInvenBasic.AttackSequence.ToString());
		_requestJson.AddField("party_index", _partyInvenBasic.Index.ToString());
	}

	/// <summary>
	/// Only codes 0 and 4 reach RequestComplete. Code 4 first refreshes the party from the reply,
	/// the listed failure codes go to the trigger object, and any other value is only logged.
	/// Example: result "4" with attack_seq "12" sets AttackSequence to 12 before completing.
	/// </summary>
	public override int	OnRequestParse(JSONObject _json)
	{
		// GetJsonToString yields the field as text and Convert.ToInt32 parses it. Non-numeric text
		// throws a FormatException before the switch is reached.
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			// Plain success has nothing to copy and falls through to RequestComplete.
			case 0: break;
			// Code 4 still completes here, unlike in the start and refresh requests, but first
			// syncs the attack sequence, wave, progress and deck HP from the reply.
			case 4:
				_partyInvenBasic.AttackSequence	= System.Convert.ToInt32(GetJsonToString(_json, "attack_seq"));
				_partyInvenBasic.CurrentWave	= System.Convert.ToInt32(GetJsonToString(_json, "wave"));
				_partyInvenBasic.ProgressRate	= System.Convert.ToInt32(GetJsonToString(_json, "progress"));

				// The raw deck_hp_list string is handed to PartyInvenBasic, which does its own
				// parsing.
				_partyInvenBasic.ParseHpList(GetJsonToString(_json, "deck_hp_list"));
			break;
			case 1: case 2: case 3:
			case 5: case 6: case 7:
				// The code is passed as the SendMessage argument, so one receiver method handles
				// all six failure codes. These codes return without RequestComplete.
				_objectEventTrigger.SendMessage("OnFailedBattleEnter", _resultType);
				return _resultType;

			default:
				// Unlisted codes are only logged and return without completing.
				GameUtil.Log("PartyRaidBattleStartRequest _resultType : " + _resultType);
			return _resultType;
		}

		// Reached only for codes 0 and 4.
		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Sends the player's battle deck and the current party's attack sequence to begin a party raid
/// battle. On success it seeds the battle random generator from the server's value.
/// </summary>
public class PartyRaidBattleStartRequest : WebRequestBasic
{
	/// <summary>
	/// Receives the failure and widget-refresh messages. It is used directly on those paths.
	/// </summary>
	GameObject					_objectEventTrigger = null;

	public PartyRaidBattleStartRequest(GameObject _objectEventTrigger, List<BattleCharData> _battleCharDataList, RequestCompleteDelegate _onDelegate)
	: base("partyRaidBattleStart", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;

		// Resets the bug-check record of the last sent deck for the current battle mode before the
		// loop adds entries, so the record reflects this request only.
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());

		// Counts only the entries actually written, so the JSON keys stay contiguous even when
		// slots are skipped.
		int _charDataDeckIndex	= 0;
		JSONObject _charDataListJsonObject	= new JSONObject();

		for(int i = 0; i < _battleCharDataList.Count; ++i)
		{
			BattleCharData _battleCharData	= _battleCharDataList[i];

			// Recorded before the null checks, so the bug-check copy also receives null slots and
			// entries without a character that never reach the server.
			BugCheckManager.AddLastSendCharData(_battleCharData);

			// Empty slots and entries with no character are skipped without advancing
			// _charDataDeckIndex.
			if(_battleCharData == null) continue;
			if(_battleCharData.GetChar() == null) continue;

			JSONObject _charDeckDataJsonObject	= new JSONObject();

			_charDeckDataJsonObject.AddField("index", _battleCharData.GetBattleInvenIndex().ToString());
			_charDeckDataJsonObject.AddField("position", _battleCharData.GetGridIndex().ToString());
			_charDeckDataJsonObject.AddField("sequence", _battleCharData.GetSequence().ToString());

			// Entries are keyed "0", "1", and so on in list order. Example: a list of four where
			// the second entry has no character yields keys "0", "1" and "2".
			_charDataListJsonObject.AddField((_charDataDeckIndex++).ToString(), _charDeckDataJsonObject);
		}

		// list_count equals the number of keyed entries, "3" in the example above. An empty or
		// fully skipped list sends "0".
		_charDataListJsonObject.AddField("list_count", _charDataDeckIndex.ToString());

		_requestJson.AddField("deck_list", _charDataListJsonObject);

		// The party comes from BattlePlayManager rather than from a parameter. It is dereferenced
		// directly, so a party must be set there before this request is built.
		PartyInvenBasic _partyInvenBasic	= BattlePlayManager.GetPartyInvenBasic();

		_requestJson.AddField("attack_seq", _partyInvenBasic.AttackSequence.ToString());
		_requestJson.AddField("party_index", _partyInvenBasic.Index.ToString());
	}

	/// <summary>
	/// Only code 0 reaches RequestComplete. Code 4 refreshes the party and its widget but returns
	/// early, codes 1–3 and 5–9 go to OnFailedPartyRaidStart, and any other value is logged.
	/// </summary>
	public override int OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			case 0:
				// The server's rand_seed creates the PlayRandomManager generator, so battle
				// randomness follows a server-chosen seed.
				PlayRandomManager.CreateRandom(System.Convert.ToInt32(GetJsonToString(_json, "rand_seed"))); 

				// xigncode_seed is optional. The HasField check lets replies without it skip the
				// plugin call.
				if(_json.HasField("xigncode_seed") == true)
				{
					BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
				}

				// Resetting to 0 means the list and history parsers will not treat their next
				// reply as a party exit, because their exit check needs a non-zero old index.
				PartyRaidManager.CurrentPartyIndex	= 0;

				//퀘스트
				MissionManager.CompleteMission((int)MISSION_TYPE.MT_PLAY_START_PARTY_RAID, 0, 1);
			break;
			// Code 4 shows the same message as in the refresh request but does not complete. After
			// the message box it copies the fresh attack sequence, wave, progress and HP, then
			// asks the trigger to redraw via RefreshPartyRaidWidget.
			case 4:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(
						new MessageBoxData(
							LocalTextData.GetLocalText(6564),	//다른 사람이 먼저 입장했습니다.
							null,
							MsgBoxType.MSG_SHADOW_OK,
							0,
							MsgCommandType.MCT_NONE,
							string.Empty, string.Empty,
							"GUI1*textbar_char1"
						)
					);

				// Fetched again from BattlePlayManager here. A null result skips both the sync and
				// the widget refresh, but the code is still returned.
				PartyInvenBasic _partyInvenBasic	= BattlePlayManager.GetPartyInvenBasic();

				if(_partyInvenBasic != null)
				{
					_partyInvenBasic.AttackSequence	= System.Convert.ToInt32(GetJsonToString(_json, "attack_seq"));
					_partyInvenBasic.CurrentWave	= System.Convert.ToInt32(GetJsonToString(_json, "wave"));
					_partyInvenBasic.ProgressRate	= System.Convert.ToInt32(GetJsonToString(_json, "progress"));
					
					_partyInvenBasic.ParseHpList(GetJsonToString(_json, "deck_hp_list"));

					_objectEventTrigger.SendMessage("RefreshPartyRaidWidget");
				}
			return _resultType;

			case 1: case 2: case 3:
			case 5: case 6: case 7: case 8: case 9:
				// The code is passed along so the receiver can tell the eight failure cases apart.
				_objectEventTrigger.SendMessage("OnFailedPartyRaidStart", _resultType);
			return _resultType;

			default:
				GameUtil.Log("PartyRaidBattleStartRequest _resultType : " + _resultType);
			return _resultType;
		}

		// Reached only for code 0.
		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Creates a new party raid. The creation parameters are kept in fields because the success reply
/// supplies only the party index and remaining time, and the rest is filled in locally.
/// </summary>
public class PartyRaidCreateRequest : WebRequestBasic
{
	/// <summary>
	/// Derived in the constructor from the password, not passed in.
	/// </summary>
	int					_joinType			= 0;
	int					_dungeonIndex		= 0;
	int					_dungeonLevel		= 0;
	int					_maxMemberCount		= 0;
	int					_partyNameTextCode	= 0;

	public PartyRaidCreateRequest
	(
		int _dungeonIndex,
		int _dungeonLevel,
		int _maxMemberCount,
		int _partyNameTextCode,
		string _passWord,
		RequestCompleteDelegate _onDelegate
	) : base("createPartyRaid", _onDelegate)
	{
		this._dungeonIndex			= _dungeonIndex;
		this._dungeonLevel			= _dungeonLevel;
		this._maxMemberCount		= _maxMemberCount;
		this._partyNameTextCode		= _partyNameTextCode;

		// Example: a null or "" password gives 0, while "abc" gives 1. The password itself is
		// still sent as given, even when empty.
		_joinType					= string.IsNullOrEmpty(_passWord) == true ? 0 : 1;

		_requestJson.AddField("password", _passWord);
		_requestJson.AddField("name_code", _partyNameTextCode.ToString());
		_requestJson.AddField("dungeon_index", _dungeonIndex.ToString());
		_requestJson.AddField("dungeon_level", _dungeonLevel.ToString());
		_requestJson.AddField("max_member_count", _maxMemberCount.ToString());
		_requestJson.AddField("join_type", _joinType.ToString());
		
		// Stays 0 when GetGuildMyInfo returns null, so a player without guild info sends
		// guild_index "0".
		uint _guildIndex	= 0;
		
		GuildMemberBasic _myGuildMemberBasic	= GuildManager.GetGuildMyInfo();
		
		if(_myGuildMemberBasic != null)
		{
			_guildIndex	= _myGuildMemberBasic.GetGuildIndex();
		}
		
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}

	/// <summary>
	/// Code 0 completes. Codes 1 to 4 show a message box and return, and any other code returns
	/// silently. A success reply without party_index still completes, but updates nothing locally.
	/// </summary>
	public override int	OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			case 0:
				if(_json.GetField("party_index") != null)
				{
					// Set first because both the lookup below and SetFixedData read
					// CurrentPartyIndex.
					PartyRaidManager.CurrentPartyIndex	= System.Convert.ToUInt32(GetJsonToString(_json, "party_index"));
					
					// The returned object is filled without a null check, so the manager must
					// supply one for this index.
					PartyInvenBasic _partyInvenBasic	= PartyRaidManager.GetMyPartyInvenBasic(PartyRaidManager.CurrentPartyIndex);
					
					// Fills the party from the values this request sent, since the reply does not
					// echo them.
					_partyInvenBasic.SetFixedData
					(
						PartyRaidManager.CurrentPartyIndex,
						_joinType,
						_dungeonIndex,
						_dungeonLevel,
						_partyNameTextCode,
						_maxMemberCount
					);
					
					_partyInvenBasic.RemainTime	= System.Convert.ToInt32(GetJsonToString(_json, "remain_time"));
				}
			break;
			case 1:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6542),	//이미 존재하는 파티명입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			// Codes 2 and 3 share one message.
			case 2: case 3:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6571),	//잘못된 요청입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			case 4:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6572),	//존재하지 않는 파티입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;

			// Unlisted codes return without a message or RequestComplete.
			default:
			return _resultType;
		}

		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Fetches one page of party listings, either joinable parties or the player's guild parties. The
/// search terms held by PartyRaidManager shape the query.
/// </summary>
public class PartyRaidDataListRequest : WebRequestBasic
{
	/// <summary>
	/// Row offset of the requested page. A value of 0 marks the first page, which decides whether
	/// the joinable table is cleared on success.
	/// </summary>
	int		_startIndex	= 0;
	/// <summary>
	/// Selects both the guild_index that is sent and which PartyRaidManager table the reply fills.
	/// </summary>
	bool	_isGuildTab	= false;

	public PartyRaidDataListRequest(int _startIndex, bool _isGuildTab, RequestCompleteDelegate _onDelegate)
	: base("selectPartyRaidDataList", _onDelegate)
	{
		this._startIndex	= _startIndex;
		this._isGuildTab	= _isGuildTab;

		PartySearchTerms _searchTerms	= PartyRaidManager.GetPartySearchTerms();

		int _dungeonIndex	= 0;

		//_dungeonArrayIndex 1: configTexts 000000 텍스트, 2 : 000001 텍스트
		PartyRaidBattleBasic _partyRaidBattleBasic	= PartyRaidData.GetPartyRaidBattleBasicByArray(_searchTerms._dungeonArrayIndex - 1);

		// When no entry is found, dungeon_index stays 0.
		if(_partyRaidBattleBasic != null)	_dungeonIndex	= _partyRaidBattleBasic._index;
		
		_requestJson.AddField("dungeon_index", _dungeonIndex.ToString());				//파티레이드 던전 인덱스
		_requestJson.AddField("dungeon_level", ((int)_searchTerms._dungeonLevel).ToString());			//난이도
		_requestJson.AddField("private_type", ((int)_searchTerms._privateType).ToString());				//공개,비밀 파티
		_requestJson.AddField("max_member_count", _searchTerms._maxMemberCount.ToString());				//파티 최대 인원
		_requestJson.AddField("sort_option", ((int)_searchTerms._sortType).ToString());				//정렬 타입
		_requestJson.AddField("start_row_number", _startIndex.ToString());			//시작 인덱스

		// Only the guild tab sends a real guild index. Otherwise, or when guild info is missing,
		// "0" is sent.
		uint _guildIndex	= 0;
		
		if(_isGuildTab == true)
		{
			GuildMemberBasic _myGuildMemberBasic	= GuildManager.GetGuildMyInfo();
			
			if(_myGuildMemberBasic != null)
			{
				_guildIndex	= _myGuildMemberBasic.GetGuildIndex();
			}
		}
		
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}

	/// <summary>
	/// On code 0 it first reconciles the current party index, then fills the chosen table from the
	/// party entries in the reply. Every other code returns without RequestComplete.
	/// </summary>
	public override int	OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			case 0:
				if(_json.GetField("current_party_index") != null)
				{
					// The locally stored index is kept so it can be compared with the server's.
					uint _oldPartyIndex	= PartyRaidManager.CurrentPartyIndex;
					uint _newPartyIndex	= System.Convert.ToUInt32(GetJsonToString(_json, "current_party_index"));
					
					//파티에서 퇴장됨.
					if(_oldPartyIndex != 0 && _newPartyIndex == 0)
					{
						// Only a change from non-zero to 0 counts as leaving. Example: old 57 and
						// new 0 sets IsPartyExit and calls ExitCurrentParty(57); old 0 and new 0
						// does nothing.
						GameUtil.LogWarning("PartyRaidHistoryDataRequest - IsPartyExit");
						
						PartyRaidManager.IsPartyExit	= true;

						// Exits using the old index, because CurrentPartyIndex is overwritten
						// right after.
						PartyRaidManager.ExitCurrentParty(_oldPartyIndex);
					}
					
					// Stored whether or not the index changed.
					PartyRaidManager.CurrentPartyIndex	= _newPartyIndex;
				}

				// The guild table is cleared on every successful reply, including joinable-tab
				// pages.
				PartyRaidManager.ClearMyGuildPartyTable();

				// The joinable table is cleared only for the first page of the non-guild tab, so
				// later pages add to it. Example: startIndex 0 clears it, while startIndex 20
				// keeps the rows already loaded.
				if(_isGuildTab == false && _startIndex == 0)
				{
					PartyRaidManager.ClearJoinablePartyTable();
				}

				// Walks every child of the reply by position. Children without party_index, such
				// as plain top-level fields, are skipped.
				for(int i = 0, _count = _json.Count; i < _count; ++i)
				{
					JSONObject _partyRaidObject	= _json[i];

					if(_partyRaidObject.GetField("party_index") == null)
					{
						continue;
					}
					PartyInvenBasic _partyInvenBasic	= null;
					
					// The target table follows _isGuildTab. The returned object is filled without
					// a null check.
					if(_isGuildTab == false)
						_partyInvenBasic	= PartyRaidManager.GetJoinablePartyInvenBasic(System.Convert.ToUInt32(GetJsonToString(_partyRaidObject, "party_index")));
					else
						_partyInvenBasic	= PartyRaidManager.GetMyGuildPartyInvenBasic(System.Convert.ToUInt32(GetJsonToString(_partyRaidObject, "party_index")));

					_partyInvenBasic.SetFixedData
					(
						System.Convert.ToUInt32(GetJsonToString(_partyRaidObject, "party_index")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "join_type")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "dungeon_index")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "dungeon_level")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "name_code")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "max_member_count"))
					);
					
					_partyInvenBasic.RemainTime		 = System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "remain_time"));
					// List rows carry no reward state, so it is reset to PRT_NONE.
					_partyInvenBasic.RewardState	 = (int)PartyRaidRewardType.PRT_NONE;
					
					//-------------------------------------------------------------
					//퀵조인 이외에는 리스트 만들 때 적용되는 값입니다.
					_partyInvenBasic.CurrentWave	 = System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "wave"));
					_partyInvenBasic.ProgressRate	 = System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "progress"));
					_partyInvenBasic.CurrentMemberCount	 = System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "current_member_count"));
					
					// Wave, progress, member count and HP come only with list rows and the detail
					// reply, not with quick join.
					_partyInvenBasic.ParseHpList(GetJsonToString(_partyRaidObject, "deck_hp_list"));
					//-------------------------------------------------------------
				}
			break;
			default:
			return _resultType;
		}

		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Fetches the full record of one party by index into the joinable table. It passes the record to
/// the trigger object if that object is active.
/// </summary>
public class PartyRaidDataRequest : WebRequestBasic
{
	/// <summary>
	/// Receives SetPartyInvenBasic on success and OnFailedRequestClose on code 1.
	/// </summary>
	GameObject					_objectEventTrigger = null;

	public PartyRaidDataRequest(uint _partyIndex, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
	: base("selectPartyRaidData", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;

		_requestJson.AddField("party_index", _partyIndex.ToString());				//파티레이드 인덱스
	}

	public override int	OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			case 0:
				if(_json.GetField("party_index") != null)
				{
					// The record always goes into the joinable table, whatever screen asked for
					// it.
					PartyInvenBasic _partyInvenBasic	= PartyRaidManager.GetJoinablePartyInvenBasic(System.Convert.ToUInt32(GetJsonToString(_json, "party_index")));
					
					_partyInvenBasic.SetFixedData
					(
						System.Convert.ToUInt32(GetJsonToString(_json, "party_index")),
						System.Convert.ToInt32(GetJsonToString(_json, "join_type")),
						System.Convert.ToInt32(GetJsonToString(_json, "dungeon_index")),
						System.Convert.ToInt32(GetJsonToString(_json, "dungeon_level")),
						System.Convert.ToInt32(GetJsonToString(_json, "name_code")),
						System.Convert.ToInt32(GetJsonToString(_json, "max_member_count"))
					);

					_partyInvenBasic.RemainTime		= System.Convert.ToInt32(GetJsonToString(_json, "remain_time"));
					// Unlike list rows, this reply includes state_type and attack_seq, so
					// RewardState and AttackSequence are taken from the server.
					_partyInvenBasic.RewardState	= System.Convert.ToInt32(GetJsonToString(_json, "state_type"));
					
					_partyInvenBasic.CurrentWave	= System.Convert.ToInt32(GetJsonToString(_json, "wave"));
					_partyInvenBasic.ProgressRate	= System.Convert.ToInt32(GetJsonToString(_json, "progress"));
					
					_partyInvenBasic.AttackSequence	= System.Convert.ToInt32(GetJsonToString(_json, "attack_seq"));

					_partyInvenBasic.CurrentMemberCount = System.Convert.ToInt32(GetJsonToString(_json, "current_member_count"));
					
					_partyInvenBasic.ParseHpList(GetJsonToString(_json, "deck_hp_list"));

					// Delivery happens only when the trigger exists and is active in the
					// hierarchy. Otherwise the data stays only in the manager's table.
					if(_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
					{
						_objectEventTrigger.SendMessage("SetPartyInvenBasic", _partyInvenBasic);
					}
				}
			break;
			case 1:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6570),	//없는 파티입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );

				// After the message box, OnFailedRequestClose is sent straight to the trigger,
				// without the active-state test used on the success path.
				_objectEventTrigger.SendMessage("OnFailedRequestClose");
			return _resultType;
			default:
			return _resultType;
		}

		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Loads the parties the player belongs to or has finished, rebuilding the my-party set. With
/// _isInvite true the existing set is kept and entries are added to it.
/// </summary>
public class PartyRaidHistoryDataRequest : WebRequestBasic
{
	/// <summary>
	/// Decides whether ClearMyParty runs before the reply is applied.
	/// </summary>
	bool	_isInvite	= false;

	public PartyRaidHistoryDataRequest(RequestCompleteDelegate _onDelegate, bool _isInvite = false)
	: base("selectPartyRaidHistoryDataList", _onDelegate)
	{
		this._isInvite	= _isInvite;
	}

	public override int	OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			case 0:
				// Uses the same non-zero-to-zero exit test as the list request, but here it only
				// raises IsPartyExit and does not call ExitCurrentParty.
				if(_json.GetField("current_party_index") != null)
				{
					uint _oldPartyIndex	= PartyRaidManager.CurrentPartyIndex;
					uint _newPartyIndex	= System.Convert.ToUInt32(GetJsonToString(_json, "current_party_index"));

					//파티에서 퇴장됨.
					if(_oldPartyIndex != 0 && _newPartyIndex == 0)
					{
						GameUtil.LogWarning("PartyRaidHistoryDataRequest - IsPartyExit");

						PartyRaidManager.IsPartyExit	= true;
					}

					PartyRaidManager.CurrentPartyIndex	= _newPartyIndex;
				}

				// Skipped for invite refreshes, so those merge into the my-party set instead of
				// replacing it.
				if(_isInvite == false)
				{
					PartyRaidManager.ClearMyParty();
				}

				for(int i = 0, _count = _json.Count; i < _count; ++i)
				{
					JSONObject _partyRaidObject	= _json[i];

					if(_partyRaidObject.GetField("party_index") == null)
					{
						continue;
					}

					uint _partyIndex	= System.Convert.ToUInt32(GetJsonToString(_partyRaidObject, "party_index"));

					// The index is registered first, then the party object for it is fetched and
					// filled.
					PartyRaidManager.AddMyPartyIndex(_partyIndex);

					PartyInvenBasic _partyInvenBasic	= PartyRaidManager.GetMyPartyInvenBasic(_partyIndex);

					_partyInvenBasic.SetFixedData
					(
						System.Convert.ToUInt32(GetJsonToString(_partyRaidObject, "party_index")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "join_type")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "dungeon_index")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "dungeon_level")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "name_code")),
						System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "max_member_count"))
					);

					_partyInvenBasic.RemainTime		= System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "remain_time"));
					// Unlike list rows, the history reply carries the real reward state, which the
					// check below reads.
					_partyInvenBasic.RewardState	= System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "state_type"));
					
					_partyInvenBasic.ProgressRate	= System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "progress"));
					_partyInvenBasic.CurrentWave	= System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "wave"));

					_partyInvenBasic.CurrentMemberCount	= System.Convert.ToInt32(GetJsonToString(_partyRaidObject, "current_member_count"));

					_partyInvenBasic.ParseHpList(GetJsonToString(_partyRaidObject, "deck_hp_list"));

					// The test reduces to: a reward state is set, or no time remains. Example:
					// PRT_NONE with RemainTime 300 is skipped, while PRT_NONE with 0 qualifies. A
					// qualifying party with an empty MemberInfoList starts a
					// PartyRaidUserDataListRequest, with no trigger or callback, from inside this
					// parse.
					if(_partyInvenBasic.RewardState != (int)PartyRaidRewardType.PRT_NONE ||
					 (_partyInvenBasic.RewardState == (int)PartyRaidRewardType.PRT_NONE && _partyInvenBasic.RemainTime <= 0))
					{
						//완료/포기/전멸 파티 (보상리스트)
						//완료/포기/전멸 or 완료했으나 보상을 못받은 파티
						//완료 시, 리스트로 받아오는 유저리스트가 현재 클리어 한 정보가 아닐 수 있습니다.

						if(_partyInvenBasic.MemberInfoList.Count == 0)
							WebServerModule.instance.Request(new PartyRaidUserDataListRequest(_partyInvenBasic, null, null));
					}
				}
			break;
			default:
			return _resultType;
		}

		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Joins a chosen party, with an optional password and an invite flag. On success it makes that
/// party the current one locally.
/// </summary>
public class PartyRaidJoinRequest : WebRequestBasic
{
	GameObject					_objectEventTrigger = null;

	/// <summary>
	/// Held so that a successful join can record this party's index without reading the reply.
	/// </summary>
	PartyInvenBasic				_partyInvenBasic	= null;

	public PartyRaidJoinRequest(GameObject _objectEventTrigger, PartyInvenBasic _partyInvenBasic, string _password, int _isInvite, RequestCompleteDelegate _onDelegate)
	: base("joinPartyRaid", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;
		this._partyInvenBasic	 = _partyInvenBasic;

		_requestJson.AddField("party_index", _partyInvenBasic.Index.ToString());				//파티레이드 인덱스
		_requestJson.AddField("password", _password);
		// The int flag is sent as its decimal text.
		_requestJson.AddField("is_invite", _isInvite.ToString());
		
		// Stays 0 when the player has no guild info.
		uint _guildIndex	= 0;
		
		GuildMemberBasic _myGuildMemberBasic	= GuildManager.GetGuildMyInfo();
		
		if(_myGuildMemberBasic != null)
		{
			_guildIndex	= _myGuildMemberBasic.GetGuildIndex();
		}
		
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}

	public override int	OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			case 0:
				// Success marks CRT_PARTY_JOIN as the relay type, makes this party current and
				// adds it to the my-party set, all from the request's own party object.
				PartyRaidManager.CurrentRelayType	= ChannelRelayType.CRT_PARTY_JOIN;
				PartyRaidManager.CurrentPartyIndex	= _partyInvenBasic.Index;

				PartyRaidManager.AddMyPartyIndex(_partyInvenBasic.Index);

				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6640),	//파티에 참가했습니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			break;
			// Codes 1 and 5 share the missing-party message and, like code 4, also send
			// OnFailedRequestClose. Codes 2, 3, 6, 7 and 8 only show a message.
			case 1: case 5:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6570),	//없는 파티입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );

				_objectEventTrigger.SendMessage("OnFailedRequestClose");
			return _resultType;
			case 2:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6541),	//파우드가 부족합니다.	[파우드 이름] 가 부족합니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			case 3:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6656),	//울트라 월드 조건을 충족하지 못했습니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			case 4:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6574),	//비밀번호가 틀렸습니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );

				_objectEventTrigger.SendMessage("OnFailedRequestClose");
			return _resultType;
			case 6:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6575),	//입장할 수 있는 인원수가 초과되었습니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			case 7:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6542),	//이미 존재하는 파티명입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			case 8:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6572),	//존재하지 않는 파티입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			// Unlisted codes return silently without RequestComplete.
			default:
			return _resultType;
		}

		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Leaves a party. On success it relays the leave to each listed target, exits the party locally
/// and shows a message.
/// </summary>
public class PartyRaidLeaveRequest : WebRequestBasic
{
	/// <summary>
	/// The index sent to the server, reused for the local exit.
	/// </summary>
	uint						_leavePartyIndex	= 0;
	/// <summary>
	/// Read directly on success, so it must be non-null. An empty list sends no relays.
	/// </summary>
	List<uint>					_relayTargetIndexList;
	GameObject					_objectEventTrigger = null;

	public PartyRaidLeaveRequest(GameObject _objectEventTrigger, uint _partyIndex, List<uint> _relayTargetIndexList, RequestCompleteDelegate _onDelegate)
	: base("leavePartyRaid", _onDelegate)
	{
		this._leavePartyIndex			= _partyIndex;
		this._relayTargetIndexList		= _relayTargetIndexList;
		this._objectEventTrigger		= _objectEventTrigger;

		_requestJson.AddField("party_index", _partyIndex.ToString());				//파티레이드 인덱스
	}

	public override int	OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			case 0:
				// One CRT_PARTY_LEAVE relay per target index, each with an empty payload, sent
				// before the local exit.
				for(int i = 0, _count = _relayTargetIndexList.Count; i < _count; ++i)
				{
					ChannelManager.instance.SendRelay(ChannelRelayType.CRT_PARTY_LEAVE, _relayTargetIndexList[i], string.Empty);
				}

				// The party index comes from the stored field, not from the reply.
				PartyRaidManager.ExitCurrentParty(_leavePartyIndex);

				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6697),	//파티가  해체되었습니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			break;
			case 1:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6657),	//전투 중에는 파티를 떠날 수 없습니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );

				// Code 1 shows its message and asks the trigger to close via OnFailedRequestClose.
				_objectEventTrigger.SendMessage("OnFailedRequestClose");
			return _resultType;
			default:
			return _resultType;
		}

		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Asks the server to place the player in any party that matches the stored search terms. On
/// success it builds the local party record from the returned index and dungeon fields.
/// </summary>
public class PartyRaidQuickJoinRequest : WebRequestBasic
{
	public PartyRaidQuickJoinRequest(RequestCompleteDelegate _onDelegate)
		: base("quickJoinPartyRaid", _onDelegate)
	{
		// Holds the dungeon, level, member count and sort choices.
		PartySearchTerms _searchTerms	= PartyRaidManager.GetPartySearchTerms();

		//퀵조인시, _searchTerms._dungeonArrayIndex	가 0일 경우 전체 입니다.
		int _dungeonIndex	= 0;

		// A zero _dungeonArrayIndex stands for all dungeons and is sent as 0. A non-zero value is
		// one-based, so 2 looks up array slot 1.
		if(_searchTerms._dungeonArrayIndex != 0)
		{
			//_dungeonArrayIndex 1: configTexts 000000 텍스트, 2 : 000001 텍스트
			PartyRaidBattleBasic _partyRaidBattleBasic	= PartyRaidData.GetPartyRaidBattleBasicByArray(_searchTerms._dungeonArrayIndex - 1);
			
			if(_partyRaidBattleBasic == null)
			{
				// When no dungeon entry exists, the constructor returns before any field is added
				// to _requestJson.
				return;
			}

			_dungeonIndex	= _partyRaidBattleBasic._index;
		}
		else
		{
			// Reached only when _dungeonArrayIndex is 0, so this assigns 0.
			_dungeonIndex	= _searchTerms._dungeonArrayIndex;
		}
		
		_requestJson.AddField("dungeon_index", _dungeonIndex.ToString());				//파티레이드 던전 인덱스
		_requestJson.AddField("dungeon_level", ((int)_searchTerms._dungeonLevel).ToString());			//난이도
		_requestJson.AddField("max_member_count", _searchTerms._maxMemberCount.ToString());				//파티 최대 인원
		// Unlike the list request, neither private_type nor start_row_number is sent.
		_requestJson.AddField("sort_option", ((int)_searchTerms._sortType).ToString());				//정렬 타입

		// Stays 0 when the player has no guild info.
		uint _guildIndex	= 0;
		
		GuildMemberBasic _myGuildMemberBasic	= GuildManager.GetGuildMyInfo();
		
		if(_myGuildMemberBasic != null)
		{
			_guildIndex	= _myGuildMemberBasic.GetGuildIndex();
		}
		
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}

	/// <summary>
	/// Code 0 completes, codes 1 to 3 show a message and return, and any other code returns
	/// silently.
	/// </summary>
	public override int	OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			case 0:
				// A success reply without party_index completes without changing anything locally.
				if(_json.GetField("party_index") != null)
				{
					PartyRaidManager.CurrentRelayType	= ChannelRelayType.CRT_PARTY_JOIN;

					uint _partyIndex	= System.Convert.ToUInt32(GetJsonToString(_json, "party_index"));

					// The joined index becomes current and is added to the my-party set before the
					// object is fetched.
					PartyRaidManager.CurrentPartyIndex	= _partyIndex;
					
					PartyRaidManager.AddMyPartyIndex(_partyIndex);
					
					PartyInvenBasic _partyInvenBasic	= PartyRaidManager.GetMyPartyInvenBasic(PartyRaidManager.CurrentPartyIndex);

					int _dungeonIndex					= System.Convert.ToInt32(GetJsonToString(_json, "dungeon_index"));
					int _dungeonLevel					= System.Convert.ToInt32(GetJsonToString(_json, "dungeon_level"));
					int _maxMemberCount					= System.Convert.ToInt32(GetJsonToString(_json, "max_member_count"));

					// Join type is fixed to PJT_PUBLIC and the name code to 0, because the reply
					// carries neither. Remaining time, wave and progress are left unchanged.
					_partyInvenBasic.SetFixedData
					(
						PartyRaidManager.CurrentPartyIndex,
						(int)PARTY_JOIN_TYPE.PJT_PUBLIC,
						_dungeonIndex,
						_dungeonLevel,
						0,
						_maxMemberCount
					);

					// Reward state is reset so the joined party is not treated as finished.
					_partyInvenBasic.RewardState	= (int)PartyRaidRewardType.PRT_NONE;

					if(FindObjectManager.instance != null)
						FindObjectManager.instance.SetMessageBox
                        (
                            new MessageBoxData
                            (
                                LocalTextData.GetLocalText(6640),	//파티에 참가했습니다.
                                null,
                                MsgBoxType.MSG_SHADOW_OK,
                                0,
                                MsgCommandType.MCT_NONE,
                                string.Empty, string.Empty,
                                "GUI1*textbar_char1"
                            )
                        );
				}
			break;
			case 1:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6579),	//빠른 입장을 할 수 있는 파티가 없습니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			case 2:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6542),	//이미 존재하는 파티명입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			case 3:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6572),	//존재하지 않는 파티입니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );
			return _resultType;
			default:
			return _resultType;
		}

		return RequestComplete(_resultType);
	}
}

/// <summary>
/// Re-reads the current battle party's state, sending the attack sequence and index of the party
/// held by BattlePlayManager.
/// </summary>
public class PartyRaidRefreshRequest : WebRequestBasic
{
	GameObject					_objectEventTrigger = null;

	public PartyRaidRefreshRequest(GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
	: base("partyRaidRefresh", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;

		// Dereferenced directly, so BattlePlayManager must already hold a party.
		PartyInvenBasic	_partyInvenBasic	= BattlePlayManager.GetPartyInvenBasic();

		_requestJson.AddField("attack_seq", _partyInvenBasic.AttackSequence.ToString());
		_requestJson.AddField("party_index", _partyInvenBasic.Index.ToString());
	}

	public override int	OnRequestParse(JSONObject _json)
	{
		int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(_resultType)
		{
			// Success carries nothing to copy.
			case 0:
			break;
			// Code 4 follows the start request: a message box, a sync of attack sequence, wave,
			// progress and HP, a widget refresh, and an early return without RequestComplete.
			case 4:
				if(FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox
                    (
                        new MessageBoxData
                        (
                            LocalTextData.GetLocalText(6564),	//다른 사람이 먼저 입장했습니다.
                            null,
                            MsgBoxType.MSG_SHADOW_OK,
                            0,
                            MsgCommandType.MCT_NONE,
                            string.Empty, string.Empty,
                            "GUI1*textbar_char1"
                        )
                    );

				PartyInvenBasic _partyInvenBasic	= BattlePlayManager.GetPartyInvenBasic();

				if(_partyInvenBasic != null)
				{
					_partyInvenBasic.AttackSequence	= System.Convert.ToInt32(GetJsonToString(_json, "attack_seq"));
					_partyInvenBasic.CurrentWave	= System.Convert.ToInt32(GetJsonToString(_json, "wave"));
					_partyInvenBasic.ProgressRate	= System.Convert.ToInt32(GetJsonToString(_json, "progress"));
					
					_partyInvenBasic.ParseHpList(GetJsonToString(_json, "deck_hp_list"));

					_objectEventTrigger.SendMessage("RefreshPartyRaidWidget");
				}
			return _resultType;

			case 1: case 2: case 3:
			case 5:
				// Codes 1, 2, 3 and 5 go to OnFailedPartyRaidRefresh with the code as argument.
				_objectEventTrigger.SendMessage("OnFailedPartyRaidRefresh", _resultType);
			return _resultType;

			default:
				GameUtil.Log("PartyRaidBattleStartRequest _resultType : " + _resultType);
			return _resultType;
		}

		// Reached only for code 0.
		return RequestComplete(_resultType);
	}
}
