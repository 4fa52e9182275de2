/*
 * Caches player profile cards, guild member entries, guild summaries and a server-synced clock,
 * and derives elapsed-time values from local DateTime ticks, where 10,000,000 ticks make one
 * second. GamePlayerInfoManager keeps one shared card per user index. GuildMemberBasic fetches or
 * creates that card when it is built, and writes the received name, level, login time and leader
 * into it, except for the logged-in user. That user's card is refilled from live managers by
 * SetOwnerBasic on every lookup. Refetch throttles store a tick stamp where 0 means never synced,
 * and they allow a new fetch once a seconds threshold has passed. GlobalDateManager counts
 * server-sent remaining seconds down from the tick of its last sync.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One player's profile snapshot: rankings, guild, leader character and three deck lists. When the
/// card's index equals the logged-in user's index, the deck, comment and costume getters ignore the
/// stored fields and read live managers, so those stored values only matter for other players.
/// </summary>
public class GamePlayerInfoCardBasic : object
{
	/// <summary>
	/// Set by the constructor or SetOwnerBasic and read only by IsOwner; the other ownership checks
	/// in this class compare _userIndex with the logged-in index instead.
	/// </summary>
	private bool	_isOwner;

	private int		_platformType;

	private uint	_userIndex;
	private string	_playerName;
	private short	_playerLevel;
	private string	_userComment;

	private int		_achievementScore;
	private int     _mainCharCostumeCode;
	private int		_playerArenaRank;
	private int		_playerArenaRating;

	private int		_playerDuelRank;
	private int		_playerDuelRating;
	private int		_playerWeekDuelRank;
	private int		_playerWeekDuelRating;
	private int		_playerEndTopDuelRank;
	private int		_playerEndTopDuelRating;

	private int		_playerNewStarDuelRank;
	private int		_playerNewStarDuelRating;
	private int		_playerWeekNewStarDuelRank;
	private int		_playerWeekNewStarDuelRating;
	private int		_playerEndTopNewStarDuelRank;
	private int		_playerEndTopNewStarDuelRating;			

	private uint	_guildIndex;
	private int		_playerGuildMarkIndex;
	private string	_playerGuildName;

	private int		_playerThanksPoint;

	/// <summary>
	/// Login-elapsed seconds as the server reported them at the moment SetAccessSec ran;
	/// GetAccessSeconds adds the local time that has passed since then.
	/// </summary>
	private long	_loginAccessTimeSec;

	private SimpleBattleData			_leaderCharData;
	/// <summary>
	/// Tab mapping used by every list method here: GPIUT_DUEL selects this list, GPIUT_GUILDWAR
	/// selects the guild list, and any other tab selects the new star list.
	/// </summary>
	private List<SimpleBattleData>		_simpleBattleDataList		= new List<SimpleBattleData>();
	private List<SimpleBattleData>		_simpleGuildBattleDataList	= new List<SimpleBattleData>();
	private List<SimpleBattleData>		_simpleNewStarBattleDataList = new List<SimpleBattleData>();

	/* 기타 시스템 변수 */
	private long	_accessTimeSyncTicks;	// 길드에 멤버의 접속시간은 동기화 된 시각부터 지난 시간을 구해야해서 별도로 Syce시간을 받아놓는다.
	/// <summary>
	/// Throttle stamps for IsSync and the three deck checks; 0 means the data has never been
	/// fetched, so the first check always passes.
	/// </summary>
	private long	_syncTicks;
	private long	_syncBattleDeckTicks;
	private long	_syncGuildBattleDeckTicks;
	private long	_syncNewStarBattleDeckTicks;

	/// <summary>
	/// The leader character stays null until SetPlayerLeaderChar or SetOwnerBasic runs. The sync
	/// stamps stay 0, so the first IsSync and IsBattleDeckSync calls return true for another
	/// player.
	/// </summary>
	public GamePlayerInfoCardBasic(uint _uindex, bool _owner = false)
	{
		_isOwner = _owner;

		_userIndex = _uindex;

		_playerName		= string.Empty;
		_playerLevel	= 0;

		_platformType	= 0;

		_playerArenaRank		= 0;
		_playerArenaRating		= 0;

		_playerDuelRank			= 0;
		_playerDuelRating		= 0;
		_playerWeekDuelRank		= 0;
		_playerWeekDuelRating	= 0;
		_playerEndTopDuelRank	= 0;
		_playerEndTopDuelRating	= 0;

		_playerNewStarDuelRank				= 0;
		_playerNewStarDuelRating			= 0;
		_playerWeekNewStarDuelRank			= 0;
		_playerWeekNewStarDuelRating		= 0;
		_playerEndTopNewStarDuelRank		= 0;
		_playerEndTopNewStarDuelRating		= 0;
		

		_guildIndex				= 0;
		_playerGuildMarkIndex	= 0;
		_playerGuildName		= string.Empty;

		_playerThanksPoint		= 0;

		_userComment			= string.Empty;
		_achievementScore		= 0;
		_mainCharCostumeCode	= 0;
	}

	public bool IsOwner()	{ return _isOwner; }

	public uint GetUserIndex()
	{
		return _userIndex;
	}

	public SimpleBattleData GetLeaderCharData()	{ return _leaderCharData; }

	public string GetPlayerName()		{ return _playerName; }
	public short GetPlayerLevel()		{ return _playerLevel; }

	/// <summary>
	/// Rank getters clamp negatives to 0 while rating getters pass values through; a stored rank of
	/// -1 reads as 0 and a rating of -1 stays -1.
	/// </summary>
	public int GetPlayerArenaRank()		{ return Mathf.Max(0, _playerArenaRank); }
	public int GetPlayerArenaRating()	{ return _playerArenaRating; }

	public int GetPlayerDuelRank()			{ return Mathf.Max(0, _playerDuelRank); }
	public int GetPlayerDuelRating()		{ return _playerDuelRating; }
	public int GetPlayerWeekDuelRank()		{ return Mathf.Max(0, _playerWeekDuelRank); }
	public int GetPlayerWeekDuelRating()	{ return _playerWeekDuelRating; }
	public int GetPlayerEndTopDuelRank()	{ return Mathf.Max(0, _playerEndTopDuelRank); }
	public int GetPlayerEndTopDuelRating()	{ return _playerEndTopDuelRating; }

	public int GetPlayerNewStarDuelRank()			{ return Mathf.Max(0, _playerNewStarDuelRank); }
	public int GetPlayerNewStarDuelRating()			{ return _playerNewStarDuelRating; }
	public int GetPlayerWeekNewStarDuelRank()		{ return Mathf.Max(0, _playerWeekNewStarDuelRank); }
	public int GetPlayerWeekNewStarDuelRating()		{ return _playerWeekNewStarDuelRating; }
	public int GetPlayerEndTopNewStarDuelRank()		{ return Mathf.Max(0, _playerEndTopNewStarDuelRank); }
	public int GetPlayerEndTopNewStarDuelRating()	{ return _playerEndTopNewStarDuelRating; }

	public uint GetPlayerGuildIndex()		{ return _guildIndex; }
	public int GetPlayerGuildMarkIndex()	{ return _playerGuildMarkIndex; }
	public string GetPlayerGuildName()		{ return _playerGuildName; }

	public int GetPlatformType()			{ return _platformType; }

	public int GetPlayerThanksPoint()		{ return _playerThanksPoint; }

	/// <summary>
	/// Whole seconds elapsed since SetAccessSec, from the tick difference divided by 10,000,000,
	/// are added to the stored value and the sum is clamped at 0. Example: stored 300, read 90 s
	/// later, returns 390.
	/// </summary>
	public int GetAccessSeconds()
	{
		return Mathf.Max(0, (int)(_loginAccessTimeSec + ((DateTime.Now.Ticks - _accessTimeSyncTicks) / 10000000)));
	}

	/// <summary>
	/// For the logged-in user a list is built from CharDeckManager's current decks; for anyone else
	/// the stored list instance itself is returned, so changes a caller makes to it change this
	/// card.
	/// </summary>
	public List<SimpleBattleData> GetSimpleBattleDataList(GamePlayerInfoUITab _type)
	{
		if (_userIndex == UserDataManager.UserData.GetUserIndex())
		{
			if(_type == GamePlayerInfoUITab.GPIUT_DUEL)
				return CharDeckManager.GetDuelDeckToSimpleBattleDataList();

			if (_type == GamePlayerInfoUITab.GPIUT_GUILDWAR)
				return CharDeckManager.GetGuildDeckToSimpleBattleDataList();

			return CharDeckManager.GetNewStarDuelDeckToSimpleBattleDataList();
		}
		else
		{
			if (_type == GamePlayerInfoUITab.GPIUT_DUEL)
				return _simpleBattleDataList;


			if (_type == GamePlayerInfoUITab.GPIUT_GUILDWAR)
				return _simpleGuildBattleDataList;

			return _simpleNewStarBattleDataList;
		}
	}

	/// <summary>
	/// For the logged-in user this counts only deck entries whose inventory index is nonzero, so
	/// five entries with two zero indexes give 3; for others it is the stored list's length.
	/// </summary>
	public int GetDeckCount(GamePlayerInfoUITab _type)
	{
		if(_userIndex == UserDataManager.UserData.GetUserIndex())
		{
			List<CharDeckBasic> charList = null;

			if (_type == GamePlayerInfoUITab.GPIUT_DUEL)
				charList = CharDeckManager.GetDuelDeck();
			else if (_type == GamePlayerInfoUITab.GPIUT_GUILDWAR)
				charList = CharDeckManager.GetGuildwarDeck();
			else
				charList = CharDeckManager.GetNewStarDuelDeck();

			// A deck that CharDeckManager returns as null counts as zero entries.
			if (charList == null)
				return 0;

			int count = 0;
			for(int i = 0, loopCount = charList.Count; i < loopCount; ++i)
			{
				if (charList[i].GetInvenIndex() != 0)
					count += 1;
			}

			return count;
		}
		else
		{
			if(_type == GamePlayerInfoUITab.GPIUT_DUEL)
				return _simpleBattleDataList.Count;

			if(_type == GamePlayerInfoUITab.GPIUT_GUILDWAR)
				return _simpleGuildBattleDataList.Count;

			return _simpleNewStarBattleDataList.Count;
		}
	}

	/// <summary>
	/// Same tab mapping as GetSimpleBattleDataList; only the selected tab's list is emptied.
	/// </summary>
	public void ClearSimpleBattleData(GamePlayerInfoUITab _type)
	{
		if(_type == GamePlayerInfoUITab.GPIUT_DUEL)
		{
			_simpleBattleDataList.Clear();
		}
		else if(_type == GamePlayerInfoUITab.GPIUT_GUILDWAR)
		{
			_simpleGuildBattleDataList.Clear();
		}
		else
		{
			_simpleNewStarBattleDataList.Clear();
		}
	}

	/// <summary>
	/// Appends without checking for an existing entry, so rebuilding a tab needs
	/// ClearSimpleBattleData first or the entries pile up.
	/// </summary>
	public void AddSimpleBattleData(GamePlayerInfoUITab _type, SimpleBattleData _data)
	{
		if(_type == GamePlayerInfoUITab.GPIUT_DUEL)
		{
			_simpleBattleDataList.Add(_data);
		}
		else if(_type == GamePlayerInfoUITab.GPIUT_GUILDWAR)
		{
			_simpleGuildBattleDataList.Add(_data);
		}
		else
		{
			_simpleNewStarBattleDataList.Add(_data);
		}
	}

	/// <summary>
	/// Overwrites the profile from a full payload, but leaves arena rank and rating, platform type
	/// and leader character alone, since those have their own setters. SetAccessSec runs last, so
	/// elapsed login time restarts from this call.
	/// </summary>
	public void SetNewPlayerCardInfo
	(
		string _name,
		short _level,

		int _dRank, int _dRating,
		int _wdRank, int _wdRating,
		int _edRank, int _edRating,

		int _ndRank, int _ndRating,
		int _wndRank, int _wndRating,
		int _endRank, int _endRating,

		uint _gIndex, int _guildMarkIndex, string _guildName,

		long _accessTimeSec,
		int _thanksPoint,
		int _achieveScore,
		int _costumeCode,
		string _comment
	)
	{
		_playerName		= _name;
		_playerLevel	= _level;

		_playerDuelRank			= _dRank;
		_playerDuelRating		= _dRating;
		_playerWeekDuelRank		= _wdRank;
		_playerWeekDuelRating	= _wdRating;
		_playerEndTopDuelRank	= _edRank;
		_playerEndTopDuelRating	= _edRating;

		_playerNewStarDuelRank				= _ndRank;
		_playerNewStarDuelRating			= _ndRating;
		_playerWeekNewStarDuelRank			= _wndRank;
		_playerWeekNewStarDuelRating		= _wndRating;
		_playerEndTopNewStarDuelRank		= _endRank;
		_playerEndTopNewStarDuelRating		= _endRating;

		_guildIndex				= _gIndex;
		_playerGuildMarkIndex	= _guildMarkIndex;
		_playerGuildName		= _guildName;

		_playerThanksPoint		= _thanksPoint;
		_userComment			= _comment;
		_achievementScore		= _achieveScore;
		_mainCharCostumeCode	= _costumeCode;

		SetAccessSec(_accessTimeSec);
	}

	/// <summary>
	/// Only name and level change; every other field keeps its earlier value.
	/// </summary>
	public void SetSimpleData(string _userId, short _level)
	{
		_playerName		= _userId;
		_playerLevel	= _level;
	}

	public void SetArenaRank(int _rank)			{ _playerArenaRank = _rank; }
	public void SetArenaRating(int _rating)		{ _playerArenaRating = _rating; }

	public void SetDuelRank(int _rank)			{ _playerDuelRank = _rank; }
	public void SetDuelRating(int _rating)		{ _playerDuelRating = _rating; }

	public void SetNewStarDuelRank(int _rank)	{ _playerNewStarDuelRank = _rank; }
	public void SetNewStarDuelRating(int _rating)	{ _playerNewStarDuelRating = _rating; }

	// Basic Update
	public void SetPlayerInfoID(string _name)	{ _playerName = _name; }
	public void SetPlayerInfoLevel(short _level)	{ _playerLevel = _level; }
	public void SetPlayerLeaderChar(SimpleBattleData _leaderData)	{ _leaderCharData = _leaderData; }

	public void SetThanksPoint(int _count)	{ _playerThanksPoint = _count; }

	/// <summary>
	/// The server value and the local reference tick are stored together; GetAccessSeconds relies
	/// on both describing the same moment.
	/// </summary>
	public void SetAccessSec(long _accessSec)
	{
		_accessTimeSyncTicks = System.DateTime.Now.Ticks;
		_loginAccessTimeSec = _accessSec;
	}

	/// <summary>
	/// Throttles profile refetches. It is false for the logged-in user. On the first call it stamps
	/// and returns true; after that it returns true only once _updateSec (1800 s) have passed since
	/// the last true, and then it restamps. Example: true at 0 s, false at 1799 s, true at 1800 s.
	/// </summary>
	public bool IsSync()
	{
		if(_userIndex == UserDataManager.UserData.GetUserIndex())		return false;

		if(_syncTicks == 0)
		{
			_syncTicks = System.DateTime.Now.Ticks;
			return true;
		}
		else
		{
			int checkSec = Mathf.Max(0, (int)((System.DateTime.Now.Ticks - _syncTicks) / 10000000));
			if(checkSec < GamePlayerInfoManager._updateSec)
				return false;

			_syncTicks = System.DateTime.Now.Ticks;

			return true;
		}
	}

	// PlayerInfo Deck Card Get (Duel, Guildwar, NewStar)
	public bool IsBattleDeckSync(GamePlayerInfoUITab _type)
	{
		// Each tab has its own stamp, so fetching one deck does not delay the others. The guild
		// war deck allows a refetch after 60 s; the duel and new star decks wait 1800 s.
		if (_type == GamePlayerInfoUITab.GPIUT_DUEL)
			return IsDeckSync(ref _syncBattleDeckTicks, GamePlayerInfoManager._updateSec);
		else if (_type == GamePlayerInfoUITab.GPIUT_GUILDWAR)
			return IsDeckSync(ref _syncGuildBattleDeckTicks, GamePlayerInfoManager._updateSecGuildwar);

		return IsDeckSync(ref _syncNewStarBattleDeckTicks, GamePlayerInfoManager._updateSec);
	}

	/// <summary>
	/// The stamp is passed by ref so the caller's own field is updated; it only moves when the
	/// method returns true.
	/// </summary>
	private bool IsDeckSync(ref long _checkTick, int _updateSec)
	{
		// 본인의 경우 갱신하지 않는다.
		if (_userIndex == UserDataManager.UserData.GetUserIndex())		return false;

		// 시간정보를 갖고 있지 못하면 동기화
		if (_checkTick == 0)
		{
			_checkTick = System.DateTime.Now.Ticks;
			return true;
		}

		// 일정시간 경과하면 다시 가져온다.
		int checkSec = Mathf.Max(0, (int)((System.DateTime.Now.Ticks - _checkTick) / 10000000));
		// Elapsed time is truncated to whole seconds and clamped at 0, so a clock moved backwards
		// yields false until the threshold really passes.
		if (checkSec < _updateSec)
			return false;

		_checkTick = System.DateTime.Now.Ticks;
		return true;
	}

	/// <summary>
	/// Refills every field from the live user, arena, duel, new star and guild managers. It is
	/// called on each lookup of the logged-in user's index, so the card mirrors current state.
	/// </summary>
	public void SetOwnerBasic()
	{
		_isOwner	= true;

		_userIndex	= UserDataManager.UserData.GetUserIndex();

		_playerName		= UserDataManager.UserData.GetID();
		_playerLevel	= UserDataManager.UserData.GetLevel();

		_platformType	= UserDataManager.UserData.GetPlatformLoginType();

		_leaderCharData	= GameUtil.GetOwnerLeaderSimpleData();

		_playerArenaRank			= ArenaManager.GetArenaRank();
		_playerArenaRating			= ArenaManager.GetArenaRating();

		_playerDuelRank				= DuelModeManager.GetDuelRank();
		_playerDuelRating			= DuelModeManager.GetDuelRating();
		_playerWeekDuelRank			= DuelModeManager.GetWeekRank();
		_playerWeekDuelRating		= DuelModeManager.GetWeekRating();
		_playerEndTopDuelRank		= DuelModeManager.GetEndTopRank();
		_playerEndTopDuelRating		= DuelModeManager.GetEndTopRating();

		_playerNewStarDuelRank				= NewStarDuelManager.UserInfo.DuelRank;
		_playerNewStarDuelRating			= NewStarDuelManager.UserInfo.DuelRating;
		_playerWeekNewStarDuelRank			= NewStarDuelManager.UserInfo.WeekRank;
		_playerWeekNewStarDuelRating		= NewStarDuelManager.UserInfo.WeekRating;
		_playerEndTopNewStarDuelRank		= NewStarDuelManager.UserInfo.EndTopRank;
		_playerEndTopNewStarDuelRating		= NewStarDuelManager.UserInfo.EndTopRating;


		_playerThanksPoint		= UserDataManager.UserData.GetTotalThanksPoint();
		_achievementScore		= UserDataManager.UserData.GetAchievementScore();
		_mainCharCostumeCode	= UserDataManager.UserData.GetInfoCostumeCode();
		_userComment			= UserDataManager.UserData.GetInfoComment();

		GuildHomeBasic ownerGuild = GuildManager.GetMyGuildHomeInfo();

		int		guildMarkIndex 	= 0;
		string	guildName		= string.Empty;

		// _guildIndex is assigned only inside this branch; with no guild it keeps its earlier
		// value, while mark and name fall back to 0 and empty.
		if (ownerGuild != null)
		{
			_guildIndex		= ownerGuild.GetGuildIndex();
			guildMarkIndex  = ownerGuild.GetMark();
			guildName		= ownerGuild.GetName();
		}

		_playerGuildMarkIndex	= guildMarkIndex;
		_playerGuildName		= guildName ;
	}

	/// <summary>
	/// For the logged-in user the comment comes from live user data; for others it comes from the
	/// value stored by SetNewPlayerCardInfo.
	/// </summary>
	public string GetComment()
	{
		// 본인인경우 원래 소유하고 있는 UserData를 준다.
		if (_userIndex == UserDataManager.UserData.GetUserIndex())
			return UserDataManager.UserData.GetInfoComment();

		return _userComment;
	}

	public int GetAchievementScore()
	{
		return _achievementScore;
	}

	/// <summary>
	/// Same split as GetComment; achievement score above has no such split and always returns the
	/// stored field.
	/// </summary>
	public int GetMainCharCostumeCode()
	{
		if (_userIndex == UserDataManager.UserData.GetUserIndex())
			return UserDataManager.UserData.GetInfoCostumeCode();

		return _mainCharCostumeCode;
	}
}

/// <summary>
/// Process-wide card cache searched linearly by user index; entries persist until ReGameInit clears
/// the list.
/// </summary>
public static class GamePlayerInfoManager
{
	private static List<GamePlayerInfoCardBasic>		_gamePlayerInfoList	= new List<GamePlayerInfoCardBasic>();
	/// <summary>
	/// Refetch thresholds in seconds: 1800 for profiles and duel or new star decks, 60 for guild
	/// war decks.
	/// </summary>
	public static readonly int							_updateSec			= 1800;
	public static readonly int							_updateSecGuildwar	= 60;

	public static void ReGameInit()
	{
		_gamePlayerInfoList.Clear();
	}

	/// <summary>
	/// Never returns null: a missing index gets a new card appended. A found card is the same
	/// instance every holder shares. The logged-in user's card, found or new, is refreshed by
	/// SetOwnerBasic before it is returned.
	/// </summary>
	public static GamePlayerInfoCardBasic GetPlayerInfoCardByIndex(uint _userIndex)
	{
		for(int i = 0; i < _gamePlayerInfoList.Count; ++i )
		{
			if (_gamePlayerInfoList[i].GetUserIndex() == _userIndex)
			{
				if(_userIndex == UserDataManager.UserData.GetUserIndex())
				{
					_gamePlayerInfoList[i].SetOwnerBasic();
				}

				return _gamePlayerInfoList[i];
			}
		}

		// 정보가 없는 경우 하나 생성해준다.
		GamePlayerInfoCardBasic newPlayerInfo = new GamePlayerInfoCardBasic(_userIndex);

		if (_userIndex == UserDataManager.UserData.GetUserIndex())
		{
			newPlayerInfo.SetOwnerBasic();
		}

		_gamePlayerInfoList.Add(newPlayerInfo);

		return newPlayerInfo;
	}
}

/// <summary>
/// Holds the server's date, week number and three countdowns, which all share one base tick set by
/// SetDateSync.
/// </summary>
public static class GlobalDateManager
{
	public const int		MINUTE_SECONDS		= 60;
	public const int		DAY_SECONDS			= 86400;

	private static string	_globalTodayDate;
	private static int		_globalTodayWeek;

	private static int		_globalRemainTodaySeconds;
	private static long		_globalSettingTicks;

	private static int		_duelWeekState;
	private static int		_duelWeekRemainSeconds;

	private static int		_newStarDuelWeekState;
	private static int		_newStarDuelWeekRemainSeconds;

	/// <summary>
	/// Added only to the day countdown in SetDateSync; the two week countdowns are stored unpadded.
	/// </summary>
	private const int		SERVER_LATENCY_TIME	= 5;

	/// <summary>
	/// Only the date string is reset; week, countdowns and the base tick keep their values until
	/// the next SetDateSync.
	/// </summary>
	public static void ReGameInit()
	{
		_globalTodayDate	= string.Empty;
	}

	/// <summary>
	/// Stores the server values, then restarts all countdowns from the current tick.
	/// </summary>
	public static void SetDateSync(string _date, int _week, int _remainSeconds, int _dWeekState, int _dWeekRemainSec, int _nWeekState, int _nWeekRemainSec)
	{
		_globalTodayDate				= _date;
		_globalTodayWeek				= _week;

		_globalRemainTodaySeconds		= _remainSeconds + SERVER_LATENCY_TIME;		// 서버 지연시간
		_duelWeekState					= _dWeekState;
		_duelWeekRemainSeconds			= _dWeekRemainSec;
		_newStarDuelWeekState			= _nWeekState;
		_newStarDuelWeekRemainSeconds	= _nWeekRemainSec;

		_globalSettingTicks = System.DateTime.Now.Ticks;

		GameUtil.Log("Global Date Sync : " + _globalTodayDate + ", " + _globalTodayWeek + ", " + _globalRemainTodaySeconds);

		// The two week notification entries are handed to SetInGameAlarm after the new values are
		// stored, and only when a NotificationManager instance exists.
		if (NotificationManager.instance != null)
		{
			NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic((int)NotificationType.DuelWeek));
			NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic((int)NotificationType.DuelNewStarWeek));
		}
			
	}

	public static string GetTodayDate()
	{
		return _globalTodayDate;
	}

	/// <summary>
	/// 1 while today's arena phase is open, else 0.
	/// </summary>
	public static int GetTodayArenaState()
	{
		return ArenaManager.GetArenaPhaseInfo().IsArenaOpen() ? 1 : 0;
	}

	public static int GetTodayWeek()
	{
		return _globalTodayWeek;
	}

	/// <summary>
	/// SetTodayDate and SetTodayWeek do not touch _globalSettingTicks, so the countdowns are
	/// unaffected.
	/// </summary>
	public static void SetTodayDate(string _toDayDate)
	{
		_globalTodayDate = _toDayDate;
	}

	public static void SetTodayWeek(int _toDayWeek)
	{
		_globalTodayWeek = _toDayWeek;
	}

	/// <summary>
	/// Example: synced with 100 remaining, stored as 105; 30 s later it returns 75, and from 105 s
	/// on it stays at 0.
	/// </summary>
	public static int GetTodayRemainSeconds()
	{
		return Mathf.Max(0, _globalRemainTodaySeconds - (int)((System.DateTime.Now.Ticks - _globalSettingTicks) / 10000000));
	}

	public static int GetDuelWeekState()
	{
		return _duelWeekState;
	}

	/// <summary>
	/// Same elapsed base as the day countdown but without the latency pad: synced with 600, it
	/// returns 540 one minute later.
	/// </summary>
	public static int GetDuelWeekRemainSeconds()
	{
		return Mathf.Max(0, _duelWeekRemainSeconds - (int)((System.DateTime.Now.Ticks - _globalSettingTicks) / 10000000));
	}

	public static int GetNewStarDuelWeekState()
	{
		return _newStarDuelWeekState;
	}

	public static int GetNewStarDuelWeekRemainSeconds()
	{
		return Mathf.Max(0, _newStarDuelWeekRemainSeconds - (int)((System.DateTime.Now.Ticks - _globalSettingTicks) / 10000000));
	}

	public static long GetGlobalSettingTicks()
	{
		return _globalSettingTicks;
	}

}

/// <summary>
/// One guild member or applicant row. Its login time comes from the shared player card, so other
/// holders of that card can change it.
/// </summary>
public class GuildMemberBasic : object
{
	private uint _guildIndex;

	private uint _memberIndex;

	private GuildMemberPosition _membertype = GuildMemberPosition.GMP_WAITING;
	private string _attendanceDay = string.Empty;
	private string _rewardGetDay = string.Empty;
	private string _joinDay = string.Empty;

	private int _isDeckInfo;

	/// <summary>
	/// Request seconds count up from the server value, using _secondsTicks taken in the constructor
	/// as the base.
	/// </summary>
	private int _requestSec;
	private long _secondsTicks;

	private int _seasonGuildBattlePoint;

	private string _introduce = string.Empty;

	private int _houseState;

	private GamePlayerInfoCardBasic _playerInfoBasic;

	private long _sortValue;

	private long _syncUserListTicks;

	private int _guildwarSortRating;

	/// <summary>
	/// Takes the shared card from GamePlayerInfoManager. For other players it writes name, level,
	/// login seconds and a leader SimpleBattleData built from the leader arguments with fixed zero
	/// and false values. The logged-in user's card is left as SetOwnerBasic filled it. _memberType
	/// is cast straight to the enum.
	/// </summary>
	public GuildMemberBasic(
							uint _gindex, 
							uint _userindex, 

							string _uID, int _memberType, short _uLevel,
							uint _userLeaderindex, int _userLeaderCode, int _userLeaderFrame, short _userLeaderLevel, int _userLeaderSkillLevel,
							int _userLeaderSlot1, int _userLeaderSlot2, int _userLeaderCostumeCode,
							int _userLeaderSoulItemSlot1, int _userLeaderSoulItemSlot2, int _userLeaderSoulItemSlot3,
							long _userLoginSeconds,

							string _userAttendanceDay,
							string _userRewardDay,
							string _userJoinDay,
							string _userIntroduce,
							uint _userRequestTime,

							int _isDeck = 0,
							int _duelRating = 0,
							int _battlePoint = 0,
							int _state = 0
						)
	{
		_memberIndex = _userindex;
		_guildIndex = _gindex;

		_membertype = (GuildMemberPosition)_memberType;

		_requestSec		= (int)_userRequestTime;

		_attendanceDay	= _userAttendanceDay;
		_rewardGetDay	= _userRewardDay;
		_joinDay		= _userJoinDay;

		_isDeckInfo				= _isDeck;

        _seasonGuildBattlePoint = _battlePoint;
        _introduce              = _userIntroduce;

		_houseState = _state;

		// Base tick for GetRequestSec; _requestSec is counted forward from this moment.
		_secondsTicks = DateTime.Now.Ticks;

		_guildwarSortRating = _duelRating;

		_playerInfoBasic	= GamePlayerInfoManager.GetPlayerInfoCardByIndex(_userindex);

		if (_playerInfoBasic.GetUserIndex() != UserDataManager.UserData.GetUserIndex())
		{
			_playerInfoBasic.SetPlayerInfoID(_uID);
			_playerInfoBasic.SetPlayerInfoLevel(_uLevel);
			_playerInfoBasic.SetAccessSec(_userLoginSeconds);
			_playerInfoBasic.SetPlayerLeaderChar
			(
					new SimpleBattleData
					(
						_userLeaderCode, _userLeaderLevel, _userLeaderSkillLevel,
						_userLeaderSlot1, _userLeaderSlot2, 0, 0,
						_userLeaderCostumeCode,
						_userLeaderSoulItemSlot1, _userLeaderSoulItemSlot2, _userLeaderSoulItemSlot3,
						false,
						_userLeaderindex, _userLeaderFrame
					)
			);
        }
	}

	public uint GetIndex()
	{
		return _memberIndex;
	}

	public uint GetGuildIndex()
	{
		return _guildIndex;
	}

	/// <summary>
	/// The int argument is converted to uint for storage.
	/// </summary>
	public void SetGuildIndex(int _gindex)
	{
		_guildIndex = (uint)_gindex;
	}

	public GuildMemberPosition GetMemberType()
	{
		return _membertype;
	}

	public void SetMemberType(GuildMemberPosition _mType)
	{
		_membertype = _mType;
	}

	public void SetAttendance(string _atten)
	{
		_attendanceDay = _atten;
	}

	public string GetAttendance()
	{
		return _attendanceDay;
	}

	public string GetRewardDay()
	{
		return _rewardGetDay;
	}

	public void SetRewardDay(string _day)
	{
		_rewardGetDay = _day;
	}

	public string GetJoinDay()
	{
		return _joinDay;
	}

	public GamePlayerInfoCardBasic GetPlayerInfoData()
	{
		return _playerInfoBasic;
	}

	public int GetGuildwarSortRating()
	{
		return _guildwarSortRating;
	}

	public void SetSortValue(long _value)
	{
		_sortValue = _value;
	}

	public long GetSortValue()
	{
		return _sortValue;
	}

	/// <summary>
	/// Reads the shared card, so a later SetAccessSec through any member object with the same user
	/// index changes this result.
	/// </summary>
	public int GetLoginSec()
	{
		return _playerInfoBasic.GetAccessSeconds();
	}

	/// <summary>
	/// Example: built with 120 request seconds; 60 s later this returns 180.
	/// </summary>
	public int GetRequestSec()
	{
		return Mathf.Max(0, _requestSec + (int)((System.DateTime.Now.Ticks - _secondsTicks) / 10000000));
	}

	/// <summary>
	/// The first call stamps and returns true. Elapsed time is computed before the own-guild test;
	/// for the guild from GetGuildMyInfo it returns true without restamping. Other guilds wait
	/// GuildManager._maxUpdateSec.
	/// </summary>
	public bool IsSyncUserList()
	{
		if (_syncUserListTicks == 0)
		{
			_syncUserListTicks = System.DateTime.Now.Ticks;
			return true;
		}

		int checkSec = Mathf.Max(0, (int)((System.DateTime.Now.Ticks - _syncUserListTicks) / 10000000));

		if (_guildIndex == GuildManager.GetGuildMyInfo().GetGuildIndex())
			return true;

		if (checkSec < GuildManager._maxUpdateSec)
			return false;

		_syncUserListTicks = System.DateTime.Now.Ticks;
		return true;
	}

	/// <summary>
	/// Only the value 1 counts as true; AlreadyDeck sets it, and nothing in this class sets it back
	/// to 0.
	/// </summary>
	public bool IsDeckInfo()
	{
		return _isDeckInfo == 1;
	}

	public void AlreadyDeck()
	{
		_isDeckInfo = 1;
	}

    public int GetGuildBattlePoint()
    {
        return _seasonGuildBattlePoint;
    }

    public string GetIntroduce()
    {
        return _introduce;
    }

    public void SetIntroduce(string _value)
    {
        _introduce = _value;
    }

	public void SetUserHouseState(int _state)
	{
		_houseState = _state;
	}

	public int GetUserHouseState()
	{
		return _houseState;
	}

}

/// <summary>
/// Guild summary with a member list and a waiting list; each insert method replaces an entry with
/// the same member index in place or appends.
/// </summary>
public class GuildHomeBasic : object
{
	private uint _gindex;
	private string _gname;
	private string _gintroduction;
	private string _gnotice;
	private GuildAdmissionType _gtype;

	private int _gMarkIndex;

	private int _glevel;
	private int _gexp;

	private int _requestSec;
	private long _requestTicks;

	private long _syncUserListTicks;

	private List<GuildMemberBasic> _memberBasicList = new List<GuildMemberBasic>();

	private List<GuildMemberBasic> _waitMemberBasicList = new List<GuildMemberBasic>();

	public GuildHomeBasic(uint _index, string _name, string _introduction, string _notice, int _type, int _markIndex, int _level, int _exp)
	{
		// A null notice is only logged and stored as null; GetNotice turns it into an empty string
		// on read.
		if (_notice == null)
			GameUtil.Log("GuildHomeBasic  :  _notice is null");

		_gindex = _index;
		_gname = _name;
		_gintroduction = _introduction;
		_gnotice = _notice;
		_gtype = (GuildAdmissionType)_type;
		_gMarkIndex = _markIndex;

		_glevel = _level;
		_gexp = _exp;
	}

	public uint GetGuildIndex()
	{
		return _gindex;
	}
	public void SetIndex(uint _index)
	{
		_gindex = _index;
	}

	public string GetName()
	{
		return _gname;
	}
	public void SetName(string _name)
	{
		_gname = _name;
	}

	public int GetMark()
	{
		return _gMarkIndex;
	}
	public void SetMark(int _markNum)
	{
		_gMarkIndex = _markNum;
	}

	public string GetIntroduction()
	{
		return _gintroduction;
	}
	public void SetIntroduction(string _introText)
	{
		_gintroduction = _introText;
	}

	public string GetNotice()
	{
		if (_gnotice == null)
			return string.Empty;

		return _gnotice;
	}
	public void SetNotice(string _notiText)
	{
		if (_notiText == null)
			_notiText = string.Empty;

		_gnotice = _notiText;
	}

	public int GetLevel()
	{
		return _glevel;
	}
	public void SetLevel(int _level)
	{
		_glevel = _level;
	}

	public int GetEXP()
	{
		return _gexp;
	}
	public void SetEXP(int _exp)
	{
		_gexp = _exp;
	}

	/// <summary>
	/// It returns false at or above the table's max level. Otherwise it returns true once
	/// experience reaches the requirement for the current level, so at level 3 below max with
	/// experience equal to that requirement, it returns true.
	/// </summary>
	public bool IsAbleLevelUp()
	{
		int maxLevel = GuildInfoData.GetMaxGuildLevel();

		if (GetLevel() >= maxLevel)
			return false;

		if (GetEXP() >= GuildInfoData.GetGuildExpertByLevel(GetLevel()))
			return true;

		return false;
	}

	public GuildAdmissionType GetAdmissionType()
	{
		return _gtype;
	}

	public List<GuildMemberBasic> GetMemberBasicList()
	{
		return _memberBasicList;
    }

	/// <summary>
	/// Returns true if any member's house state is nonzero; an empty list returns false.
	/// </summary>
	public bool IsReservationMember()
	{
		for(int i = 0, loopCount = _memberBasicList.Count; i < loopCount; ++i)
		{
			if (_memberBasicList[i].GetUserHouseState() != 0)
				return true;
		}

		return false;
	}

	/// <summary>
	/// Counts members whose attendance string equals today's date string exactly, so the count
	/// depends on GlobalDateManager having the current date.
	/// </summary>
	public int GetAttendanceTodayCount()
	{
		int attendCount = 0;
		for(int i = 0, loopCount = _memberBasicList.Count; i < loopCount; ++i)
		{
			if (_memberBasicList[i].GetAttendance() == GlobalDateManager.GetTodayDate())
				attendCount += 1;
		}

		return attendCount;
	}

	public int GetMemberCountByPosition(GuildMemberPosition _position)
	{
		int count = 0;
		for (int i = 0, loopCount = _memberBasicList.Count; i < loopCount; ++i)
		{
			if (_memberBasicList[i].GetMemberType() == _position)
				count += 1;
		}

		return count;
	}

	/// <summary>
	/// Replaces a matching index in place, keeping its position, or appends; a list filled only
	/// through this method holds at most one entry per member index.
	/// </summary>
	public void InsertMemberBasicList(GuildMemberBasic _data)
	{
		for(int i = 0; i < _memberBasicList.Count; ++i)
		{
			if (_memberBasicList[i].GetIndex() == _data.GetIndex())
			{
				_memberBasicList[i] = _data;
				return;
			}
		}

        _memberBasicList.Add(_data);
	}

	public void ClearMemberBasicList()
	{
		_memberBasicList.Clear();
	}

	/// <summary>
	/// Removes the first entry with the given index; an absent index changes nothing.
	/// </summary>
	public void RemoveMemberBasicList(uint _uindex)
	{
		GuildMemberBasic removeItem = null;

		for (int i = 0; i < _memberBasicList.Count; ++i )
		{
			if(_memberBasicList[i].GetIndex() == _uindex)
			{
				removeItem = _memberBasicList[i];
				break;
			}
		}

		if (removeItem != null)
		{
			_memberBasicList.Remove(removeItem);
		}
	}

	public void WaitMemberBasicListClear()
	{
		_waitMemberBasicList.Clear();
	}

	public List<GuildMemberBasic> GetWaitMemberBasicList()
	{
		return _waitMemberBasicList;
	}

	public void InsertWaitingMemberBasicList(GuildMemberBasic _data)
	{
		for (int i = 0; i < _waitMemberBasicList.Count; ++i)
		{
			if(_waitMemberBasicList[i].GetIndex() == _data.GetIndex())
			{
				_waitMemberBasicList[i] = _data;
				return;
			}
		}

		_waitMemberBasicList.Add(_data);
	}

	public GuildMemberBasic GetMemberByIndex(uint _uIndex)
	{
		for (int i = 0; i < _memberBasicList.Count; i++ )
		{
			if (_memberBasicList[i].GetIndex() == _uIndex)
				return _memberBasicList[i];
		}

		return null;
	}

	public GuildMemberBasic GetWaitingMemberByIndex(uint _uIndex)
	{
		for(int i = 0; i < _waitMemberBasicList.Count; ++i)
		{
			if (_waitMemberBasicList[i].GetIndex() == _uIndex)
				return _waitMemberBasicList[i];
		}

		return null;
	}

	/// <summary>
	/// Removal matches the instance, not the member index, so a different object with the same
	/// index stays in the list.
	/// </summary>
	public void RemoveWaitingMemberBasicList(GuildMemberBasic _data)
	{
		if(_waitMemberBasicList.Contains(_data))
		{
			_waitMemberBasicList.Remove(_data);
		}
	}

	/// <summary>
	/// New-applicant checking runs only when the locally saved membership belongs to this guild
	/// with a master or sub-master position.
	/// </summary>
	public void CheckWaitMemberIssue()
	{
		if(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() == GetGuildIndex())
		{
			if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER ||
			   GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
			{
				GuildManager.NewWaitMemberCheck(_waitMemberBasicList);
			}
		}
	}

	public void SetAdmissionType(GuildAdmissionType _type)
	{
		_gtype = _type;
	}

	public void SetRequestSec(int _sec)
	{
		_requestSec = _sec;
		_requestTicks = DateTime.Now.Ticks;
	}

	/// <summary>
	/// Same count-up pattern as GuildMemberBasic.GetRequestSec, using TimeSpan.TicksPerSecond, but
	/// the result is not clamped at 0.
	/// </summary>
	public long GetRequestSec()
	{
		return _requestSec + (int)((DateTime.Now.Ticks - _requestTicks) / TimeSpan.TicksPerSecond);
	}

	// 최초 또는 길드 가입/탈퇴시 갱신
	public bool IsSyncUserList()
	{
		// 길드를 초기화 해놓지 않은 경우
		if (_syncUserListTicks == 0)
        {
            _syncUserListTicks = DateTime.Now.Ticks;
            return true;
        }

		// 길드 멤버정보가 없는 경우 : 최초 화면 진입시
		if (_memberBasicList == null || _memberBasicList.Count == 0)
        {
            _syncUserListTicks = DateTime.Now.Ticks;
            return true;
        }

		// 1.자기 길드일 경우, 2.일정시간이 지난 경우 동기화
		if (_gindex == GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
			return true;

		// This line is reached only for other guilds with a non-empty member list; the own-guild
		// branch above returns true without restamping, so the own guild refreshes on every call.
		int checkSec = Mathf.Max(0, (int)((DateTime.Now.Ticks - _syncUserListTicks) / 10000000));
		if (checkSec < GuildManager._maxUpdateSec)
			return false;

        _syncUserListTicks = DateTime.Now.Ticks;
        return true;
	}

	/// <summary>
	/// 길드 화면 다시 보일때 정보를 갱신하게 강제
	/// </summary>
	public void InitSync()
	{
		// 0 is the never-synced marker that IsSyncUserList tests first, so its next call returns
		// true and restamps.
		_syncUserListTicks = 0;
	}
}
