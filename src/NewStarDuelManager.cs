/*
 * Holds the duel mode's client-side state in static fields: the user's duel info, ban lists, the
 * matched opponent and deck, the battle result and rating change, the season, a restart countdown
 * and tier tracking. Tier change detection looks up the current tier lazily and caches it,
 * remembers a previous tier index, and compares the two until CommitTierIndex aligns them. Ban
 * lists are fetched through a web request unless they are cached for an unchanged season.
 * ReGameInit resets most of this state for a new session.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public static class NewStarDuelManager
{
	static NewStarDuelUserInfo		_userInfo				= new NewStarDuelUserInfo();
	static List<NewStarDuelCharBanData> _banCharDataList	= new List<NewStarDuelCharBanData>();
	static bool						_isChangeBanList		= false;
	static TeamType					_matchOwnerTeam			= TeamType.TEAM_NONE;
	static NewStarDuelResultState	_battleResult			= NewStarDuelResultState.NSDRS_NONE;
	static int						_increaseRating			= 0;
	static float					_duelRestartableSec		= 0f;
	static long						_duelRestartableTick	= 0;
	static long						_battleCountSyncTick	= 0;
	static int						_duelSeason				= -1;

	//-------------------------------------------------------
	//
	// 리소스의 중복 참조를 피하기 위하여 현재 계급 티어 정보를 저장해둔다 (의식적으로 사용하지 않으면 불필요한 소모를 할 수 있음)
	//
	//-------------------------------------------------------
	static NewStarDuelTierBasic		_currentTierBasic		= null;

	//-------------------------------------------------------
	//
	// 각종 Getter, Setter
	//
	//-------------------------------------------------------
	public static NewStarDuelUserInfo			UserInfo		{ get { return _userInfo; } }
	public static List<NewStarDuelCharBanData>	BanCharDataList	{ get { return _banCharDataList; } }
	public static bool							IsChangeBanList	{ get { return _isChangeBanList; } set { _isChangeBanList = value; } }

	/// <summary>
	/// Resets session state; _prevTierIndex returns to 0 so the next tier lookup seeds it again.
	/// The restart countdown and IsChangeBanList are not reset here.
	/// </summary>
	public static void ReGameInit()
	{
		_userInfo.Clear();
		_banCharDataList.Clear();

		_matchSyncDelay			= false;
		_currentTierBasic		= null;
		_battleStartTierIndex	= 0;
		_prevTierIndex = 0;

		_battleResult = NewStarDuelResultState.NSDRS_NONE;
		_increaseRating = 0;
		_matchOwnerTeam = TeamType.TEAM_NONE;
		_matchEnemyIndex = 0;
		_matchEnemyId = string.Empty;
		_matchEnemyRating = 0;
		_matchEnemyRank = 0;
		_matchEnemyDeck = string.Empty;
		_duelSeason = -1;
		_battleCountSyncTick = 0;
		_enemySimpleBattleDataList.Clear();
	}

	//-------------------------------------------------------
	// 새로운 랭크로 승급 했는지 체크
	//-------------------------------------------------------
	public static bool IsDuelTierChange()
	{
		// GetCurrentDuelTierBasic runs first so the cache, and the previous index seeded from it,
		// exist before the comparison.
		NewStarDuelTierBasic basic = GetCurrentDuelTierBasic();
		if (basic == null)
		{
			return false;
		}

		// Example: previous index 3 and current index 4 returns true; after CommitTierIndex both
		// are 4 and it returns false.
		if (GetPrevDuelTierIndex() == basic._index)
		{
			return false;
		}
		return true;
	}

	//-------------------------------------------------------
	//
	// Deck생성 & 전투 준비 시기 쌍방간 상호 인증 여부
	//
	//-------------------------------------------------------
	static bool _matchSyncDelay		= false;

	public static bool IsMatchSyncDelay()
	{
		return _matchSyncDelay;
	}
	public static void SetMatchSyncDelay(bool _complete)
	{
		_matchSyncDelay = _complete;
	}
	
	//-------------------------------------------------------
	public static NewStarDuelTierBasic GetCurrentDuelTierBasic()
	{
		// Only ReGameInit clears the cache, so the tier stays as first looked up until then; if
		// the lookup finds nothing, it stays null and each call retries.
		if (_currentTierBasic == null)
		{
			CreateCurrentDuelTierIndex();
		}
		return _currentTierBasic;
	}

	//-------------------------------------------------------
	// 전투 시작 순서 정보
	//-------------------------------------------------------
	public static void SetMatchOwnerTeam(TeamType _type)
	{
		_matchOwnerTeam = _type;
	}
	public static TeamType GetMatchOwnerTeam()
	{
		return _matchOwnerTeam;
	}

	//-------------------------------------------------------
	// 상대방 정보
	//-------------------------------------------------------
	static uint									_matchEnemyIndex		= 0;
	static string								_matchEnemyId			= "";
	static int									_matchEnemyRating		= 0;
	static int									_matchEnemyRank			= 0;
	static string								_matchEnemyDeck			= "";
	static List<SimpleBattleData>				_enemySimpleBattleDataList = new List<SimpleBattleData>();

	public static void SetMatchEnemyIndex(uint _index)
	{
		_matchEnemyIndex = _index;
	}
	public static void SetMatchEnemyId(string _id)
	{
		_matchEnemyId = _id;
	}
	public static void SetMatchEnemyRating(int _rating)
	{
		_matchEnemyRating = _rating;
	}
	public static void SetMatchEnemyRank(int _rank)
	{
		_matchEnemyRank = _rank;
	}
	public static uint GetMatchEnemyIndex()
	{
		return _matchEnemyIndex;
	}
	public static string GetMatchEnemyId()
	{
		return _matchEnemyId;
	}
	public static int GetMatchEnemyRating()
	{
		return _matchEnemyRating;
	}
	public static int GetMatchEnemyRank()
	{
		return _matchEnemyRank;
	}
	public static string GetMatchEnemyDeck()
	{
		return _matchEnemyDeck;
	}

	//-------------------------------------------------------
	// 전투 결과	
	//-------------------------------------------------------
	public static NewStarDuelResultState GetBattleResult()
	{
		return _battleResult;
	}

	//-------------------------------------------------------
	// 전투 결과에 따른 변경된 승급 Rating
	//-------------------------------------------------------
	public static void SetIncreaseRating(int _rating)
	{
		_increaseRating = _rating;
	}
	public static int GetIncreaseRating()
	{
		return _increaseRating;
	}

	//-------------------------------------------------------
	//
	// Restart 남은 시간 얻기 / 설정하기
	// [주의] 공격, 수비 번갈아 전투를 할 수 있으므로 SetRestartableSec() 을 호출
	//
	//-------------------------------------------------------
	public static float GetRestartableSec()
	{
		// Elapsed time is converted from ticks (10,000,000 per second) and truncated to whole
		// seconds, and the result is clamped at 0. Example: set to 30, then read 12.7 seconds
		// later, gives 30 - 12 = 18.
		return Mathf.Max(0f, _duelRestartableSec - (int)((DateTime.Now.Ticks - _duelRestartableTick) / 10000000L));
	}
	public static void SetRestartableSec(float _sec)
	{
		_duelRestartableSec	= _sec;
		_duelRestartableTick = DateTime.Now.Ticks;
	}
	//-------------------------------------------------------
	// Restart 했을 때 Duel Battle Start 정보를 다시 받아와야 하는지 체크
	//-------------------------------------------------------
	public static bool IsOwnerBattleCountSync()
	{
		// The first call after a reset only stamps the time and reports that a sync is needed.
		if (_battleCountSyncTick == 0)
		{
			_battleCountSyncTick = DateTime.Now.Ticks;
			return true;
		}
		int passSec = Mathf.Max(0, (int)((DateTime.Now.Ticks - _battleCountSyncTick) / 10000000L));
		// Later calls report true at most once per _duelInfoRequestSec and restamp each time.
		// Example: with 60, a call at 59 seconds returns false and one at 60 returns true.
		if (passSec >= GameDefaultData._duelInfoRequestSec)
		{
			_battleCountSyncTick = DateTime.Now.Ticks;
			return true;
		}
		return false;
	}

	//-------------------------------------------------------
	// Duel Season 정보
	//-------------------------------------------------------
	public static void	SetSeason(int _season)
	{
		// On a season change, popular-character data and the ranking cached under the old season
		// are cleared before _duelSeason is updated, so the old season number is the one passed.
		if (_duelSeason != _season)
		{
			PopularCharManager.Clear(PopularCharTabType.PCTT_NEWSTAR_DUEL);
			ModeTopRankingManager.ClearTargetSeasonInfo(1, _duelSeason);
		}
		_duelSeason	= _season;
	}
	public static int GetSeason()
	{
		return _duelSeason;
	}
	/// <summary>
	/// The current season's top ranking, filed by the ranking list request, as rows for the ranking
	/// grid; empty while none is loaded.
	/// </summary>
	public static List<NewStarDuelRankingDataBasic> GetDuelTopRankingList()
	{
		// Builds a fresh list each call, copying each ranking entry field by field and narrowing
		// the level to short.
		List<NewStarDuelRankingDataBasic> list = new List<NewStarDuelRankingDataBasic>();
		List<ModeTopRankingBasic> rankingList = ModeTopRankingManager.GetModeTopRankingDictionary((int)TopRankingUIType.TRUT_SEASON_RANKING, _duelSeason);
		if (rankingList == null)
			return list;
		foreach (ModeTopRankingBasic basic in rankingList)
			list.Add(new NewStarDuelRankingDataBasic(basic._index, basic._rank, basic._name, (short)basic._level, basic._code, basic._costumeCode, basic._lineCode, basic._recordScore));
		return list;
	}
	
	//-------------------------------------------------------
	//
	// 전투 시작시 티어 Index
	// > 전투 종료 후 티어가 변경 되었는지 체크를 위해 Index 정보를 저장
	//
	//-------------------------------------------------------
	static int _battleStartTierIndex = 0;
	public static void SetBattleStartTierIndex(int _index)
	{
		_battleStartTierIndex = _index;
	}
	public static int GetBattleStartTierIndex()
	{
		return _battleStartTierIndex;
	}
	//-------------------------------------------------------
	// 전투 시작 후 티어가 변경 되었는지 체크(Enpty일 경우 0)
	//-------------------------------------------------------
	static int				_prevTierIndex			= 0;
	public static int GetPrevDuelTierIndex()
	{
		// Returns 0 until the tier cache exists, which is also the unseeded value of
		// _prevTierIndex.
		if (_currentTierBasic == null)
		{
			return 0;
		}
		return _prevTierIndex;
	}
	public static void CreateCurrentDuelTierIndex()
	{
		_currentTierBasic = NewStarDuelData.GetTierBasic(_userInfo.DuelRank, _userInfo.DuelRating);
		if (_currentTierBasic == null)
		{
			return;
		}

		// Seeds the previous index only while it is still 0, so the first lookup in a session
		// reports no tier change.
		if (_prevTierIndex == 0)
		{
			_prevTierIndex = _currentTierBasic._index;
		}
	}
	public static void CommitTierIndex()
	{
		// Makes the previous index equal the current tier so IsDuelTierChange turns false; it
		// reads _currentTierBasic directly, so the cache must already be built.
		_prevTierIndex = _currentTierBasic._index;
	}

	//-------------------------------------------------------
	// 상대방 캐릭터 정보 SetMatchEnemyDeck(_deck) 초기화	
	//-------------------------------------------------------
	public static void SetMatchEnemyDeck(string _deck)
	{
		// The raw deck string is kept for GetMatchEnemyDeck, and its '*'-separated parts,
		// converted from index 0, replace the enemy battle data list.
		_matchEnemyDeck = _deck;
		_enemySimpleBattleDataList.Clear();
		string[] split = _deck.Split('*');

		if (split.Length == 0)
		{
			return;
		}
		_enemySimpleBattleDataList = null;
		_enemySimpleBattleDataList = GameUtil.ConvertSimpleListByString(split, 0);
	}
	public static List<SimpleBattleData> GetEnemySimpleBattleData()
	{
		return _enemySimpleBattleDataList;
	}
	//-------------------------------------------------------
	// 시즌 비교 후 새로운 시즌이면 저장, 아니면 패스 (DateManager와 별개 정보)	
	//-------------------------------------------------------
	public static bool IsNewSeason()
	{
		bool isNewUpdate = true;
		int preSeason = -1;

		// The saved season is stored per user index under its own PlayerPrefs key.
		string data	= PlayerPrefs.GetString("_newStarDuelSeasonData" + UserDataManager.UserData.GetUserIndex());
		if (data == null || data == string.Empty)
		{
			// With nothing saved, the season counts as not new, yet the current season is still
			// saved below because preSeason stays -1.
			isNewUpdate = false;
		}
		else
		{
			// A non-numeric stored value makes Convert.ToInt32 throw.
			preSeason = Convert.ToInt32(data);
			if (preSeason == _duelSeason)
			{
				isNewUpdate = false;
			}
		}

		// Whenever the stored and current seasons differ, popular-character data is cleared and
		// the current season is saved, so a second call in the same season returns false.
		if (preSeason != _duelSeason)
		{
			PopularCharManager.Clear(PopularCharTabType.PCTT_NEWSTAR_DUEL);
			PlayerPrefs.SetString("_newStarDuelSeasonData" + UserDataManager.UserData.GetUserIndex(), _duelSeason.ToString());
			PlayerPrefs.Save();
			GameUtil.Log("NewStarDuel IsNewSeason::SaveData :" + _duelSeason.ToString());
		}

		return isNewUpdate;
	}
	//-------------------------------------------------------
	// 캐릭터 밴 리스트	
	//-------------------------------------------------------
	public static void SetBanCharData(string _strBan)
	{
		_banCharDataList.Add(new NewStarDuelCharBanData(_strBan));
	}
	public static void CheckBanList(WebRequestBasic.RequestCompleteDelegate _onComplete)
	{
		// The cached list is reused only when it is non-empty and the season is unchanged. Because
		// of short-circuiting, IsNewSeason, which saves the season, runs only when the list is
		// non-empty.
		if (_banCharDataList.Count > 0 && IsNewSeason() == false)
		{
			if (_onComplete != null)
			{
				_onComplete();
			}
			return;
		}

		_banCharDataList.Clear();
		WebServerModule.instance.Request(new NewStarDuelCharBanListRequest(_onComplete));
	}
	public static bool CheckBanChar(int _charUniqueCode)
	{
		NewStarDuelBanListCondition state = NewStarDuelBanListCondition.NSDBLT_CURRENT;

		// When the week state is 0, the next-week list is checked instead of the current one; the
		// enum's numeric value is the list index.
		if (GlobalDateManager.GetNewStarDuelWeekState() == 0)
		{
			state = NewStarDuelBanListCondition.NSDBLT_NEXT_WEEK;
		}

		// A list shorter than that index means there is no ban data for it, so the character is
		// allowed.
		if ((int)state >= _banCharDataList.Count)
		{
			return false;
		}

		return _banCharDataList[(int)state].BanCharList.Contains(_charUniqueCode);
	}

	//-------------------------------------------------------
	// 덱에 캐릭터 추가시 카운팅 그룹코드로 체크 한 후 캐릭터 추가	
	//-------------------------------------------------------
	public static bool CheckDeckIn(int _selectCharGroupCode, CharBasic _deckInCharBasic)
	{
		// Only characters in the limited group are counted. Example: with max use 2 and 2 already
		// in the deck, this returns false; if _deckInCharBasic is also in that group, the limit
		// becomes 3 and it returns true.
		int charLimitCountGorupCode = NewStarDuelData.GetData()._charLimitCountGroupCode;
		if (_selectCharGroupCode == charLimitCountGorupCode)
		{
			int limitMaxCount = NewStarDuelData.GetData()._charLimitCountGroupCodeMaxUse;
			if (_deckInCharBasic != null && _deckInCharBasic._groupCode == charLimitCountGorupCode)
			{
				limitMaxCount++;
			}

			// limirMaxCount 보다 인원수가 적을 때만 true 반환
			if (BattlePlayManager.GetOwnerPlayData().GetGroupCodeUseCount(NewStarDuelData.GetData()._charLimitCountGroupCode) >= limitMaxCount)
			{
				return false;
			}
		}

		return true;
	}
}
