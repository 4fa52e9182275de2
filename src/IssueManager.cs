/*
 * Tracks and saves the lobby's notice markers: NEW badges on menus, new-mail detection, campaign
 * new-chapter notices, a review prompt flag, and per-character grow flags for awaken, evolution,
 * skill up and soul item. Menu, mail and campaign state live in static arrays and lists that are
 * loaded from and written to PlayerPrefs under keys that start with the user index.
 * IssueActiveObjectTypeByIssueType turns each IssueType into a marker kind by querying other
 * managers, usually after a campaign-stage unlock gate, and ClearNewState clears the matching
 * source. UpdateAbleToGrowCount refreshes a cached inventory list, picks target characters with
 * GetTargetCharList and recomputes their flags, which IsCheckLobbyCharButtonActive later reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class IssueManager
{
	public static readonly float		_issueConfirmedSec								= 1f;
	
	/// <summary>
	/// Cached full character inventory list, replaced by UpdateAbleToGrowCount and
	/// IsCheckLobbyCharButtonActive. GetTargetCharList, IsAbleCharEvolution and IsAbleCharSkillup
	/// read it, so one of those two methods must have run first. After ReGameInit it is null until
	/// one of them refreshes it.
	/// </summary>
	private static List<CharInvenBasic> _charInven										= null;
	/// <summary>
	/// Indexed by (int)LobbyButtonType, so every button value used here must be below the array
	/// length of 17. A value of 1 is what IsNewOpenMenu reports as new, and 0 means not new.
	/// </summary>
	private static int[]				_lobbyMenuNewState								= new int[17];									//< 메뉴별 새로 추가되었다는 상태 최초 등장인지
	/// <summary>
	/// Indexed by season, so the season must be 0 or 1 because the array length is 2. A value of 0
	/// means not set, SetCampaignStageOld writes 1 and CheckCampaignStageNew writes 2. Only 2 makes
	/// IsCampaignStageNew return true.
	/// </summary>
	private static int[]				_campaignStageNewMode							= {0, 0};										//< 캠페인 일반, 에픽 새로운 챕터 문구 뜸
	/// <summary>
	/// Hard-level counterpart of _campaignStageNewMode, with the same season indexing and the same
	/// 0, 1 and 2 values.
	/// </summary>
	private static int[]				_campaignStageNewModeHard						= {0, 0};										//< 1 일 경우, 1회 플레이함
	/// <summary>
	/// Mail indices already recorded as seen; IsNewMail treats any index not in this list as new.
	/// LoadMailInvenIndexPrefs fills it from PlayerPrefs and SaveMailInvenIndexPrefs appends to it.
	/// </summary>
	private static List<uint>			_mailAllIndexList								= new List<uint>();								//< 인덱스 리스트

	private static bool					_isReviewAlarm									= false;										//< 리뷰 요청 Notice 를 보였는지 체크
	/// <summary>
	/// Part of the menu-state PlayerPrefs key. With a different value, LoadMenuNewStatePrefs reads
	/// a different key and ignores strings saved under another version.
	/// </summary>
	private static int					_prefsVer										= 1;											//< 1, Lobby DC 버튼 상태 저장 데이터 버전

	/// <summary>
	/// Resets the per-session state: it drops the inventory cache, forgets the seen mail indices
	/// and zeroes every menu NEW state. The campaign new-mode arrays and the review flag keep their
	/// values. Mail and menu states come back only when the Load methods read PlayerPrefs again.
	/// </summary>
	public static void ReGameInit()
	{
		_charInven										= null;
		_mailAllIndexList.Clear();

		for (int i = 0; i < _lobbyMenuNewState.Length; i++)
			_lobbyMenuNewState[i]						= 0;
	}

	/// <summary>
	/// 리뷰 알람 노출
	/// </summary>
	public static void								CheckActiveReviewAlarm(int _newCampaignClearNum)
	{
		// Turns the flag on only on an exact match with the configured review stage and never
		// turns it off; only CompleteReviewAlarm clears it. Example: with _reviewStage 20, a clear
		// count of 20 sets the flag and 21 does nothing.
		if (GameDefaultData.Data._reviewStage == _newCampaignClearNum)
			_isReviewAlarm								= true;
	}
		
	public static void								CompleteReviewAlarm()
	{
		_isReviewAlarm									= false;
	}

	public static bool								IsActiveReviewAlarm()
	{
		return										_isReviewAlarm;
	}

	/// <summary>
	/// Records every mail now in MailManager as seen, both in memory and as a comma-joined string
	/// under "&lt;userIndex&gt;_mailInvenIndex". Each index is followed by a separator, so mails 12
	/// and 34 give "12,34,". LoadMailInvenIndexPrefs skips the empty piece that the trailing comma
	/// leaves. The in-memory list is appended to without being cleared first.
	/// </summary>
	public static void								SaveMailInvenIndexPrefs()
	{
		string _separator								= ",";
		string _indexPath								= string.Empty;
		List<MailDataBasic> _mailList					= MailManager.GetMailList();
		for (int i = 0; i < _mailList.Count; i++)
		{
			_mailAllIndexList.Add(_mailList[i].GetIndex());
			_indexPath									+= _mailList[i].GetIndex().ToString() + _separator;
		}

		// Stores the whole string each time, replacing the value stored before; Save then writes
		// PlayerPrefs to disk at once.
		UnityEngine.PlayerPrefs.SetString(UserDataManager.UserData.GetUserIndex().ToString() + "_mailInvenIndex", _indexPath);
		UnityEngine.PlayerPrefs.Save();
	}

	public static void								LoadMailInvenIndexPrefs()
	{
		// GetString returns an empty string when the key is missing, and the check below then
		// returns with the list left unchanged.
		string _indexPath								= UnityEngine.PlayerPrefs.GetString(UserDataManager.UserData.GetUserIndex().ToString() + "_mailInvenIndex");
		if (_indexPath == null || _indexPath == string.Empty)
			return;

		// Example: "12,34," splits into "12", "34" and "", and only 12 and 34 are added. A piece
		// that is not a number makes Convert.ToUInt32 throw, which stops the load with the earlier
		// values already added.
		string[] parseValues							= _indexPath.Split(',');
		for (int i = 0; i < parseValues.Length; i++)
		{
			if (string.IsNullOrEmpty(parseValues[i]) == true)
				continue;

			uint _saveValue								= Convert.ToUInt32(parseValues[i]);
			_mailAllIndexList.Add(_saveValue);
		}
	}

	/// <summary>
	/// A mail is new when neither the Load nor the Save method above has recorded its index. With
	/// an empty list every mail counts as new.
	/// </summary>
	public static bool								IsNewMail(uint _invenIndex)
	{
		if (_mailAllIndexList.Contains(_invenIndex) == true)
			return false;
		else
			return true;
	}

	/// <summary>
	/// 메뉴 NEW 표시 값을  PlayerPrefs로 불러오기
	/// </summary>
	public static void								LoadMenuNewStatePrefs()
	{
		// The key is "<userIndex>_lobbyMenuSate_<_prefsVer>", for example "1234_lobbyMenuSate_1"
		// for version 1. A missing or empty value zeroes all menu states rather than keeping the
		// current ones.
		string _menuState								= UnityEngine.PlayerPrefs.GetString(UserDataManager.UserData.GetUserIndex().ToString() + "_lobbyMenuSate_" + _prefsVer);
		if (_menuState == null || _menuState == string.Empty)
		{
			for (int i = 0; i < _lobbyMenuNewState.Length; i++)
				_lobbyMenuNewState[i]					= 0;
			
			return;
	    }

		string[] parseValues							= _menuState.Split(',');
		// Loops over the array, not over the parsed pieces. A shorter saved string leaves the
		// remaining menus at 0, and extra pieces, such as the empty one after the trailing comma,
		// are ignored. Example: "0,1," sets index 1 to 1 and index 0 and indices 2 onward to 0. A
		// non-numeric piece makes Convert.ToInt32 throw.
		for (int i = 0; i < _lobbyMenuNewState.Length; i++)
		{
			if (i >= parseValues.Length || string.IsNullOrEmpty(parseValues[i]) == true)
				_lobbyMenuNewState[i]					= 0;
			else
				_lobbyMenuNewState[i]					= Convert.ToInt32(parseValues[i]);
		}
	}

	/// <summary>
	/// 캠페인 새로운 챕터 해금 표시 값을 PlayerPrefs로 불러오기
	/// </summary>
	public static void								LoadCampaignStageNew(int _season)
	{
		// Reads the stored new-chapter value for the chapter that holds this season's current
		// normal stage. If that stage has no battle data the method returns before the hard value
		// is read, so the hard flag keeps its earlier value.
		int currentStageNumber							= UserCampaignManager.GetStageNumber(_season, (int)StageLevelValue.SLV_NORMAL);
		CampaignModeBattleBasic basic					= CampaignModeData.Data(_season).GetCampaignBattleBasicByNumber(currentStageNumber);
		if (basic == null)
			return;

		int chapterIndex								= basic._chapterIndex;
		// Key example: user 1234, season 1, chapter 3 gives "1234_campaignNew__13", and season 0
		// gives "1234_campaignNew_3". GetInt returns 0 for a missing key, which reads as not set.
		string key										= UserDataManager.UserData.GetUserIndex() + "_campaignNew_" + ((_season != 0) ? "_" + _season : "") + chapterIndex;
		_campaignStageNewMode[_season]					= UnityEngine.PlayerPrefs.GetInt(key);

		currentStageNumber								= UserCampaignManager.GetStageNumber(_season, (int)StageLevelValue.SLV_HARD);
		basic											= CampaignModeData.Data(_season).GetCampaignBattleBasicByNumber(currentStageNumber);
		if (basic != null)
		{
			chapterIndex								= basic._chapterIndex;
			// The hard key adds "Hard" after the prefix, for example "1234_campaignNew_Hard_13"
			// for season 1, chapter 3.
			key											= UserDataManager.UserData.GetUserIndex() + "_campaignNew_Hard" + ((_season != 0) ? "_" + _season : "") + chapterIndex;
			_campaignStageNewModeHard[_season]			= UnityEngine.PlayerPrefs.GetInt(key);
		}
	}

	/// <summary>
	/// 게임 들어 갈 때 마다 마지막 스테이지(해금된) 줄 세이브를 안하므로 첫 번째 스테이지는 체크 하고 저장해 줌
	/// </summary>
	/// <param name="_season"></param>
	public static void								CheckCampaignStageNew(int _season)
	{
		// Looks up the current stage on whichever level, normal or hard, was played last. The
		// method continues only when that stage is the first stage of its chapter.
		CampaignModeBattleBasic basic					= CampaignModeData.Data(_season).GetCampaignBattleBasicByNumber(UserCampaignManager.GetStageNumber(_season, UserCampaignManager.GetLastPlayStageLevel(_season)));
		if (basic == null)
			return;

		// 다음 챕터에 대한 체크임
		int stageNumber									= CampaignModeData.Data(_season).GetChapterStageNumberByBasic(basic);
		if (stageNumber != 1)
			return;
		
		// 첫번째 해금 스테이지 도달할 경우 이미 설정 인지
		if (UserCampaignManager.GetLastPlayStageLevel(_season) == (int)StageLevelValue.SLV_NORMAL)
		{
			// A non-zero value means this chapter's notice was already raised (2) or already seen
			// (1), so nothing is rewritten.
			if (_campaignStageNewMode[_season] != 0)
				return;
		}
		else
		{
			if (_campaignStageNewModeHard[_season] != 0)
				return;
		}
		
		CampaignModeChapterBasic chapterBasic			= CampaignModeData.Data(_season).GetChapterBasicbyIndex(basic._chapterIndex);
		int lockLevel									= UserCampaignManager.LockLevel( chapterBasic);					// 잠금 레벨
		// Nothing is set or saved when the chapter's lock level differs from the level played
		// last.
		if (lockLevel == UserCampaignManager.GetLastPlayStageLevel(_season))																// 정말 해금인지 이전 스테이지인지 검사
		{
			if (UserCampaignManager.GetLastPlayStageLevel(_season) == (int)StageLevelValue.SLV_NORMAL)
				_campaignStageNewMode[_season]			= 2;
			else
				_campaignStageNewModeHard[_season]		= 2;

			// Saves 2 under the same per-season, per-chapter key that LoadCampaignStageNew reads,
			// so the notice survives a restart until SetCampaignStageOld writes 1 over it.
			int chapterIndex							= basic._chapterIndex;					// 챕터 인덱스
			string key									= string.Empty;
			if (UserCampaignManager.GetLastPlayStageLevel(_season) == (int)StageLevelValue.SLV_NORMAL)
			{
				key										= UserDataManager.UserData.GetUserIndex() + "_campaignNew_" + ((_season != 0) ? "_" + _season : "") + chapterIndex;
				UnityEngine.PlayerPrefs.SetInt(key, _campaignStageNewMode[_season]);
			}
			else
			{
				key										= UserDataManager.UserData.GetUserIndex() + "_campaignNew_Hard" + ((_season != 0) ? "_" + _season : "") + chapterIndex;
				UnityEngine.PlayerPrefs.SetInt(key, _campaignStageNewModeHard[_season]);
			}
			UnityEngine.PlayerPrefs.Save();
		}

		return;
	}

	/// <summary>
	/// 이미 확인한 스테이지로 강제 설정
	/// </summary>
	public static void SetCampaignStageOld(int _season, StageLevelValue _level)
	{
		// 플레이 스테이지의 챕터 인덱스 확인 해서 저장
		if (_level == StageLevelValue.SLV_NORMAL)
			_campaignStageNewMode[_season]					= 1;
		else
			_campaignStageNewModeHard[_season]				= 1;

		int currentStageNumber							= UserCampaignManager.GetStageNumber(_season, (int)_level);
		CampaignModeBattleBasic basic					= CampaignModeData.Data(_season).GetCampaignBattleBasicByNumber(currentStageNumber);
		// When the current stage has no battle data, only the in-memory flag set above changes and
		// nothing is saved.
		if (basic != null)
		{
			int chapterIndex							= basic._chapterIndex;
			string key									= string.Empty;
			if (UserCampaignManager.GetLastPlayStageLevel(_season) == (int)StageLevelValue.SLV_NORMAL)
			{
				key										= UserDataManager.UserData.GetUserIndex() + "_campaignNew_" + ((_season != 0) ? "_" + _season : "") + chapterIndex;
				UnityEngine.PlayerPrefs.SetInt(key, _campaignStageNewMode[_season]);
			}
			else
			{
				key										= UserDataManager.UserData.GetUserIndex() + "_campaignNew_Hard" + ((_season != 0) ? "_" + _season : "") + chapterIndex;
				UnityEngine.PlayerPrefs.SetInt(key, _campaignStageNewModeHard[_season]);
			}
			UnityEngine.PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// 해당 캠페인 스테이지가 다음 스테이지 인지 확인
	/// </summary>
	public static bool								IsCampaignStageNew(int _season, int _chapterIndex, StageLevelValue _level)
	{
		// Returns true only when the current stage on _level is stage 1 of its chapter, that
		// chapter is _chapterIndex, and the flag for that level is 2. Example: the current normal
		// stage is the first of chapter 4 and the flag is 2; asking for chapter 4 gives true, and
		// chapter 3 gives false.
		CampaignModeBattleBasic basic					= CampaignModeData.Data(_season).GetCampaignBattleBasicByNumber(UserCampaignManager.GetStageNumber(_season, (int)_level));
		if (basic == null)
			return false;

		// 다음 챕터에 대한 체크임
		int stageNumber									= CampaignModeData.Data(_season).GetChapterStageNumberByBasic(basic);
		// After this check, _chapterIndex must match the stage's chapter. A _level whose value is
		// 0 reads the normal array, and any other value reads the hard array.
		if (stageNumber != 1)
			return false;

		// 일반 / 에픽 / 레이드 적용 인덱스 확인
		if (_chapterIndex != basic._chapterIndex)
			return false;

		// 일반 전용인지 에픽 전용인지 확인
		if (_level == 0)
			return _campaignStageNewMode[_season] == 2 ? true : false;
		else
			return _campaignStageNewModeHard[_season] == 2 ? true : false;
	}

	/// <summary>
	/// 메뉴 NEW 표시 값을  PlayerPrefs로 부터 저장
	/// </summary>
	private static void								SaveMenuNewStatePrefs()
	{
		// Writes every menu state, each followed by a comma, so 17 values give a string like
		// "0,1,0,...,0," under the key that LoadMenuNewStatePrefs reads. The same string is also
		// logged.
		string _separator								= ",";
		string _menuPath								= string.Empty;
		for (int i = 0; i < _lobbyMenuNewState.Length; i++)
			_menuPath									+= _lobbyMenuNewState[i].ToString() + _separator;
		
		UnityEngine.PlayerPrefs.SetString(UserDataManager.UserData.GetUserIndex().ToString() + "_lobbyMenuSate_" + _prefsVer, _menuPath);
		UnityEngine.PlayerPrefs.Save();
        
		GameUtil.Log("_lobbyMenuSate_" + _menuPath);
	}

	/// <summary>
	/// 메뉴 NEW 표시 변경
	/// </summary>
	public static void SetNewOpenState(LobbyButtonType _type, int _value)
	{
		// Saves only when the value actually changes, so repeated calls with the same value do not
		// rewrite PlayerPrefs.
		if (_lobbyMenuNewState[(int)_type] != _value)
		{
			_lobbyMenuNewState[(int)_type]				= _value;
			SaveMenuNewStatePrefs();
		}
	}

	/// <summary>
	/// DC 버튼 statemachine 처리 분리
	/// 신규 추가 메뉴 인지
	/// </summary>
	public static bool IsNewOpenMenu(LobbyButtonType _type)
	{
		// Season 0 stage number that every unlock limit below is compared with. A menu is never
		// reported new while its limit is at or above this number. Example: with
		// _pvpLimitCampaignStage 10, stage 10 gives false for LBT_PVP, and stage 11 falls through
		// to the stored state.
		int _currentCampaignStageNumber					= UserCampaignManager.GetStageNumber(0);

		switch (_type)
		{
			case LobbyButtonType.LBT_CHARINVENTORY:
			case LobbyButtonType.LBT_RUNE:
				// Inventory and rune share one limit, as do the five shop-related buttons and the
				// three time-limited buttons below.
				if (UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage >= _currentCampaignStageNumber)
					return false;
				break;
			case LobbyButtonType.LBT_CHALLENGE:
				if (UIBanData.GetUiBanBaicList()._challengeLimitCampaignStage >= _currentCampaignStageNumber)
					return false;
				break;
			case LobbyButtonType.LBT_PVP:
				if (UIBanData.GetUiBanBaicList()._pvpLimitCampaignStage >= _currentCampaignStageNumber)
					return false;
				break;
			case LobbyButtonType.LBT_SCOUT_SHOP:
			case LobbyButtonType.LBT_MISSION:
			case LobbyButtonType.LBT_MAIL:
			case LobbyButtonType.LBT_FRIEND:
			case LobbyButtonType.LBT_NORMAL_SHOP:
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return false;
				break;

			case LobbyButtonType.LBT_TERM_PACKAGE:
			case LobbyButtonType.LBT_ROULETTE:
			case LobbyButtonType.LBT_HOTDEAL:
				if (UIBanData.GetUiBanBaicList()._hotDealLimitCampaignStage >= _currentCampaignStageNumber)
					return false;
				break;
			case LobbyButtonType.LBT_CAMPAIGN:
				// The campaign button also needs campaign data 1 to report an open season other
				// than 0 and its stage limit to be below the current stage.
				if (CampaignModeData.Data(1).GetOpenSeason() == 0)
					return false;
				if (CampaignModeData.Data(1).GetStageLimit() >= _currentCampaignStageNumber)
					return false;
				break;
		}
		// Button types without a case here skip the gating. Only the stored value 1 counts as new.
		return _lobbyMenuNewState[(int)_type] == 1 ? true : false;
	}

	/// <summary>
	/// Maps each issue to its marker kind and returns the distinct kinds as ints in first-seen
	/// order, skipping a result of -1. Example: two issues that both map to IAOT_DOT give a
	/// one-element list.
	/// </summary>
	public static List<int>							IssueActiveTypeList(IssueType[] _list)
	{
		List<int>									_retList	= new List<int>();

		int i = 0, _count = _list.Length;
		for (; i < _count ; i += 1)
		{
			int _findType							= (int)IssueActiveObjectTypeByIssueType(_list[i]);
			if (_findType == -1)
				continue;

			if (_retList.Contains(_findType) == true)
				continue;
			else
				_retList.Add(_findType);
		}
		
		return _retList;
	}

	/// <summary>
	/// Most cases first check an unlock gate, where a limit at or above the season 0 stage number
	/// gives NONE, and then the live condition from their manager. A case whose condition fails
	/// breaks out to the NONE at the end. Cases without a gate, such as IT_NEW_BATTLE_CHAR, report
	/// as soon as their condition holds, and issue types with no case also give NONE.
	/// </summary>
	public static IssueActiveObjectType				IssueActiveObjectTypeByIssueType(IssueType _type)
	{
		int _currentCampaignStageNumber					= UserCampaignManager.GetStageNumber(0);

		switch (_type)
		{
			case IssueType.IT_NEW_CHAR:														// 새로운 영웅 아이콘
				if (UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (CharInvenManager.GetInvenNewCount() > 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_NEW_BATTLE_CHAR:												// 새로운 전투 영웅 아이콘
				if (CharInvenManager.GetInvenNewCountByBattle() > 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_CHAR_COMBINATION:												// 영웅 조합 화살표 + 1
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (CharCombinationData.IsCombinationAble(true) == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_CHAR_COMBINATION_RESOUECE:									// 영웅 조합 화살표 + 1
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (CharCombinationData.IsCombinationAble(false) == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_DAY_MISSION_REWARD:											// 일일 미션 획득 가능 깜빡임
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (MissionManager.GetClearCount(0) > 0)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_ACHIEVEMENT_MISSION_REWARD:									// 업적 미션 획득 가능 깜빡임
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (MissionManager.GetClearCount(1) > 0)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_WEEK_MISSION_REWARD:											// 주간 미션 획득 가능 깜빡임
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (MissionManager.GetClearCount(4) > 0)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_SPECIAL_MISSION_CLEAR:
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (MissionManager.IsSpecialMissionClear() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_NEW_ADD_FRIEND:
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (FriendManager.GetNewFriendCount() > 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_OTHER_REQUEST_FRIEND:
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (FriendManager.GetRequestFriendsList().Count > 0)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_MAIL:
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (MailManager.GetMailList().Count > 0)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_ARCHIVE:														// 아이템 인벤 가능
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				// Equipment is checked before materials; either one being non-empty is enough for
				// a dot.
				if (ItemInvenManager.GetCount(InvenType.INVEN_EQUIP) > 0)					// 장비 인벤
					return IssueActiveObjectType.IAOT_DOT;
				if (ItemInvenManager.GetCountResourceUseType() > 0)							// 재료 인벤
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_ARCHIVE_NEW_ACTIVE_RESOURCE:									// 아이템 인벤 NEW
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				// The counts of new active resources and new random boxes are summed, so a new
				// item in either one shows NEW.
				if (ItemInvenManager.GetActiveResourcesInvenNewCount() + ItemInvenManager.GetRandomBoxInvenNewCount() > 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_ARENA_OPEN:													// 아레나 열림
				// The arena cases gate on the arena's own limit rather than on the UI ban list.
				if (ArenaBattleInfoData.Info.GetArenaLimitCampaignStage() >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (ArenaManager.GetArenaPhaseInfo().IsArenaOpen())
					return IssueActiveObjectType.IAOT_TIME_OPEN;
				break;
			case IssueType.IT_NEW_RUNE_MODE_STAGE:											// 새로운 룬 던전 스테이지 도달
				if (UIBanData.GetUiBanBaicList()._challengeLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (SpecialModeManager.IsSpecialModeNewStageByType(SpecialModeType.SMT_RUNE) == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_NEW_GROWTH_MODE_STAGE:										// 새로운 육성 던전 스테이지 도달
				// Growth and event stages gate on the minimum unlock stage of their own mode type.
				if (SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_GROWTH) >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (SpecialModeManager.IsSpecialModeNewStageByType(SpecialModeType.SMT_GROWTH) == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_NEW_EVENT_MODE_STAGE:											// 새로운 이벤트 던전 스테이지 도달
				if (SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_EVENT) >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (SpecialModeManager.IsSpecialModeNewStageByType(SpecialModeType.SMT_EVENT) == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_EVENT_MODE_OPEN:												// 이벤트 던전 OPEN
				if (SpecialModeData.GetSpecialModeMinLimitCampaignStage(SpecialModeType.SMT_EVENT) >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (EventDateManager.GetEventCountByEventType(EventType.ET_MODE, -1) > 0)
					return IssueActiveObjectType.IAOT_TIME_OPEN;
				break;
			case IssueType.IT_TIME_RETENTION:												// 시간 보상
				if (UIBanData.GetUiBanBaicList()._userEventLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				// A dot shows only when the retention count is above 0 and the remaining seconds
				// are exactly 0.
				if (UserDataManager.DailyData.GetTimeRetentionCount() > 0)
				{
					if (UserDataManager.DailyData.GetTimeRetentionRemainSeconds() == 0)
						return IssueActiveObjectType.IAOT_DOT;
				}
				break;
			case IssueType.IT_ITEM_LEADERFRAME:												// 리더 프레임 + 획득
				if (ItemInvenManager.GetFrameInvenNewCount() > 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_NEW_RUNE:														// 새로운 장비 아이템
				if (UIBanData.GetUiBanBaicList()._charInvenLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (EquipInvenManager.GetInvenNewCount() > 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_NEW_MAIL:														// 새로운 메일
				if (UIBanData.GetUiBanBaicList()._shopLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (MailManager.GetNewMailCount() > 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_DUEL_WEEK_REWARD:												// 결투 승급 보상
				if (DuelModeData.GetData()._duelPlayLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				// The dot shows while the weekly reward state equals DES_NONE.
				if (DuelModeManager.GetWeekRewardAcquire() == (int)DuelEventState.DES_NONE)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_LEVELUP_PACKAGE_REWARD1:										// 레벨업 패키지 무료 보상
				if (FestivalManager.Instance.IsGetReward(FestivalPackageType.FPT_LEVELUP1) == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_LEVELUP_PACKAGE_REWARD2:										// 레벨업 패키지 결재 보상
				if (FestivalManager.Instance.IsGetReward(FestivalPackageType.FPT_LEVELUP2) == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_CHAR_EVENT_MISSION_REWARD:									// 캐릭터 이벤트 미션 보상
				if (FestivalManager.Instance.IsGetReward(FestivalPackageType.FPT_CHAR_EVENT_MISSION) == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_FRIEND_KAKAO_NEW:												// 카카오 친구 신규
				if (UserDataManager.KakaoNewBie == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_NEW_CHAR_SCOUT:												// 새로 받은 영웅 소환권
				if (ItemInvenManager.IsNewCharScout() == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_GUILD_WAITMEMBER:												// 길드 가입 대기 회원
				if (GuildManager.IsGuild() == true && GuildManager.IsWaitMemberIssue() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_TERRITORY_HISTORY_REWARD:										// 수렵기록 보상 수령(팻말) 1 강제 영지 회귀 - 퇴각하기
				if (TerritorialHistoryManager.GetReceivableRewardCount() > 0)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_TERRITORY_RETURN:												// 수렵기록 보상 수령(팻말) 2 강제 영지 회귀 - 퇴각하기
				if (TerritorialManager.IsPossibleReturn() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_ABLE_GUILD_BATTLE:											// 길드전 개최 여부 아이콘 표시 + 1
				if (GuildManager.IsGuild() == true && GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH && GuildWarManager.GetGuildWarGlobalStateType() == GuildWarGlobalStateType.GWST_OPEN)
					return IssueActiveObjectType.IAOT_TIME_OPEN;
				break;
			case IssueType.IT_ABLE_GUILD_BATTLE_MATCH:										// 길드전 개최 여부 + 1 직위가 (부)길드 마스터인 경우만
				if (GuildManager.IsGuild() == true)
				{
					if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER || GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
					{
						// Only a master or sub-master can see this. It also needs at least one day
						// of the season left, the war open globally and matching in the prepare
						// phase.
						if (GameUtil.GetRemainDay(GuildWarManager.GetSeasonRemainSec()) > 0 && GuildWarManager.GetGuildWarGlobalStateType() == GuildWarGlobalStateType.GWST_OPEN && GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_PREPARE)
							return IssueActiveObjectType.IAOT_TIME_OPEN;
					}
				}
				break;
			case IssueType.IT_EVENT_SCOUT_RATE_UP:											// 영웅 추천 이벤트 발생
				if (EventDateManager.GetEventCountByEventType(EventType.ET_SCOUT, (int)ScoutModeType.SMT_HERO_RECOMMEND) > 0)
					return IssueActiveObjectType.IAOT_TIME_OPEN;
				break;
			case IssueType.IT_GUILD_REWARD:													// 길드전 결과 보상 획득 여분 + 1
				if (GuildManager.IsGuild() == true && GuildWarManager.GetGuildWarGlobalStateType() == GuildWarGlobalStateType.GWST_OPEN)
				{
					// Either reward not yet received, the match reward or the season reward, is
					// enough for a dot.
					if (GuildWarManager.GetGuildwarRewardState() != GuildWarRewardState.GWRS_RECEIVE || GuildWarManager.GetGuildwarSeasonRewardState() != GuildWarRewardState.GWRS_RECEIVE)
						return IssueActiveObjectType.IAOT_DOT;
				}
				break;
			case IssueType.IT_GUILD_ABLE_ATTENDANCE:										// 길드 출석 여부 + 1
				if (GuildManager.IsGuild() == true && GuildManager.IsAbleAttendanceIssue())
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_GUILD_ABLE_ATTENDANCE_REWARD:									// 길드 출석 보상 여부 + 1
				if (GuildManager.IsGuild() == true && GuildManager.IsAbleAttendanceIssue())
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_GUILD_CHANGE_NOTI:											// 길드 공지 변경 여부 아이콘 표시(NEW)
				if (GuildManager.IsGuild() == true && GuildManager.IsNewNotiIssue())
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_GUILD_INVITATION:												// 길드 초대
				if (GuildManager.IsGuild() == false && GuildManager.GetInvitationGuildList().Count != 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_NOTICE_NEW:													// 새로운 공지
				if (NoticeManager.IsNewNotice())
					return IssueActiveObjectType.IAOT_NEW;
				break;
        	case IssueType.IT_WORLDBOSS_MODE_OPEN:											// 월드보스 오픈
				// While the mode is open, a user whose CurrentGroup is 0 always sees it; any other
				// user sees it only while DailyPlayCount is above 0.
				if (WorldBossManager.IsModeOpen() == true)
				{
					if (WorldBossManager.UserInfo.CurrentGroup == 0)
						return IssueActiveObjectType.IAOT_TIME_OPEN;

					if (WorldBossManager.UserInfo.DailyPlayCount > 0)
						return IssueActiveObjectType.IAOT_TIME_OPEN;
				}
				break;
			case IssueType.IT_DAY_MEMORY_PACKAGE_FREE_REWARD:								// 각인 패키지 무료 보상 획득 가능
				if (PackageManager.IsGetReward(FestivalPackageType.FPT_DAY_MEMORY) == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_COSTUME_SHOP_BUY:												// 보스 의상 판매 이벤트
				if (CostumeData.GetCostumeEventRemainSec() > 0)
					return IssueActiveObjectType.IAOT_TIME_OPEN;
				break;
			case IssueType.IT_NEWSTAR_DUEL_WEEK_REWARD:										// 뉴스타 결투 승급 보상
				if (NewStarDuelData.GetData()._newStarDuelPlayLimitCampaignStage >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (NewStarDuelManager.UserInfo.WeekRewardAcquire == (int)NothingOpenReward.NS_NONE_REWARD)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_NEWSTAR_DUEL_BAN_CHAR:										// 뉴스타결투 밴 영웅 보유
				// Scans the owner's battle characters and shows a dot for the first one that
				// NewStarDuelManager reports as banned. Entries without a character are skipped,
				// and a null list gives NONE.
				List<BattleCharData> _thisTeams				= BattlePlayManager.GetOwnerBattleCharList();
				if (_thisTeams != null)
				{
					for (int i = 0, k = _thisTeams.Count; i < k; i += 1)
					{
						if (_thisTeams[i].GetChar() == null)
							continue;

						if (NewStarDuelManager.CheckBanChar(_thisTeams[i].GetChar().GetUniqueCode()) == true)
							return IssueActiveObjectType.IAOT_DOT;
					}
				}
				break;
			case IssueType.IT_UPDATE_EVENT_NOTICE:											// 이벤트 공지 새로운 거 도착
				if (UpdateEventNoticeData.IsNewUpdateEventNotice() == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_PARTY_RAID_REWARD:											// 파티 레이드 처치 보상
				if (PartyRaidManager.IsGetReward() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_LOBBY_CHARINVEN_BUTTON:										// 로비 인벤토리 버튼 이슈 판별(승급 / 진군 이슈)
				// Reads the stored awaken and evolution flags, so its answer depends on
				// UpdateAbleToGrowCount having computed them.
				if (IsCheckLobbyCharButtonActive() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_NEW_SOUL_ITEM:												// 새로운 영혼아이템 아이콘
				if (SoulItemInvenManager.GetInvenNewCount() > 0)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_LOBBY_CHALLENGE_BACKGROUND_BATTLE:							// 로비 - 도전하기 선택 - 배경전투 존재
				if (BackgroundBattleManager.Instance.IsLiveBackgroundBattle() == true)
					return IssueActiveObjectType.IAOT_BACKGROUND;
				break;
			case IssueType.IT_LOBBY_CHALLENGE_BACKGROUND_BATTLE_ISSUE:						// 로비 - 도전하기 선택 - 보상 수령
				if (BackgroundBattleManager.Instance.IsEndTypeBackgoundBattleByReward() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;		
			case IssueType.IT_GUILD_POST_NEW:												// 길드 게시물 새글 도착
				if (GuildPostsManager.IsNewPost() == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;		
			case IssueType.IT_RECOVERY_REWARD:												// 캠페인 회수 이벤트 오픈
				if (EventDateManager.IsRecoveryEvent() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;		
			case IssueType.IT_WORLD_BOSS_LOBBY_POINT_REFRESH:								// 세계월드 땅치기 보상 젤리 5분마다 갱신 이슈 (수동 오픈)
				if (WorldBossData.IsCheckRewardAble() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;				
			case IssueType.IT_ARENA_TOURNAMENT_CHEER:										// 투기장 토너먼트 응원 가능
				if (ArenaBattleInfoData.Info.GetArenaLimitCampaignStage() >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (ArenaTournamentManager.IsCheerPossible() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;	
			case IssueType.IT_ARENA_TOURNAMENT_CHEER_COMPLETE_REWARD:						// 투기장 토너먼트 응원 선택완료 보상
				if (ArenaBattleInfoData.Info.GetArenaLimitCampaignStage() >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (ArenaTournamentManager.IsCheerCompleteGetReward() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;	
			case IssueType.IT_ARENA_TOURNAMENT_CHEER_HIT_REWARD:							// 투기장 토너먼트 응원 적중보상
				if (ArenaBattleInfoData.Info.GetArenaLimitCampaignStage() >= _currentCampaignStageNumber)
					return IssueActiveObjectType.NONE;

				if (ArenaTournamentManager.IsExistTournamentCheerHitReward == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;	
			case IssueType.IT_INGAME_ALARM:													// 인 게임 공지가 존재해 새로운 아이콘
				if (ChannelManager.instance.IsInGameAlarmNew() == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;
			case IssueType.IT_COLLECTION_REWARD:											// 업적 보드 이슈
				if (CharInvenManager.IsCollectionReward() == true)
					return IssueActiveObjectType.IAOT_DOT;					
				break;
			case IssueType.IT_COLLECTION_NEW_STORY:											// 업적 스토리 NEW 이슈
				if (SubStoryData.IsNewSubStory() == true)
					return IssueActiveObjectType.IAOT_DOT;
				break;
			case IssueType.IT_BATTLE_HISTORY_NEW:											// 수렵기록 NEW 이슈
				if (BattleHistoryManager.IsHistoryNew() == true)
					return IssueActiveObjectType.IAOT_NEW;
				break;
		}

		return IssueActiveObjectType.NONE;
	}

	public static void								AllClearNewState(IssueType[] _list)
	{
		// Clears each issue in list order; an issue listed twice is cleared twice.
		int i = 0, _count = _list.Length;
		for (; i < _count ; i += 1)
			ClearNewState(_list[i]);
	}
	
	public static void								ClearNewState(IssueType _issueType)
	{
		// Most cases first check whether there is anything to clear, so an already empty source
		// causes no work. IT_NEW_RUNE, IT_NEW_MAIL and the guild notice and wait-member cases
		// clear without checking. Issue types without a case do nothing.
		switch (_issueType)
		{
			case IssueType.IT_NEW_CHAR:														// 새로운 영웅 아이콘
				if (CharInvenManager.GetInvenNewCount() > 0)
					CharInvenManager.CharInvenNewStateClear();
				break;
			case IssueType.IT_NEW_SOUL_ITEM:												// 새로운 영혼 아이템 아이콘
				if (SoulItemInvenManager.GetInvenNewCount() > 0)
					SoulItemInvenManager.SoulItemInvenNewStateClear();
				break;
			case IssueType.IT_NEW_BATTLE_CHAR:												// 새로운 전투 영웅 아이콘
				if (CharInvenManager.GetInvenNewCountByBattle() > 0)
					CharInvenManager.CharInvenNewStateClearByBattle();
				break;
			case IssueType.IT_NEW_ADD_FRIEND:												// 친구 탭
				if (FriendManager.GetNewFriendCount() > 0)
					FriendManager.AllClearFriendNewState();
				break;
			case IssueType.IT_OTHER_REQUEST_FRIEND:
				if (FriendManager.GetRequestFriendsList().Count <= 0)
					FriendManager.AllClearRequestFriendNewState();
				break;
			case IssueType.IT_NEW_RUNE_MODE_STAGE:											// 새로운 룬 던전 스테이지 도달
				if (SpecialModeManager.IsSpecialModeNewStageByType(SpecialModeType.SMT_RUNE) == true)
					SpecialModeManager.SetNewStageSpecialMode(SpecialModeType.SMT_RUNE, 0);
				break;
			case IssueType.IT_NEW_GROWTH_MODE_STAGE:										// 새로운 육성 던전 스테이지 도달
				if (SpecialModeManager.IsSpecialModeNewStageByType(SpecialModeType.SMT_GROWTH) == true)
					SpecialModeManager.SetNewStageSpecialMode(SpecialModeType.SMT_GROWTH, 0);
				break;
			case IssueType.IT_NEW_EVENT_MODE_STAGE:											// 새로운 이벤트 던전 스테이지 도달
				if (SpecialModeManager.IsSpecialModeNewStageByType(SpecialModeType.SMT_EVENT) == true)
					SpecialModeManager.SetNewStageSpecialMode(SpecialModeType.SMT_EVENT, 0);
				break;
			case IssueType.IT_ITEM_LEADERFRAME:
				if (ItemInvenManager.GetFrameInvenNewCount() > 0)
					ItemInvenManager.ClearInvenItemState((uint)InvenType.INVEN_ITEM, ItemProto.ITEM_TYPE_FRAME, true);
				break;
			case IssueType.IT_NEW_RUNE:														// 새로운 장비 아이템 아이콘
				EquipInvenManager.EquipInvenNewStateClear();
				break;
			case IssueType.IT_ARCHIVE_NEW_ACTIVE_RESOURCE:									// 아이템 인벤 NEW
				// Resource and random-box NEW states are cleared separately, matching the summed
				// check in IssueActiveObjectTypeByIssueType.
				if (ItemInvenManager.GetActiveResourcesInvenNewCount() > 0)
				{
					ItemInvenManager.ClearInvenItemState((uint)InvenType.INVEN_ITEM, ItemProto.ITEM_TYPE_RESOURCE_REINFORCE, false);
					ItemInvenManager.ClearInvenItemState((uint)InvenType.INVEN_ITEM, ItemProto.ITEM_TYPE_RESOURCE_GOLD, false);
					ItemInvenManager.ClearInvenItemState((uint)InvenType.INVEN_ITEM, ItemProto.ITEM_TYPE_RESOURCE_GROWTH, false);
					ItemInvenManager.ClearInvenItemState((uint)InvenType.INVEN_ITEM, ItemProto.ITEM_TYPE_RESOURCE_ENCHANT, false);
					ItemInvenManager.ClearInvenItemState((uint)InvenType.INVEN_ITEM, ItemProto.ITEM_TYPE_RESOURCE_CHAROBJECT, false);
					ItemInvenManager.ClearInvenItemState((uint)InvenType.INVEN_ITEM, ItemProto.ITEM_TYPE_RESOURCE_ANRY_FRAGMENT, true);
				}

				if (ItemInvenManager.GetRandomBoxInvenNewCount() > 0)
					ItemInvenManager.ClearRandomBoxItemState(true);
				break;
			case IssueType.IT_NEW_MAIL:														// 새로운 메일 아이콘
				// Order matters: mail indices from the current mail list are recorded as seen
				// before the new-mail count is reset, so IsNewMail returns false for these mails
				// afterwards.
				SaveMailInvenIndexPrefs();
				MailManager.ClearNewMailCount();
				break;
			case IssueType.IT_FRIEND_KAKAO_NEW:												// 카카오 친구 신규
				if (UserDataManager.KakaoNewBie == true)
					UserDataManager.KakaoNewBie			= false;
				break;
			case IssueType.IT_NEW_CHAR_SCOUT:												// 새로 받은 영웅 소환권
				if (ItemInvenManager.IsNewCharScout() == true)
					ItemInvenManager.ClearInvenItemState((uint)InvenType.INVEN_ITEM, ItemProto.ITEM_TYPE_CHAR_SCOUT, true);
				break;
			case IssueType.IT_GUILD_CHANGE_NOTI:											// 길드 공지 변경 이슈
				GuildManager.SetNewNotiIssue(false);
				break;
			case IssueType.IT_GUILD_WAITMEMBER:												// 길드 가간 대기 이슈
				GuildManager.SetWaitMemberIssue(false);
				break;
        }
    }

	/// <summary>
	/// 해당 변경 사항 변경되었다 알림
	/// </summary>
	public static void					UpdateAbleToGrowCount(UpdateAbleToGrowCountData _data)
	{
		// Refreshes the cache first, because GetTargetCharList returns or searches it and the
		// evolution and skill-up checks count material characters in it.
		_charInven									= CharInvenManager.GetAllInvenList();
		List<CharInvenBasic> _updateList			= null;

		// Each update type chooses how targets are picked and which flags are recomputed. Every
		// case except the soul item and skill transmission updates also rebuilds the combination
		// list. Unlisted types only refresh the cache.
		switch (_data._type)
		{
			case IssueUpdateType.IUT_DECK_CHANGE:
			case IssueUpdateType.IUT_CHAR_STATE_UPDATE:			// 캐릭터 Component State 변경 (Lock, Battle)
				_updateList							= GetTargetCharList(_data.GetCharList(), IssueManagerFindType.STAR_UNIQUE);

				UpdateCharSkillUpCount(_data._state, _updateList);
				UpdateCharEvolutionCount(_data._state, _updateList);
				CharCombinationData.UpdateAbleCombinationList();
				break;
			case IssueUpdateType.IUT_CHAR_MAX_LEVEL:			// 캐릭터 맥스 레벨
				_updateList							= GetTargetCharList(_data.GetCharList(), IssueManagerFindType.STAR_NONE);

				UpdataCharAwakenCount(_data._state, _updateList);
				UpdateCharEvolutionCount(_data._state, _updateList);
				CharCombinationData.UpdateAbleCombinationList();
				break;
			case IssueUpdateType.IUT_RESOURCE_UPDATE:			// 재료 업데이트
				// Only the awaken flags are recomputed here, on characters matched by inventory
				// index alone.
				UpdataCharAwakenCount(_data._state, GetTargetCharList(_data.GetCharList(), IssueManagerFindType.NONE));

				CharCombinationData.UpdateAbleCombinationList();
				break;
			case IssueUpdateType.IUT_CHAR_UPDATE:
				_updateList							= GetTargetCharList(_data.GetCharList(), IssueManagerFindType.TOTAL);

				UpdataCharAwakenCount(_data._state, _updateList);
				UpdateCharEvolutionCount(_data._state, _updateList);
				UpdateCharSoulItemCount(_data._state, _updateList);

				// Skill up is recomputed on a second, narrower list that matches only by unique
				// code, while the other three flags use the wider TOTAL match.
				_updateList							= GetTargetCharList(_data.GetCharList(), IssueManagerFindType.UNIQUE);
				UpdateCharSkillUpCount(_data._state, _updateList);

				CharCombinationData.UpdateAbleCombinationList();
				break;
			case IssueUpdateType.IUT_SOUL_ITEM_UPDATE:			// 소울 아이템 업데이트
				_updateList							= GetTargetCharList(_data.GetCharList(), IssueManagerFindType.UNIQUE);
				UpdateCharSoulItemCount(_data._state, _updateList);
				break;
			case IssueUpdateType.IUT_SKILL_TRANSMISSION:		// 스킬 전승
				_updateList							= GetTargetCharList(_data.GetCharList(), IssueManagerFindType.UNIQUE);
				UpdateCharSkillUpCount(_data._state, _updateList);
				break;
		}
	}

	/// <summary>
	/// 호출하는 곳의 타입에 따라서 검색 방식을 달라져야 함
	/// </summary>
	private static List<CharInvenBasic>	GetTargetCharList(List<IssueProcCharData> _list, IssueManagerFindType _ty)
	{
		// A null list returns the whole cached inventory. The same happens when nothing matches,
		// so a non-empty inventory always yields a non-empty list, and then every character is
		// updated.
		if (_list == null)
			return _charInven;

		List<CharInvenBasic>							_retList		= new List<CharInvenBasic>();

		if (_list != null)
		{
			for (int i = 0, _count = _list.Count; i < _count; i++)
			{
				List<CharInvenBasic>					_invenList		= null;
			
				// Match rules per find type: NONE matches by inventory index, UNIQUE by unique
				// code, STAR_NONE by index or star, STAR_UNIQUE by star or unique code, and TOTAL
				// by any of the three. Example: one entry with star 5, unique code 100 and index
				// 7, under STAR_UNIQUE, collects every 5-star character and every character with
				// unique code 100.
				switch (_ty)
				{
					case IssueManagerFindType.NONE:
						{
							// 인벤 인덱스가 없는 항목 스킵
							IssueProcCharData _issueData			= _list[i];
							if (_issueData.GetInvenIndex() == 0)
								continue;

							// Find returns null when no inventory entry has this index, and that
							// entry is skipped.
							CharInvenBasic _invenData				= _charInven.Find(r => r.GetIndex() == _list[i].GetInvenIndex());
							if (_invenData != null)
								_retList.Add(_invenData);
						}
						break;
					case IssueManagerFindType.UNIQUE:
						// FindAll gives an empty list when no copy matches, and the check after
						// the switch skips it.
						_invenList								= _charInven.FindAll(r => r.GetUniqueCode() == _list[i].GetUniqueCode());
						break;
					case IssueManagerFindType.STAR_NONE:
						for (int j = 0, _count2 = _charInven.Count; j < _count2; j += 1)
						{
							CharInvenBasic _invenData			= _charInven[j];
							if (_invenData.GetIndex() == _list[i].GetInvenIndex() || _invenData.GetStar() == _list[i].GetStar())
								_retList.Add(_invenData);
						}
						break;
					case IssueManagerFindType.STAR_UNIQUE:
						for (int j = 0, _count2 = _charInven.Count; j < _count2; j += 1)
						{
							CharInvenBasic _invenData			= _charInven[j];
							if (_invenData.GetStar() == _list[i].GetStar() || _invenData.GetUniqueCode() == _list[i].GetUniqueCode())
								_retList.Add(_invenData);
						}
						break;
					case IssueManagerFindType.TOTAL:
						for (int j = 0, _count2 = _charInven.Count; j < _count2; j += 1)
						{
							CharInvenBasic _invenData			= _charInven[j];
							if (_invenData.GetIndex() == _list[i].GetInvenIndex() || _invenData.GetStar() == _list[i].GetStar() || _invenData.GetUniqueCode() == _list[i].GetUniqueCode())
								_retList.Add(_invenData);
						}
						break;
				}

				if (_invenList == null || _invenList.Count == 0)
					continue;

				_retList.AddRange(_invenList);
			}

			// A character matched by several entries or rules appears once after Distinct, which
			// compares using the type's default equality.
			_retList											= _retList.Distinct().ToList();
		}

		return (_retList.Count == 0) ? _charInven : _retList;
	}

	/// <summary>
	/// 영영 메뉴 중 특정 메뉴가 활성중인지 확인
	/// </summary>
	private static bool					IsCheckLobbyCharButtonActive()
	{
		// Reads only the stored awaken and evolution flags without recomputing them, so the answer
		// is as current as the last UpdateAbleToGrowCount. It stops at the first character with
		// either flag set.
		_charInven										= CharInvenManager.GetAllInvenList();

		// 전 캐릭터 중 변경 가능한 캐릭터 있는지
		for (int i = 0, _count = _charInven.Count; i < _count ; i += 1)
		{
			CharInvenBasic _charInvenBasic				= _charInven[i];

			// 승급 가능 여부
			if (_charInvenBasic.IsAbleAwake() == true)
				return true;

			// 진군 가능 여부
			if (_charInvenBasic.IsAbleEvolution() == true)
				return true;
		}
		
		return false;
	}

	private static void					UpdataCharAwakenCount(IssueUpdateStateType _state, List<CharInvenBasic> _updateList)
	{
		// NONE recomputes every target. MINUS recomputes only targets whose flag is true, so a
		// false flag stays false, and PLUS recomputes only false flags, so a true flag stays true.
		// Use NONE when a change can move the flag either way.
		switch (_state)
		{
			// 전체 캐릭터 갱신
			case IssueUpdateStateType.NONE:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];
					_charInvenBasic.SetAbleAwake(IsAbleCharAwaken(_charInvenBasic));
				}
				break;
			case IssueUpdateStateType.MINUS:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];

					if (_charInvenBasic.IsAbleAwake() == true)
						_charInvenBasic.SetAbleAwake(IsAbleCharAwaken(_charInvenBasic));
				}
				break;
			case IssueUpdateStateType.PLUS:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];

					if (_charInvenBasic.IsAbleAwake() == false)
						_charInvenBasic.SetAbleAwake(IsAbleCharAwaken(_charInvenBasic));
				}
				break;
		}
	}

	/// <summary>
	/// 하나의 캐릭터의 각성 가능여부 판단
	/// </summary>
	private static bool					IsAbleCharAwaken(CharInvenBasic _invenBasic)
	{
		// Needs character data, a non-zero next character code and the awaken grow type, and then
		// at least the listed count of every growth resource. Example: a need of 3 for a code with
		// 2 owned gives false at that entry. An empty resource list gives true.
		if (_invenBasic.GetCharBasic() == null)
			return false;

		if (_invenBasic.GetCharBasic()._nextCharCode == 0)
			return false;

		if (_invenBasic.GetCharBasic()._growType != (int)CharGrowType.CGT_AWAKEN)
			return false;
				
		bool _isEnough										= true;
		List<CharGrowthResource> _resourceList				= _invenBasic.GetCharBasic()._growthInfo.GetGrowthResourceList();
		for (int j = 0; j < _resourceList.Count; j += 1)
		{
			if (ItemInvenManager.GetItemInvenCountByCode(InvenType.INVEN_ITEM, _resourceList[j]._code) < (int)_resourceList[j]._count)
			{
				_isEnough									= false;
				break;
			}
		}

		return _isEnough;
	}

	private static void					UpdateCharEvolutionCount(IssueUpdateStateType _state, List<CharInvenBasic> _updateList)
	{
		// Same state rules as UpdataCharAwakenCount, applied to the evolution flag.
		switch (_state)
		{
			// 전체 캐릭터 갱신
			case IssueUpdateStateType.NONE:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];
					_charInvenBasic.SetAbleEvolution(IsAbleCharEvolution(_charInvenBasic));
				}
				break;
			case IssueUpdateStateType.MINUS:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];

					if (_charInvenBasic.IsAbleEvolution() == true)
						_charInvenBasic.SetAbleEvolution(IsAbleCharEvolution(_charInvenBasic));
				}
				break;
			case IssueUpdateStateType.PLUS:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];

					if (_charInvenBasic.IsAbleEvolution() == false)
						_charInvenBasic.SetAbleEvolution(IsAbleCharEvolution(_charInvenBasic));
				}
				break;
		}
	}

	/// <summary>
	/// 캐릭터 한개의 진군 가능 여부
	/// </summary>
	private static bool					IsAbleCharEvolution(CharInvenBasic _invenBasic)
	{
		// 만렙이 아니면 진군 불가능
		if (_invenBasic.IsMaxLevel() == false)
			return false;

		if (_invenBasic.GetCharBasic() == null)
			return false;

		if (_invenBasic.GetCharBasic().IsEvolutionPossible() == false)
			return false;

		bool _isEnough										= true;

		// 영웅을 재료로 쓰는 진군이면 아이템 재료 대신 재료 영웅 수를 체크
		if (_invenBasic.GetCharBasic()._growthInfo.IsResourceByChar() == true)
		{
			// When characters are the material, this counts other copies that could be used. A
			// copy must not be this character, the leader, locked or in territory, must have the
			// same star, must be usable as material and must not be in a deck. The loop stops once
			// the need is met; for example, with a need of 2 it stops at the second eligible copy.
			// It reads the cached _charInven, which must already be filled.
			int _needCount									= _invenBasic.GetCharBasic()._growthInfo._growResourceCharCount;
			int _enoughCount								= 0;

			for (int i = 0; i < _charInven.Count; i++)
			{
				CharInvenBasic _invenData					= _charInven[i];

				if (_invenData.GetIndex() == _invenBasic.GetIndex())			continue;
				if (_invenData.GetIndex() == UserDataManager.UserData.GetLeaderChar())	continue;
				if (_invenData.IsLock() == true)								continue;
				if (_invenData.IsTerritory() == true)							continue;

				CharBasic _tBasic							= _invenData.GetCharBasic();
				if (_tBasic == null)											continue;
				if (_tBasic._star != _invenBasic.GetCharBasic()._star)			continue;
				if (_tBasic.IsEvolutionStuffPossible() == false)				continue;
				if (CharDeckManager.IsDeckCharCheckByInvenIndex(_invenData.GetIndex()) == true)	continue;

				_enoughCount++;
				if (_needCount <= _enoughCount)
					break;
			}

			if (_needCount > _enoughCount)
				_isEnough = false;
		}
		else
		{
			// Otherwise every growth resource item must be owned in the listed count, as in
			// IsAbleCharAwaken.
			List<CharGrowthResource> _resourceList			= _invenBasic.GetCharBasic()._growthInfo.GetGrowthResourceList();
			for (int j = 0; j < _resourceList.Count; j += 1)
			{
				if (ItemInvenManager.GetItemInvenCountByCode(InvenType.INVEN_ITEM, _resourceList[j]._code) < (int)_resourceList[j]._count)
				{
					_isEnough								= false;
					break;
				}
			}
		}

		return _isEnough;
	}

	private static void					UpdateCharSkillUpCount(IssueUpdateStateType _state, List<CharInvenBasic> _updateList)
	{
		// Same state rules as UpdataCharAwakenCount, applied to the skill-up flag.
		switch (_state)
		{
			case IssueUpdateStateType.NONE:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];
				
					_charInvenBasic.SetAbleSkillup(IsAbleCharSkillup(_charInvenBasic));
				}
				break;
			case IssueUpdateStateType.MINUS:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];

					if (_charInvenBasic.IsAbleSkillup() == true)
						_charInvenBasic.SetAbleSkillup(IsAbleCharSkillup(_charInvenBasic));
				}
				break;
			case IssueUpdateStateType.PLUS:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];

					if (_charInvenBasic.IsAbleSkillup() == false)
						_charInvenBasic.SetAbleSkillup(IsAbleCharSkillup(_charInvenBasic));
				}
				break;
		}
	}

	/// <summary>
	/// True when the character is below max skill level, skill data exists for total skill level
	/// plus one, and the inventory has another copy with the same unique code that can be used.
	/// Example: a total level of 3 looks up the skill code for level 4, and missing skill data
	/// gives false.
	/// </summary>
	private static bool					IsAbleCharSkillup(CharInvenBasic _invenBasic)
	{
		if (_invenBasic.IsMaxSkillLevel() == true)
			return false;

		CharBasic _basic									= _invenBasic.GetCharBasic();
		if (_basic == null)
			return false;

		SkillBasic _charSkillBasic							= SkillInfoData.GetSkillBasicByCode(_basic.GetSkillCode(_invenBasic.GetTotalSkillLevel() + 1));
		if (_charSkillBasic == null)
			return false;

		// A material copy must not be this character, the leader, locked, in territory or at max
		// skill level. It also needs character data, a grow type of 0 or more, and no deck
		// membership. The first copy that passes every check returns true.
		for (int i = 0; i < _charInven.Count; i++)
		{
			CharInvenBasic _invenData						= _charInven[i];

			if (_invenData.GetIndex() == _invenBasic.GetIndex())					continue;
			if (_invenData.GetIndex() == UserDataManager.UserData.GetLeaderChar())	continue;
			if (_invenData.GetUniqueCode() != _invenBasic.GetUniqueCode())			continue;
			if (_invenData.IsLock() == true)										continue;
			if (_invenData.IsTerritory() == true)									continue;
			if (_invenData.IsMaxSkillLevel() == true)								continue;

			CharBasic _charBasic							= _invenData.GetCharBasic();
			if (_charBasic == null)													continue;
			if (_charBasic._growType < 0)											continue;

			if (CharDeckManager.IsDeckCharCheckByInvenIndex(_invenData.GetIndex()) == true)
				continue;
			
			return true;
		}

		return false;
	}

	/// <summary>
	/// 캐릭터의 소울 아이템 장착 브라운 - 영혼석
	/// </summary>
	private static void					UpdateCharSoulItemCount(IssueUpdateStateType _state, List<CharInvenBasic> _updateList)
	{
		// Same state rules as UpdataCharAwakenCount, applied to the soul item flag.
		switch (_state)
		{
			case IssueUpdateStateType.NONE:
				// 캐릭터 window ui
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];
					_charInvenBasic.SetAbleSoulItem(IsUseAbleSoulItemInven(_charInvenBasic));
				}
				break;
			case IssueUpdateStateType.MINUS:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];

					if (_charInvenBasic.IsAbleSoulItem() == true)
						_charInvenBasic.SetAbleSoulItem(IsUseAbleSoulItemInven(_charInvenBasic));
				}
				break;
			case IssueUpdateStateType.PLUS:
				for (int i = 0; i < _updateList.Count; i += 1)
				{
					CharInvenBasic _charInvenBasic		= _updateList[i];

					if (_charInvenBasic.IsAbleSoulItem() == false)
						_charInvenBasic.SetAbleSoulItem(IsUseAbleSoulItemInven(_charInvenBasic));
				}
				break;
		}
	}

	/// <summary>
	/// 캐릭터와 영혼 아이템 장착 가능 여부 판단
	/// </summary>
	private static bool					IsUseAbleSoulItemInven(CharInvenBasic _charInvenBasic)
	{
		SoulItemExtendsData _soulItemData1					= _charInvenBasic.GetSoulItem1();
		// A full code of 0 means the slot is empty. When all three slots are filled, false is
		// returned at once.
		if (_soulItemData1.GetFullCode() != 0)
		{
			SoulItemExtendsData _soulItemData2				= _charInvenBasic.GetSoulItem2();
			if (_soulItemData2.GetFullCode() != 0)
			{
				SoulItemExtendsData _soulItemData3			= _charInvenBasic.GetSoulItem3();
				if (_soulItemData3.GetFullCode() != 0)
					return false;		// 모두 장착중이면 교체 X
			}
		}	

		int _charUniqueCode									= _charInvenBasic.GetUniqueCode();
		List<SoulItemInvenBasic> _soulItemList				= SoulItemInvenManager.GetSoulItemSortItemList();

		// Looks for an owned soul item made for this character whose slot on the character is
		// still empty. Example: slot 1 filled, slot 2 empty and an item for slot 2 gives true,
		// while an item for slot 1 is passed over.
		for (int i = 0, _count = _soulItemList.Count; i < _count; i += 1)
		{
			SoulItemInvenBasic _soulItemInvenBasic			= _soulItemList[i];
			if (_soulItemInvenBasic.GetBasic()._charUniqueCode != _charUniqueCode)
				continue;

			// A continue inside this switch moves the for loop on to the next item, so items for
			// filled slots and unknown slot values are skipped. Only a break out of the switch
			// reaches the return below.
			switch((SoulItemSlotState)_soulItemInvenBasic.GetBasic()._slot)
			{
				case SoulItemSlotState.SISS_SLOT1:
					SoulItemExtendsData _soulItemData		= _charInvenBasic.GetSoulItem1();
					if (_soulItemData.GetFullCode() != 0)
						continue;
					break;
				case SoulItemSlotState.SISS_SLOT2:
					_soulItemData							= _charInvenBasic.GetSoulItem2();
					if (_soulItemData.GetFullCode() != 0)
						continue;
					break;
				case SoulItemSlotState.SISS_SLOT3:
					_soulItemData							= _charInvenBasic.GetSoulItem3();
					if (_soulItemData.GetFullCode() != 0)
						continue;
					break;
				default:
					continue;
			}

			// 장착 착용한 캐릭터(더트 칠 버튼 표시), 착용 안한 영혼 아이템이 인벤에 존재함
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// 특정 조건의 메뉴 해금 지점에 도달한 경우 뉴 표시
	/// </summary>
	public static void							UpdateLobbyMenuNewOpenState()
	{
		// Marks menus as new only while the current season 0 stage equals their unlock limit, not
		// at later stages. Example: with _shopLimitCampaignStage 5, being at stage 5 sets the five
		// shop-related buttons to 1, and stage 6 sets nothing.
		UiBanBasicList _bankBasicList		= UIBanData.GetUiBanBaicList();
		int _currentCampaignStageNumber		= UserCampaignManager.GetStageNumber(0);
		bool _forceSave						= false;

		// 투기장 or 대결투
		if (ArenaBattleInfoData.Info.GetArenaLimitCampaignStage() == _currentCampaignStageNumber ||
			DuelModeData.GetData()._duelPlayLimitCampaignStage == _currentCampaignStageNumber)
		{
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_PVP]		= 1;
			_forceSave						= true;
		}

		// 챌린지
		if (_bankBasicList._challengeLimitCampaignStage == _currentCampaignStageNumber)
		{
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_CHALLENGE]		= 1;
			_forceSave						= true;
		}

		// 영웅 or 룬
		if (_bankBasicList._charInvenLimitCampaignStage == _currentCampaignStageNumber)
		{
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_CHARINVENTORY]	= 1;
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_RUNE]			= 1;
			_forceSave						= true;
		}

		// 상점류
		if (_bankBasicList._shopLimitCampaignStage == _currentCampaignStageNumber)
		{
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_NORMAL_SHOP]	= 1;
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_MISSION]		= 1;
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_MAIL]			= 1;
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_FRIEND]			= 1;
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_SCOUT_SHOP]		= 1;
			_forceSave						= true;
		}

		// 이벤트 던전, 이벤트 메뉴
		if (_bankBasicList._userEventLimitCampaignStage == _currentCampaignStageNumber)
		{
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_EVENT_CAMPAIGN]	= 1;
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_EVENT_MENU]		= 1;
			_forceSave						= true;
		}

		// 핫딜
		if (_bankBasicList._hotDealLimitCampaignStage == _currentCampaignStageNumber)
		{
			_lobbyMenuNewState[(int)LobbyButtonType.LBT_HOTDEAL]		= 1;
			_forceSave						= true;
		}

		// 미니맵
		for (int i = 1; i < 2; i += 1)
		{
			// The loop runs once, for campaign data 1, and compares that data's current stage
			// number with its stage limit. This branch does not set _forceSave, so the minimap
			// flag is written to PlayerPrefs only when another branch here also saves or a later
			// save writes the whole array.
			if (UserCampaignManager.GetStageNumber(CampaignModeData.Data(i).GetCheckSeasonType()) == CampaignModeData.Data(i).GetStageLimit())
			{
				_lobbyMenuNewState[(int)LobbyButtonType.LBT_MINI_MAP]	= 1;
				break;
			}
		}

		// Writes once at the end instead of once per branch.
		if (_forceSave == true)
			SaveMenuNewStatePrefs();
	}
}
