/*
 * Keeps the state of one battle at a time in static fields: the blue and red BattlePlayData teams,
 * the current BattleModeType, the mode-specific record the battle was set up from, the winner and
 * star count, and flags such as first attack and the speed button. A typical sequence is
 * Initialize, then SetBattleModeType, then the matching SetPlayDataBy... method to fill both
 * teams, then StartBattle, and CreateWorldSequence to assign turn order. The owner's side is found
 * by comparing the blue team's unique index with the logged-in user, so owner and enemy lookups
 * work whichever colour the user plays. When the fight ends, SetWinteam stores the result and
 * stars, and the Devil Castle helpers score the run from that stored result.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BattlePlayManager
{
	/// <summary>
	/// Friend character chosen for the owner's side. IsBattleBlueTeamFriend reports whether it is
	/// non-null. Initialize and StartBattle both clear it, so it has to be set after those calls to
	/// survive.
	/// </summary>
	private static FriendCharItemData _selectFriendCharItemData;
	/// <summary>
	/// Created once and handed out as the same instance by GetBattleRecordData. Nothing in this
	/// class resets or replaces it.
	/// </summary>
	private static TerritorialBattleResultRecordData _battleResultRecordData = new TerritorialBattleResultRecordData();
	/// <summary>
	/// Both team containers are created once for the life of the class. Every reset calls their
	/// Initialize instead of replacing them, so references returned by GetPlayData stay valid from
	/// battle to battle.
	/// </summary>
	private static BattlePlayData _battlePlayBlue = new BattlePlayData(TeamType.TEAM_BLUE);
	private static BattlePlayData _battlePlayRed = new BattlePlayData(TeamType.TEAM_RED);
	/// <summary>
	/// Mode records stored by the SetPlayDataBy... methods and read back through the matching
	/// getters. Each one is null until its mode's setter runs.
	/// </summary>
	private static TerritoryInvenBasic _territoryInvenBasic = null;
	private static EscortBattlePointBasic _escortBattlePointBasic = null;
	private static SpecialModeBattleBasic _specialModeBattleBasic = null;
	private static DuelHistoryBasic _duelHistoryBasic = null;
	private static TerritoryHistoryBasic _territoryHistoryBasic = null;
	/// <summary>
	/// Initialize does not clear this field, _worldBossBasic, _arenaBattleHistoryBasic or
	/// _guildWarCastleBasic. They keep the previous battle's record until their own setters
	/// overwrite them.
	/// </summary>
	private static DevilCastleModeBasic _devilCastleModeBasic = null;
	private static WorldBossBasic _worldBossBasic = null;
	private static NewStarDuelHistoryBasic _newStarDuelHistoryBasic = null;
	private static PartyInvenBasic _partyInvenBasic = null;
	private static ArenaBattleHistoryBasic _arenaBattleHistoryBasic = null;
	private static CampaignModeBattleBasic _campaignModeBattleBasic = null;
	private static GuildWarCastleBasic _guildWarCastleBasic = null;
	/// <summary>
	/// Nearly every Is...Mode predicate, the lobby mapping and the per-mode limits read this value.
	/// It changes only through SetBattleModeType or Initialize.
	/// </summary>
	private static BattleModeType _battleModeType = BattleModeType.BATTLE_MODE_NONE;
	/// <summary>
	/// Winner stored by the last SetWinteam. StartBattle puts it back to RESULT_NONE.
	/// </summary>
	private static ResultType _winTeamType = ResultType.RESULT_NONE;
	/// <summary>
	/// Ranges from 0 to 3. Only a won campaign, guild war or territorial expansion battle earns
	/// stars; every other outcome leaves 0.
	/// </summary>
	private static int _resultStarCount = 0;
	/// <summary>
	/// Last GamePlayElement passed to SetWinteam. GetOwnerDieCount, CalculateScore,
	/// CheckSpecialTermsByType and CheckTurnLimit read it. SetPlayDataByDevilCastleMode sets it
	/// back to null.
	/// </summary>
	private static GamePlayElement _resultGamePlayElement = null;
	private static bool _sequenceLocalView = true;
	private static int _backgroundMapIndex = 0;
	private static float _simulationSeconds = 0f;
	private static bool _isSpeedButtonAvailable = true;
	private static int _currentWave = 0;
	/// <summary>
	/// Level and experience captured by StartBattle; the experience value is cast to int when
	/// stored. The two GetBattleStartUserLevel... getters return these values unchanged until the
	/// next StartBattle.
	/// </summary>
	private static short _battleStartUserLevel = 0;
	private static int _battleStartUserLevelExpert = 0;
	/// <summary>
	/// CheckDeathLimit, CheckTurnLimit and IsPartyRaidEnemy read this state. Initialize and
	/// StartBattle both reset it to BPST_BATTLE_READY.
	/// </summary>
	private static BattlePlayStateType _battlePlayStateType = BattlePlayStateType.BPST_BATTLE_READY;
	/// <summary>
	/// Decides which side CreateWorldSequence serves first. SetBattleModeType clears it on every
	/// call and sets it only for the duel, new star duel and world boss modes.
	/// </summary>
	private static bool _isBlueFirstAttack = false;
	private static bool _isApplicationPause = false;
	/// <summary>
	/// The ResultData setter can replace this object. Initialize and StartBattle only clear the
	/// rewards on whichever instance is current at that moment.
	/// </summary>
	private static BattleResultData _battleResultData = new BattleResultData();

	public static int CurrentWave { get { return _currentWave; } set { _currentWave = value; } }

	public static bool IsApplicationPause { get { return _isApplicationPause; } set { _isApplicationPause = value; } }
	public static BattleResultData ResultData { get { return _battleResultData; } set { _battleResultData = value; } }

	/// <summary>
	/// Resets both teams and most mode records before a new setup. The winner, stars and captured
	/// start level are left for StartBattle to reset. Because the mode becomes BATTLE_MODE_NONE, no
	/// Is...Mode predicate matches until SetBattleModeType is called again, and
	/// GetMaxDeckCharCountLimit falls through to its warning fallback.
	/// </summary>
	public static void Initialize()
	{
		// 블루, 레드 유닛 데이터 초기화. Initialize -> SetPlayData
		_battlePlayBlue.Initialize();
		_battlePlayRed.Initialize();

		_territoryInvenBasic			= null;
		_escortBattlePointBasic			= null;
		_specialModeBattleBasic			= null;
		_campaignModeBattleBasic		= null;
		_duelHistoryBasic				= null;
		_territoryHistoryBasic			= null;
		_newStarDuelHistoryBasic		= null;
        _partyInvenBasic                = null;

		// 진형 시퀀스 설정 임시.
		_sequenceLocalView = true;
		
		_battleResultData.ClearRewardData();

		_battleModeType = BattleModeType.BATTLE_MODE_NONE;
        SetBattlePlayStateType(BattlePlayStateType.BPST_BATTLE_READY);
		_selectFriendCharItemData = null;
		_currentWave = 0;
    }
	
	/// <summary>
	/// Resets the per-fight state without touching team data or the mode. It snapshots level and
	/// experience, clears rewards, the friend choice, the winner and the stars, and returns to
	/// BPST_BATTLE_READY.
	/// </summary>
	public static void StartBattle()
	{
		_battleStartUserLevel = UserDataManager.UserData.GetLevel();
		_battleStartUserLevelExpert = (int)UserDataManager.UserData.GetExp();
		_battleResultData.ClearRewardData();

		_selectFriendCharItemData = null;
		_sequenceLocalView = true;
		_winTeamType = ResultType.RESULT_NONE;
		_resultStarCount = 0;
		SetBattlePlayStateType(BattlePlayStateType.BPST_BATTLE_READY);
		// While BattleRepeatManager reports a repeat run, the UIDisableManager state is left as it
		// is and not switched back in.
		if(BattleRepeatManager.IsBattleRepeat() == false)
			UIDisableManager.SetUIOut(false);
    }

#region value set & get
	/// <summary>
	/// The state is assigned without checks, so any state may follow any other.
	/// </summary>
	public static void SetBattlePlayStateType(BattlePlayStateType _type)
	{
		_battlePlayStateType = _type;
	}
	
	public static BattlePlayStateType GetBattlePlayStateType()
	{
		return _battlePlayStateType;
	}

	public static void SetSequenceLocalView(bool _local)
	{
		_sequenceLocalView = _local;
	}

	public static bool IsSequenceLocalView()
	{
		return _sequenceLocalView;
	}
	public static GuildWarCastleBasic		GetGuildwarCastleBasic()
	{
		return _guildWarCastleBasic;
	}
	public static TerritoryInvenBasic		GetTerritoryInvenBasic()	
	{ 
		return _territoryInvenBasic;
	}
	
	public static EscortBattlePointBasic	GetEscortBattlePointBasic()	
	{ 
		return _escortBattlePointBasic;
	}

	public static SpecialModeBattleBasic	GetSpecialModeBattleBasic()
	{ 
		return _specialModeBattleBasic;
	}

	public static CampaignModeBattleBasic	GetCampaignModeBattleBasic()
	{
		return _campaignModeBattleBasic;
	}

	/// <summary>
	/// Returns 0 when no campaign record is loaded. Otherwise it returns the stage's position
	/// inside its season's stage list.
	/// </summary>
	public static int						GetCampaignModeBattleBasicStageNumber()
	{
		if (_campaignModeBattleBasic == null)
			return 0;

		// The record's season type selects the season data, and the record's own index is then
		// looked up in that season's stage list.
		return CampaignModeData.Data(_campaignModeBattleBasic._seasonType).GetStageListIndexByBattleBasic(_campaignModeBattleBasic._index);
	}
	public static DuelHistoryBasic			GetDuelHistoryBasic()	
	{ 
		return _duelHistoryBasic;
	}
	
	public static TerritoryHistoryBasic		GetTerritoryHistoryBasic()	
	{ 
		return _territoryHistoryBasic;
	}

	public static DevilCastleModeBasic      GetDevilCastleModeBasic()
	{
		return _devilCastleModeBasic;
	}

	public static WorldBossBasic			GetWorldBossBasic()
	{
		return _worldBossBasic;
	}

	public static NewStarDuelHistoryBasic	GetNewStarDuelHistoryBasic()	
	{ 
		return _newStarDuelHistoryBasic;
	}

    public static PartyInvenBasic           GetPartyInvenBasic()
    {
        return _partyInvenBasic;
    }

    public static ArenaBattleHistoryBasic GetArenaBattleHistoryBasic()
    {
        return _arenaBattleHistoryBasic;
    }

	/// <summary>
	/// Stores the mode and the speed-button flag, then chooses the lobby window to return to for
	/// that mode. The first-attack flag is recomputed on every call, so this must run before
	/// CreateWorldSequence to affect turn order. Modes not listed fall to LWT_NONE, including
	/// simulation and the deck-setting modes.
	/// </summary>
	public static void SetBattleModeType(BattleModeType _type, bool _speedAvailable = true)
	{
		_battleModeType				= _type;
		_isSpeedButtonAvailable		= _speedAvailable;
		_isBlueFirstAttack			= false;

		switch(_battleModeType)
		{
			case BattleModeType.BATTLE_MODE_ESCORT:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_ESCORT_BATTLE);
			break;

			case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
			case BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_TERROTPRIAL_EXPANSION);
			break;
			case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_CAMPAIGN_SEASON1);
			break;
			case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_CAMPAIGN_SEASON2);
			break;
			
			case BattleModeType.BATTLE_MODE_ARENA:
			case BattleModeType.BATTLE_MODE_AI_ARENA:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_ARENA);
			break;

			case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT:
			case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_ARENA_TOURNAMENT);
			break;

			case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
			case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
			case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_SPECIAL);
			break;

			case BattleModeType.BATTLE_MODE_DUEL_HISTORY:
			case BattleModeType.BATTLE_MODE_DUEL_PLAY:
			// In duel modes blue opens the turn order that CreateWorldSequence builds. The new
			// star duel and world boss cases below do the same.
			_isBlueFirstAttack = true;
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_DUEL_MAIN);
			break;

			case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_HISTORY:
			case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
			_isBlueFirstAttack = true;
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NEW_STAR_DUEL_MAIN);
			break;

			case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_DEVIL_CASTLE);
			break;

			case BattleModeType.BATTLE_MODE_GUILDWARS:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_GUILDWAR);
			break;

			case BattleModeType.BATTLE_MODE_WORLD_BOSS:
			case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
			_isBlueFirstAttack = true;
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_WORLD_BOSS);
			break;
            case BattleModeType.BATTLE_MODE_PARTY_RAID:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_PARTY_RAID);
            break;

			case BattleModeType.BATTLE_MODE_ARENA_HISTORY:
			case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY:
			// History replays return to whatever window BattleHistoryManager holds, not to a fixed
			// window.
			LobbyDefaultWindow.SetDefaultWindow(BattleHistoryManager.ReturnLobbyWindowType);
			break;

			default:
			LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NONE);
			break;
		}
	}
	
	public static TerritorialBattleResultRecordData GetBattleRecordData()	{ return _battleResultRecordData; }

	// 전투 시작 시점 사용자 레벨.
	public static short GetBattleStartUserLevel()	{ return _battleStartUserLevel; }

	// 전투 시작 시점 사용자 레벨.
	public static int GetBattleStartUserLevelExpert()	{ return _battleStartUserLevelExpert; }

	/// <summary>
	/// Returns the enum as its int value, not as the BattleModeType itself.
	/// </summary>
	public static int GetBattleModeType()	{ return (int)_battleModeType; }
	public static bool IsEscortMode() { return _battleModeType == BattleModeType.BATTLE_MODE_ESCORT; }
	public static bool IsSimulationMode() { return _battleModeType == BattleModeType.BATTLE_MODE_SIMULATION; }
	public static bool IsTerritorialExpansion() { return _battleModeType == BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION; }
	public static bool IsTerritorialHistory() { return _battleModeType == BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY; }
	public static bool IsTerritorialDefenceRelocate() { return _battleModeType == BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_RELOCATE; }
	public static bool IsTerritorialDefenceAllocate() { return _battleModeType == BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_ALLOCATE; }

	public static bool IsGuildDeckSetting() { return _battleModeType == BattleModeType.BATTLE_MODE_GUILDWAR_DECKSETTING; }
	public static bool IsGuildWarLobby() { return _battleModeType == BattleModeType.BATTLE_MODE_GUILDWAR_LOBBY; }
	public static bool IsGuildWar() { return _battleModeType == BattleModeType.BATTLE_MODE_GUILDWARS; }

	/// <summary>
	/// Covers both campaign seasons. SetWinteam and GetMaxDeckCharCountLimit branch on this check
	/// rather than on either season alone.
	/// </summary>
	public static bool IsCampaignBattleModeAllSeason()
	{
		return (IsCampaignSeason1BattleMode() || IsCampaignSeason2BattleMode());
	}
	public static bool IsCampaignSeason1BattleMode()	{ return _battleModeType == BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1; }
	public static bool IsCampaignSeason2BattleMode()	{ return _battleModeType == BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2; }

	public static bool IsArenaBattleMode() { return _battleModeType == BattleModeType.BATTLE_MODE_ARENA; }
	public static bool IsArenaFriendlyMode() { return _battleModeType == BattleModeType.BATTLE_MODE_ARENA_FRIENDLY; }
	public static bool IsArenaTournamentMode() { return _battleModeType == BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT; }
	public static bool IsArenaHistoryMode() { return _battleModeType == BattleModeType.BATTLE_MODE_ARENA_HISTORY; }
	public static bool IsArenaTournamentHistoryMode() { return _battleModeType == BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY; }
	public static bool IsArenaTournamentObserverMode() { return _battleModeType == BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER; }
	public static bool IsArenaAIMode() { return _battleModeType == BattleModeType.BATTLE_MODE_AI_ARENA; }
	
	/// <summary>
	/// Groups the arena modes used for placement limits, fixed characters and the cost exemption.
	/// The AI arena and both history modes are not included, although SetBattleModeType sends the
	/// AI arena to the same lobby window.
	/// </summary>
	public static bool IsArena()
	{
		return (IsArenaBattleMode() || IsArenaFriendlyMode() || IsArenaTournamentMode() || IsArenaTournamentObserverMode());
	}
	public static bool IsArenaHistory()
	{
		return (IsArenaHistoryMode() || IsArenaTournamentHistoryMode());
	}

	public static bool IsSpecialRuneMode() { return _battleModeType == BattleModeType.BATTLE_MODE_RUNE_DUNGEON; }
	public static bool IsSpecialEventMode() { return _battleModeType == BattleModeType.BATTLE_MODE_EVENT_DUNGEON; }
	public static bool IsSpecialGrowthMode() { return _battleModeType == BattleModeType.BATTLE_MODE_GROWTH_DUNGEON; }
	/// <summary>
	/// Groups the rune, event and growth dungeons. In these modes IsUsableCharType limits
	/// characters to the special record's type list.
	/// </summary>
	public static bool IsSpecialTotalMode()
	{
		return 	(IsSpecialRuneMode()	||
				 IsSpecialEventMode()	||
				 IsSpecialGrowthMode());
	}
	public static bool IsDuelBattlePlayMode() { return _battleModeType == BattleModeType.BATTLE_MODE_DUEL_PLAY; }
	public static bool IsDuelBattleHistoryMode() { return _battleModeType == BattleModeType.BATTLE_MODE_DUEL_HISTORY; }
	public static bool IsDuelBattleMainMode() { return _battleModeType == BattleModeType.BATTLE_MODE_DUEL_MAIN_BATCH; }
	public static bool IsDuelBattleSettingMode() { return _battleModeType == BattleModeType.BATTLE_MODE_DUEL_DECKSETTING; }

	public static bool IsDevilCastleMode() { return _battleModeType == BattleModeType.BATTLE_MODE_DEVIL_CASTLE; }

	public static bool IsWorldBossMode()			{ return _battleModeType == BattleModeType.BATTLE_MODE_WORLD_BOSS; }
	public static bool IsWorldBossTrainingMode()	{ return _battleModeType == BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING; }
	public static bool IsWorldBossOrTraing() 
	{
		return ( _battleModeType == BattleModeType.BATTLE_MODE_WORLD_BOSS || 
				 _battleModeType == BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING);
	}

	public static bool IsNewStarDuelPlayMode() { return _battleModeType == BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY; }
	public static bool IsNewStarDuelHistoryMode() { return _battleModeType == BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_HISTORY; }
	public static bool IsNewStarDuelMainMode() { return _battleModeType == BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_MAIN_BATCH; }
	public static bool IsNewStarDuelSettingMode() { return _battleModeType == BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_DECKSETTING; }

    public static bool IsPartyRaidMode()            { return _battleModeType == BattleModeType.BATTLE_MODE_PARTY_RAID; }

	/// <summary>
	/// These modes skip the cost cap in IsOwnerDeckCheckCost: the arena group plus the duel, guild
	/// and new star duel deck-setting screens.
	/// </summary>
	public static bool IsNoneCostMode()
	{
		if( IsArena()				||
			IsDuelBattleSettingMode()||
			IsGuildDeckSetting()	||
			IsNewStarDuelSettingMode() )
			return true;

		return false;
	}

	/// <summary>
	/// True only for territorial expansion, guild war, world boss and party raid. Training world
	/// boss is not included, unlike most world boss checks that use IsWorldBossOrTraing.
	/// </summary>
	public static bool IsBattleStartUnPause()
	{
		if (IsTerritorialExpansion())
			return true;
		if (IsGuildWar())
			return true;
		if (IsWorldBossMode())
			return true;
		if (IsPartyRaidMode())
			return true;

		return false;
	}
#endregion
	public static bool IsSpeedButtonAvailable()	{ return _isSpeedButtonAvailable;}

	public static bool IsBlueFirstAttack()		{ return _isBlueFirstAttack; }

	/// <summary>
	/// Any team value other than TEAM_BLUE gets the red data, not only TEAM_RED.
	/// </summary>
	public static BattlePlayData  GetPlayData ( TeamType _team )
	{
		if( _team == TeamType.TEAM_BLUE )
			return _battlePlayBlue;

		return _battlePlayRed;
    }


	/// <summary>
	/// The owner side is worked out again on every call through GetOwnerTeam, so it follows
	/// whichever team currently holds the user's index.
	/// </summary>
	public static BattlePlayData GetOwnerPlayData()
	{
		return GetPlayData(GetOwnerTeam());
	}

	public static BattlePlayData GetEnemyPlayData()
	{
		if( GetOwnerTeam() == TeamType.TEAM_BLUE )
			return _battlePlayRed;

		return _battlePlayBlue;
    }

    /// <summary>
    /// Stores the territory history record and loads each side's deck, index, ID and level from it.
    /// The record's getters are called at once, so a record must be passed.
    /// </summary>
    public static void SetPlayDataByHistoryBattle(TerritoryHistoryBasic _historyBasic)
	{

        _territoryHistoryBasic = _historyBasic;
        _battlePlayRed.SetHistoryBattle(  _territoryHistoryBasic.GetRedBattleDeck(),
											_territoryHistoryBasic.GetRedIndex(),
											_territoryHistoryBasic.GetRedID(),
											_territoryHistoryBasic.GetRedLevel() );

		_battlePlayBlue.SetHistoryBattle( _territoryHistoryBasic.GetBlueBattleDeck(),
											_territoryHistoryBasic.GetBlueIndex(),
											_territoryHistoryBasic.GetBlueID(),
											_territoryHistoryBasic.GetBlueLevel() );

	}
	public static void SetSelectFriendCharItemData(FriendCharItemData _friendCharItemData)
	{
		_selectFriendCharItemData = _friendCharItemData;
	}
	public static FriendCharItemData GetSelectFriendCharItemData()	
	{ 
		return _selectFriendCharItemData; 
	}
	
	public static bool IsBattleBlueTeamFriend()
	{ 
		if( _selectFriendCharItemData == null )
			return false;
		return true;
	}

	/// <summary>
	/// Loads one team from simulation rows without resetting it first. The other team is left
	/// alone, so callers set each side separately.
	/// </summary>
	public static void SetPlayDataBySimulation(TeamType _team, List<SimulationBasic> _simulationList)
	{
		if (_team == TeamType.TEAM_BLUE)
			_battlePlayBlue.SetSimulation(_simulationList);
		else
			_battlePlayRed.SetSimulation(_simulationList);
	}

	/// <summary>
	/// Blue is filled from the owner's current mode deck. Red is copied from the play data stored
	/// on the territory record, not built from a deck.
	/// </summary>
	public static void SetPlayDataByTerritorialExpansion( TerritoryInvenBasic _basic )
	{
		_territoryInvenBasic = _basic;
		
		// 오너 거.
		_battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetCurrentModeDeck() );
		
		// 레드 적.
		_battlePlayRed.CopyData(_basic.GetBattlePlayData());
    }

	// 지역 방어 캐릭터 초기화.
	public static void SetPlayDataByTerritoryDefence( TerritoryInvenBasic _basic )
	{
		// Rebuilds the blue deck for defending one territory. Active character objects are decked
		// out first. Then every deck entry whose inventory character is missing, or is posted to
		// another territory, is emptied by setting its inventory index and sequence to 0. Finally
		// blue is reset and refilled from the edited list.
		_territoryInvenBasic = _basic;

		for (int i = 0; i < _battlePlayBlue.GetBattleCharDataList().Count; ++i)
		{
			// Entries with no spawned object are skipped. Among the rest, only objects active in
			// the hierarchy are decked out; inactive ones stay as they are.
			if (_battlePlayBlue.GetBattleCharDataList()[i].GetCharObject() == null)
				continue;

			if (_battlePlayBlue.GetBattleCharDataList()[i].GetCharObject().activeInHierarchy)
				_battlePlayBlue.GetBattleCharDataList()[i].DeckOut();
		}

		// Territory 0 counts as unassigned and stays in the deck. For example, with object index
		// 7, characters on territories 0 and 7 stay, while one on territory 3 has its entry
		// cleared.
		int cindex = _territoryInvenBasic.GetObjectIndex();
		List<CharDeckBasic> charList = CharDeckManager.GetCurrentModeDeck();
		for (int i = 0, iCount = charList.Count; i < iCount; ++i)
		{
			CharInvenBasic data = CharInvenManager.GetCharInvenByIndex(charList[i].GetInvenIndex());
			if (data == null)
			{
				charList[i].SetInvenIndex(0);
				charList[i].SetSequence(0);
				continue;
			}

			// The entries returned by GetCurrentModeDeck are edited in place through SetInvenIndex
			// and SetSequence before blue is given the list.
			if (data.GetTerritory() != 0 && data.GetTerritory() != cindex)
			{
				charList[i].SetInvenIndex(0);
				charList[i].SetSequence(0);
			}
		}

		// The reset has to come after the deck-out loop, because that loop reads blue's existing
		// character list to find the objects to remove.
		_battlePlayBlue.Initialize();
		_battlePlayBlue.SetPlayDataByOwner(charList);
	}

	// 재배치로 인한 1번 캐릭 슬롯 설정
	public static void SetPlayDataByTerritoryDefenceRelocation( TerritoryInvenBasic _basic )
	{
		// Resets blue and refills it from the territory deck for this record instead of the
		// current mode deck. Red is not touched.
		_territoryInvenBasic = _basic;
		_battlePlayBlue.Initialize();
		_battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetTerritoryDeck(_basic));
    }

	// 캠페인 
	public static void SetPlayDataByCampaignSelecter( CampaignModeBattleBasic _battleBasic )
	{
		// 오너 거.
		_battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetCurrentModeDeck() );
		
		// 레드 적.
		_campaignModeBattleBasic = _battleBasic;

		// Red is reset before the campaign stage is loaded into it. Blue, above, is filled from
		// the current mode deck without a reset.
		_battlePlayRed.Initialize();
        _battlePlayRed.SetCampaignExpansion(_battleBasic);
	}

	// 대륙 점령전
    public static void SetPlayDataByGuildwarCastleSelecter(GuildWarCastleBasic _battleBasic)
    {
		// 오너 거.
		_battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetCurrentDeck() );
		
		// 레드 적.
		_guildWarCastleBasic = _battleBasic;

		// Unlike the campaign setup, blue uses GetCurrentDeck here, not the mode deck. Red is
		// reset and built from the castle record plus the enemy data from GuildWarManager.
		_battlePlayRed.Initialize();
        _battlePlayRed.SetGuildwarBattle(_guildWarCastleBasic, GuildWarManager.GetEnemySimpleBattleData());
    }

	// 원정
	public static void SetPlayDataByEscort( EscortBattlePointBasic _basic )
	{
		// Stores the escort point and fills blue from the current mode deck, then builds red from
		// the escort point. CreateEscortTargetChar runs on blue only after both sides are loaded.
		_escortBattlePointBasic = _basic;
		
		// 오너 거.
		_battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetCurrentModeDeck() );
		
		_battlePlayRed.SetPlayDataByEscort(_escortBattlePointBasic);
		_battlePlayBlue.CreateEscortTargetChar();
	}
	
	/// <summary>
	/// Both teams set themselves up for arena with no arguments. No arena record is stored here.
	/// </summary>
	public static void SetPlayDataByArena()
	{
		_battlePlayBlue.SetArenaBattle();
		_battlePlayRed.SetArenaBattle();
	}

	// 특수 모드.
	public static void SetPlayDataBySpecialMode( SpecialModeBattleBasic _battleBasic )
	{
		// The stored dungeon record also drives IsUsableCharType, GetMaxDeckCharCountLimit and
		// GetBattleModeTabType for the three dungeon modes. Red is reset before loading; blue is
		// not.
		_specialModeBattleBasic = _battleBasic;

		// 오너 거.
		_battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetCurrentModeDeck() );
		
		_battlePlayRed.Initialize();
		_battlePlayRed.SetSpecialModeBattle( _specialModeBattleBasic);
	}
	
	/// <summary>
	/// Both teams set themselves up for a live duel with no input. For this mode,
	/// GetEnterLodingInvenList reads the decks from CharDeckManager and DuelModeManager instead of
	/// from these teams.
	/// </summary>
	public static void SetPlayDataByDuel()
	{
		_battlePlayBlue.SetDuelBattle();
		_battlePlayRed.SetDuelBattle();
	}
	
	public static void SetPlayDataByNewStarDuel()
	{
		_battlePlayBlue.SetNewStarDuelBattle();
		_battlePlayRed.SetNewStarDuelBattle();
	}

	/// <summary>
	/// Both sides load from the same duel record. GetEnterLodingInvenList reads that record's blue
	/// and red decks again when building the load list.
	/// </summary>
	public static void SetPlayDataDuelHistory(DuelHistoryBasic _basic)
	{
		_duelHistoryBasic = _basic;
		
		// 상대방 캐릭터로 셋팅.
		_battlePlayBlue.SetDuelHistoryBattle(_duelHistoryBasic);
		_battlePlayRed.SetDuelHistoryBattle(_duelHistoryBasic);
	}

	public static void SetPlayDataNewStarDuelHistory(NewStarDuelHistoryBasic _basic)
	{
		_newStarDuelHistoryBasic = _basic;
		
		// 상대방 캐릭터로 셋팅.
		_battlePlayBlue.SetNewStarDuelHistoryBattle(_newStarDuelHistoryBasic);
		_battlePlayRed.SetNewStarDuelHistoryBattle(_newStarDuelHistoryBasic);
	}
	/// <summary>
	/// Works the same way as the duel history setup. The stored record is read later by
	/// GetArenaBattleHistoryBasic and by the arena-history branch of the load list.
	/// </summary>
	public static void SetPlayDataArenaBattleHistory(ArenaBattleHistoryBasic _basic)
	{
        _arenaBattleHistoryBasic = _basic;

        // 상대방 캐릭터로 셋팅.
        _battlePlayBlue.SetArenaHistoryBattle(_arenaBattleHistoryBasic);
        _battlePlayRed.SetArenaHistoryBattle(_arenaBattleHistoryBasic);
	}

	/// <summary>
	/// Stores the castle record that the special-terms checks and the score read. Blue is loaded
	/// from the current mode deck and red from its castle setup.
	/// </summary>
	public static void SetPlayDataByDevilCastleMode(DevilCastleModeBasic _basic)
	{
		_devilCastleModeBasic = _basic;
		// 오너 거.
		_battlePlayBlue.SetPlayDataByOwner(CharDeckManager.GetCurrentModeDeck());

		_battlePlayRed.SetDevilCastleModeBattle();
		// With the result cleared, CalculateScore returns 0 and CheckTurnLimit fails outside the
		// ready state until SetWinteam runs again.
		_resultGamePlayElement = null;
	}

	/// <summary>
	/// Red is set from the boss record without a reset. The same record supplies the character
	/// limit and the tab key for both world boss modes.
	/// </summary>
	public static void SetPlayDataByWorldBossMode( WorldBossBasic _basic )
	{
		_worldBossBasic = _basic;
		// 오너 거.
		_battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetCurrentModeDeck() );
		
		_battlePlayRed.SetWorldBossModeBattle( _worldBossBasic);
	}

    public static void SetPlayDataByPartyRaid(PartyInvenBasic _basic)
    {
        _partyInvenBasic = _basic;
        // The record's wave is copied into PartyRaidManager's display wave before either team
        // loads. GetWaveCount reads the same wave from the stored record.
        PartyRaidManager.CurrentUIDisplayWave = _basic.CurrentWave;
        // 오너 거.
        _battlePlayBlue.SetPlayDataByOwner(CharDeckManager.GetCurrentModeDeck());

		_battlePlayRed.SetPartyRaidModeBattleStart(_partyInvenBasic);
    }

	// 임시.
	public static void SetPlayDataByDuelDeckSetting()
    {
        // 현재 블루 캐릭터 삭제
        List<BattleCharData> list = _battlePlayBlue.GetBattleCharDataList();
        // The three deck-setting methods share one pattern. They deck out blue characters whose
        // objects are active, reset blue, then refill it from a saved deck for that mode. Red is
        // never touched.
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].GetCharObject() == null)
                continue;

            if (list[i].GetCharObject().activeInHierarchy)
                list[i].DeckOut();
        }

        // 데이터 리셋
        _battlePlayBlue.Initialize();

        // Uses the duel deck, not the current mode deck.
        _battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetDuelDeck());
	}
	
	/// <summary>
	/// Same steps as the duel deck setting, but with the new star duel deck.
	/// </summary>
	public static void SetPlayDataByNewStarDuelDeckSetting()
	{
		// 현재 블루 캐릭터 삭제
		List<BattleCharData> list = _battlePlayBlue.GetBattleCharDataList();
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].GetCharObject() == null)
				continue;
			
			if (list[i].GetCharObject().activeInHierarchy)
				list[i].DeckOut();
		}
		
		// 데이터 리셋
		_battlePlayBlue.Initialize();
		
		_battlePlayBlue.SetPlayDataByOwner( CharDeckManager.GetNewStarDuelDeck());
	}
	/// <summary>
	/// Same steps again, this time filling blue from the guild war deck.
	/// </summary>
	public static void SetPlayDataByGuildWarsDefence()
	{
        // 현재 블루 캐릭터 삭제
        List<BattleCharData> list = _battlePlayBlue.GetBattleCharDataList();
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].GetCharObject() == null)
                continue;

            if (list[i].GetCharObject().activeInHierarchy)
                list[i].DeckOut();
        }

        // 데이터 리셋
        _battlePlayBlue.Initialize();

        _battlePlayBlue.SetPlayDataByOwner(CharDeckManager.GetGuildwarDeck());
	}

	/// <summary>
	/// The owner is blue only when blue's unique index equals the logged-in user's index; any other
	/// value, including an unset one, makes red the owner. Every owner or enemy lookup in the class
	/// depends on this comparison.
	/// </summary>
	public static TeamType GetOwnerTeam() 
	{ 
		if( _battlePlayBlue.GetUniqueIndex() == UserDataManager.UserData.GetUserIndex() )
			return TeamType.TEAM_BLUE;
		return TeamType.TEAM_RED;
	}
	/// <summary>
	/// Returns the opposite of GetOwnerTeam and is recomputed on every call, just as GetOwnerTeam
	/// is.
	/// </summary>
	public static TeamType GetEnemyTeam() 
	{ 
		if( GetOwnerTeam() == TeamType.TEAM_BLUE )
			return TeamType.TEAM_RED;
		return TeamType.TEAM_BLUE;
	}

	// 팀의 캐릭터 정보.
	public static List<BattleCharData>	GetTeamBattleCharList(TeamType _team)
	{
		// Any value other than TEAM_BLUE returns red's list.
		if( _team == TeamType.TEAM_BLUE )
			return _battlePlayBlue.GetBattleCharDataList();

		return _battlePlayRed.GetBattleCharDataList();
	}

	// 오너의 캐릭터 정보.
	public static List<BattleCharData>	GetOwnerBattleCharList()
	{
		if( GetOwnerTeam() == TeamType.TEAM_BLUE )
			return _battlePlayBlue.GetBattleCharDataList();
		
		return _battlePlayRed.GetBattleCharDataList();
    }

	// 적의 캐릭터 정보.
	public static List<BattleCharData>	GetEnemyBattleCharList()
	{
		if( GetOwnerTeam() == TeamType.TEAM_BLUE )
			return _battlePlayRed.GetBattleCharDataList();
		
		return _battlePlayBlue.GetBattleCharDataList();
    }

	public static uint GetEnemyUserIndex()
	{
		if (GetOwnerTeam() == TeamType.TEAM_BLUE)
			return _battlePlayRed.GetUniqueIndex();
		return _battlePlayBlue.GetUniqueIndex();
	}

	public static short GetEnemyUserLevel()
	{
		if (GetOwnerTeam() == TeamType.TEAM_BLUE)
			return _battlePlayRed.GetLevel();
		return _battlePlayBlue.GetLevel();
	}


    /// <summary>
    /// Counts list entries, including ones with no character. GetLiveChar and GetLivePer, by
    /// contrast, skip empty entries.
    /// </summary>
    public static int GetDeckCount( TeamType _team )
	{
		BattlePlayData playData = GetPlayData( _team);
		if( playData == null)
			return 0;


		List<BattleCharData> battleDataList = playData.GetBattleCharDataList();

		if( battleDataList == null )
			return 0;

		return battleDataList.Count;
	}

	/// <summary>
	/// Fixed at 3 whatever the team or mode; nothing here derives the value.
	/// </summary>
	public static int GetDeckHeight()
	{
		return 3;
	}

	public static int GetDeckValue( TeamType _team )
	{
		if( _team == TeamType.TEAM_BLUE )
			return _battlePlayBlue.GetDeckValue(false);

		return _battlePlayRed.GetDeckValue(false);
	}

	/// <summary>
	/// Gives the share of occupied entries whose character is still alive. For example, 5
	/// characters with 2 dead gives 3 / 5 = 0.6. A team value that is neither blue nor red leaves
	/// both counts at 0.
	/// </summary>
	public static float GetLivePer( TeamType _team )
	{
		int iLiveDeckValue = 0;
		int iTotalDeckValue = 0;
		
		if( _team == TeamType.TEAM_BLUE )
		{
			List<BattleCharData> battleChar = _battlePlayBlue.GetBattleCharDataList();
			for (int i = 0, iCount = battleChar.Count; i < iCount; ++i)
			{
				if (battleChar[i].GetChar() == null)
					continue;

				++iTotalDeckValue;

				if (battleChar[i].IsDie())
					continue;

				++iLiveDeckValue;
			}
		}
		else if( _team == TeamType.TEAM_RED )
		{
			List<BattleCharData> battleChar = _battlePlayRed.GetBattleCharDataList();
			for (int i = 0, iCount = battleChar.Count; i < iCount; ++i)
			{
				if (battleChar[i].GetChar() == null)
					continue;

				++iTotalDeckValue;

				if (battleChar[i].IsDie())
					continue;

				++iLiveDeckValue;
			}
		}

		// With no occupied entries, the float division 0 / 0 yields NaN, not 0.
		return (float)iLiveDeckValue / (float)iTotalDeckValue;
		

	}

	/// <summary>
	/// Counts the same living characters that GetLivePer uses as its numerator.
	/// </summary>
	public static int GetLiveChar( TeamType _team )
	{
		int iLiveDeckValue = 0;
		
		if( _team == TeamType.TEAM_BLUE )
		{
			List<BattleCharData> battleChar = _battlePlayBlue.GetBattleCharDataList();
			for (int i = 0, iCount = battleChar.Count; i < iCount; ++i)
			{
				if (battleChar[i].GetChar() == null)
					continue;

				if (battleChar[i].IsDie())
					continue;

				++iLiveDeckValue;
			}
		}
		else if( _team == TeamType.TEAM_RED )
		{
			List<BattleCharData> battleChar = _battlePlayRed.GetBattleCharDataList();
			for (int i = 0, iCount = battleChar.Count; i < iCount; ++i)
			{
				if (battleChar[i].GetChar() == null)
					continue;

				if (battleChar[i].IsDie())
					continue;

				++iLiveDeckValue;
			}
		}

		return iLiveDeckValue;
	}

	/// <summary>
	/// Counts occupied entries whose character is dead. For one team, live plus died equals
	/// GetLivePer's denominator. CheckDeathLimit compares this count with its limit.
	/// </summary>
	public static int GetDiedChar(TeamType _team)
	{
		int iDiedDeckValue = 0;

		if (_team == TeamType.TEAM_BLUE)
		{
			List<BattleCharData> battleChar = _battlePlayBlue.GetBattleCharDataList();
			for (int i = 0, iCount = battleChar.Count; i < iCount; ++i)
			{
				if (battleChar[i].GetChar() == null)
					continue;

				if (false == battleChar[i].IsDie())
					continue;

				++iDiedDeckValue;
			}
		}
		else if (_team == TeamType.TEAM_RED)
		{
			List<BattleCharData> battleChar = _battlePlayRed.GetBattleCharDataList();
			for (int i = 0, iCount = battleChar.Count; i < iCount; ++i)
			{
				if (battleChar[i].GetChar() == null)
					continue;

				if (false == battleChar[i].IsDie())
					continue;

				++iDiedDeckValue;
			}
		}

		return iDiedDeckValue;
	}

	public static int GetBackgroundMapIndex() { return _backgroundMapIndex; }
	public static void SetBackgroundMapIndex(int _index)	{ _backgroundMapIndex = _index; }

	public static void SetSimulationSeconds(float _seconds)
	{ 
		_simulationSeconds = _seconds; 
	}

	public static float GetSimulationSeconds()
	{ 
		return _simulationSeconds; 
	}

	
	/// <summary>
	/// Linear search that returns the first index holding the sequence, or -1 when none does.
	/// Duplicate sequences resolve to the lowest index.
	/// </summary>
	public static int GetArrayBySequence(List<BattleCharData> _battleDataGridList, int _sequence)
	{
		for(int i = 0; i < _battleDataGridList.Count; ++i )
		{
			if( _battleDataGridList[i].GetSequence() == _sequence )
				return i;
		}

		return -1;
	}

	/// <summary>
	/// Fills gaps in sequences 1..Count by giving each missing number to the first entry still at
	/// sequence 0. Example: sequences {1,0,3,0} give a limit of 5. Number 2 is missing, so index 1
	/// gets 2; number 4 is missing, so index 3 gets 4. The result is {1,2,3,4}.
	/// </summary>
	public static void SetDeckAutoSequenceException(List<BattleCharData> _battleDataGridList)
	{
		byte _maxSequenceCount;

		// The loop counter is a byte, so the bound is capped at 255 and at most sequence 254 can
		// be filled. The error log records when the list is larger than that.
		if( byte.MaxValue < _battleDataGridList.Count + 1)
		{
			Debug.LogError("SetDeckAutoSequenceException _battleDataGridList  Over Byte.MaxValue : " + _battleDataGridList.Count);
			_maxSequenceCount = byte.MaxValue;
		}
		else
		{
			_maxSequenceCount = (byte)(_battleDataGridList.Count + 1);
		}

		for(byte i = 1; i < _maxSequenceCount; ++i)
		{
			int iEmptyIndex = GetArrayBySequence( _battleDataGridList, i);

			if( iEmptyIndex == -1 )
			{
				// Each gap takes the first remaining 0 entry. When none is left, the gap is only
				// logged and stays empty.
				int iAutoIndex = GetArrayBySequence( _battleDataGridList, 0);

				if( iAutoIndex == -1 )
					GameUtil.Log("SetDeckAutoSequenceException : " + i + " , " + _battleDataGridList.Count);
				else
					_battleDataGridList[iAutoIndex].SetSequence(i);
			}
		}
	}

	/// <summary>
	/// Same search as GetArrayBySequence, done on the simple data's _sequence field.
	/// </summary>
	public static int GetArrayBySequenceToSimple(List<SimpleBattleData> _battleDataSimpleList, int _sequence)
	{
		for(int i = 0; i < _battleDataSimpleList.Count; ++i )
		{
			if( _battleDataSimpleList[i]._sequence == _sequence )
				return i;
		}
		
		return -1;
	}
	
	/// <summary>
	/// Follows the same gap-filling steps and byte cap as SetDeckAutoSequenceException, applied to
	/// SimpleBattleData entries.
	/// </summary>
	public static void SetDeckAutoSequenceExceptionToSimple(List<SimpleBattleData> _battleDataSimpleList)
	{
		byte _maxSequenceCount;

		if( byte.MaxValue < _battleDataSimpleList.Count + 1)
		{
			Debug.LogError("SetDeckAutoSequenceExceptionBySimple _battleDataSimpleList  Over Byte.MaxValue : " + _battleDataSimpleList.Count);
			_maxSequenceCount = byte.MaxValue;
		}
		else
		{
			_maxSequenceCount = (byte)(_battleDataSimpleList.Count + 1);
		}

		for(byte i = 1; i < _maxSequenceCount; ++i)
		{

			int iEmptyIndex = GetArrayBySequenceToSimple( _battleDataSimpleList, i);
			
			if( iEmptyIndex == -1 )
			{
				int iAutoIndex = GetArrayBySequenceToSimple( _battleDataSimpleList, 0);
				
				if( iAutoIndex == -1 )
					GameUtil.Log("SetDeckAutoSequenceExceptionBySimple : " + i + " , " + _battleDataSimpleList.Count);
				else
				{
					// The element is read, changed and stored back into its slot. This keeps the
					// new sequence in the list even if SimpleBattleData is a value type.
					SimpleBattleData copyData = _battleDataSimpleList[iAutoIndex];
					copyData._sequence = i;
					_battleDataSimpleList[iAutoIndex] = copyData;
				}
			}
		}
	}

	//--------------------------------------------------------------------------------
	//	초기화시 월드 
	//--------------------------------------------------------------------------------
	public static void CreateWorldSequence()
	{
		// 월드 시퀀스를 짜기 위한 디비 리스트에 대한 인덱스.
		int iBlueIndex = 0;
		// Assigns world sequence codes, meaning turn order, to living characters, alternating
		// sides according to the first-attack flag. Example with blue first, blue [B1,B2], red
		// [R1,R2,R3], and every character passing the next-turn check: B1=1, R1=2, B2=3. Blue is
		// then used up, so R2=4 and R3=5, and the loop ends.
		int iRedIndex = 0;

		// 월드 코드 시퀀스 나누게 될 때 0 부터 시작. 
		// - 몇몇 조건문이 0이 참가자가 아니면 턴 제어를 하지 못하도록 하는 조건 때문.
		byte iWorldSequenceCode = 1;

        // SetBattleModeType sets the flag, so the mode must be chosen before this runs.
        bool isBlueSequence = IsBlueFirstAttack();
		BattleCharData searchTargetChar = null;

		// 버프도 디버프도 아닌 턴에 밀리는 녀석들의 처리를 하나요.
		// slow 등...
		_battlePlayBlue.SetDeckSequenceException();
		// Each side's sequence exception handling runs before its sequence list is fetched, so the
		// fetched order already includes those adjustments.
		List<BattleCharData> _battleBlueGridList = _battlePlayBlue.GetBattleCharDataSequenceList();
		
		// slow 등..
		_battlePlayRed.SetDeckSequenceException();
		List<BattleCharData> _battleRedGridList = _battlePlayRed.GetBattleCharDataSequenceList();

		// Every pass either advances an index or marks a side as used up by setting its index to
		// the list count, so the loop always reaches the break once both sides are used up.
		while( true )
		{
			searchTargetChar = null;

            if (isBlueSequence)
			{
				// The scan resumes from where that side stopped. Dead characters are skipped and
				// get no code here.
				for(int i = _battleBlueGridList.Count; iBlueIndex < i; ++iBlueIndex)
				{
					if(_battleBlueGridList[iBlueIndex].IsDie())
						continue;

					// The post-increment moves past the chosen character, so the next scan on this
					// side starts after it.
					searchTargetChar = _battleBlueGridList[iBlueIndex++];
					
					break;
				}

                // When no living character is left on this side, the index is forced to the end so
                // the side counts as used up.
                if (searchTargetChar == null)
                    iBlueIndex = _battleBlueGridList.Count;
			}
			else
			{
				for(int i = _battleRedGridList.Count; iRedIndex < i; ++iRedIndex)
				{
					if(_battleRedGridList[iRedIndex].IsDie())
						continue;

					searchTargetChar = _battleRedGridList[iRedIndex++];
					
					break;
				}
				
				if (searchTargetChar == null)
					iRedIndex = _battleRedGridList.Count;
			}

			// After a character gets its code, a used-up side hands the turn to the other side.
			// Otherwise the side switches only when that character passes
			// IsPhaseStartNextTurnEnemy and the mode has no continuous turns. In world boss modes
			// IsContinuousTurn is true, so the first side numbers all its living characters before
			// the other side starts.
			if (searchTargetChar != null)
			{
				searchTargetChar.SetWorldSequence(iWorldSequenceCode++);

				if (iBlueIndex >= _battleBlueGridList.Count)
					isBlueSequence = false;
				else if (iRedIndex >= _battleRedGridList.Count)
					isBlueSequence = true;
				else if (false == searchTargetChar.IsDie() && true == searchTargetChar.IsPhaseStartNextTurnEnemy() && false == IsContinuousTurn())
					isBlueSequence = !isBlueSequence;
			}
			else
			{
				// 둘의 시퀀스를 다 분리했으면.
				if (iBlueIndex >= _battleBlueGridList.Count && iRedIndex >= _battleRedGridList.Count)
					break;

				// When the current side finds nobody, play moves to the side that still has
				// characters. If both are used up, the check above has already broken out of the
				// loop.
				if (iBlueIndex >= _battleBlueGridList.Count)
					isBlueSequence = false;
				else if (iRedIndex >= _battleRedGridList.Count)
					isBlueSequence = true;
			}
		}
	}

	/// <summary>
	/// Collects distinct character types in first-seen order, skipping empty entries. For example,
	/// types [2,3,2,1] give [2,3,1]. CheckTypeLimit relies on this list.
	/// </summary>
	public static List<int> GetBattleCharTypeList(TeamType _eTeam)
	{
		// 덱의 타입을 뽑아.
		List<int> returnCharTypeList = new List<int>();

		List<BattleCharData> battleCharList = GetTeamBattleCharList(_eTeam);
		for (int i = 0; i < battleCharList.Count; ++i)
		{
			if (battleCharList[i].GetChar() == null)
				continue;

			bool isSameType = true;
			for (int j = 0; j < returnCharTypeList.Count; ++j)
			{
				if (returnCharTypeList[j] == battleCharList[i].GetChar()._type)
				{
					isSameType = false;
					break;
				}
			}

			if (isSameType)
				returnCharTypeList.Add(battleCharList[i].GetChar()._type);
		}

		return returnCharTypeList;
	}

	/// <summary>
	/// Uses the same distinct, first-seen collection on each character's _star, for
	/// CheckGradeLimit.
	/// </summary>
	public static List<int> GetBattleCharGradeList(TeamType _eTeam)
	{
		// 덱 등급을 뽑아.
		List<int> returnCharGradeList = new List<int>();

		List<BattleCharData> battleCharList = GetTeamBattleCharList(_eTeam);
		for (int i = 0; i < battleCharList.Count; ++i)
		{
			if (battleCharList[i].GetChar() == null)
				continue;

			bool isSameType = true;
			for (int j = 0; j < returnCharGradeList.Count; ++j)
			{
				if (returnCharGradeList[j] == battleCharList[i].GetChar()._star)
				{
					isSameType = false;
					break;
				}
			}

			if (isSameType)
				returnCharGradeList.Add(battleCharList[i].GetChar()._star);
		}

		return returnCharGradeList;
	}

	
	/// <summary>
	/// Stores the winner and sets stars from 0. An owner win in campaign, guild war or territorial
	/// expansion earns 1 star, plus 1 if the owner's deaths are within the KO or survival limit,
	/// plus 1 if total turns are within the turn limit.
	/// </summary>
	public static void SetWinteam(GamePlayElement _gamePlayElement)
	{
		_winTeamType = _gamePlayElement._resultType;
        _resultStarCount = 0;

		// Wins in any other mode, and every loss, leave the star count at 0.
		if (IsOwnerWin())
		{
			// 무조건 승.
			if (IsCampaignBattleModeAllSeason())
			{
				// Campaign example: a win gives 1 star. Owner deaths of 1 against a survival limit
				// of 2 raises it to 2. Total turns of 15 against a turn limit of 12 adds nothing,
				// so the result is 2 stars.
				_resultStarCount++;

				if(_campaignModeBattleBasic != null)
				{

					// Both comparisons use <=, so hitting a limit exactly still earns the star.
					if ( _gamePlayElement._ownerTeamDieCount <= _campaignModeBattleBasic._getStarSurvivalLimit)
						_resultStarCount++;

					if ( _gamePlayElement._allTurnCount <= _campaignModeBattleBasic._getStarTurnLimit)
						_resultStarCount++;	
                }
			}
			else if (IsGuildWar())
			{
				// 무조건 승.
				_resultStarCount++;

				if(GuildInfoData.GetGuildBattleModeData() != null)
				{
					if ( _gamePlayElement._ownerTeamDieCount <= GuildInfoData.GetGuildBattleModeData()._guildBattleStarKOLimit)
						_resultStarCount++;

					if ( _gamePlayElement._allTurnCount <= GuildInfoData.GetGuildBattleModeData()._guildBattleStarTurnLimit)
						_resultStarCount++;	
                }
			}
			else if (IsTerritorialExpansion())
			{
				// 무조건 승.
				_resultStarCount++;

				TerritoryInvenBasic basic = GetTerritoryInvenBasic();

				if (basic != null)
				{
					if ( _gamePlayElement._ownerTeamDieCount <= basic.GetObjectBasic()._territorialStarKOLimit)
						_resultStarCount++;

					if ( _gamePlayElement._allTurnCount <= basic.GetObjectBasic()._territorialStarTurnLimit)
						_resultStarCount++;	
                }
			}
		}
        // The element is stored after the stars are counted, and GetOwnerDieCount and the Devil
        // Castle checks then read it.
        _resultGamePlayElement = _gamePlayElement;
	}
	
	public static ResultType GetWinTeam()
	{
		return _winTeamType;
	}

	public static int GetResultStar()
	{
		return _resultStarCount;
	}

	/// <summary>
	/// Reads the stored result without a null check, so SetWinteam must have run after any
	/// SetPlayDataByDevilCastleMode.
	/// </summary>
	public static int GetOwnerDieCount()
	{
		return _resultGamePlayElement._ownerTeamDieCount;
	}
	
	/// <summary>
	/// Only RESULT_BLUE_WIN counts as a blue win. Any other result, including RESULT_NONE, returns
	/// true when the owner is on red.
	/// </summary>
	public static bool IsOwnerWin()
	{
		if (GetWinTeam() == ResultType.RESULT_BLUE_WIN)
			return (GetOwnerTeam() == TeamType.TEAM_BLUE);
		
		return (GetOwnerTeam() == TeamType.TEAM_RED);
	}

	/// <summary>
	/// Returns the larger of the two teams' deck character counts; on a tie, blue's count is
	/// returned.
	/// </summary>
	public static int GetTeamHighCharCount()
	{
		int iBlueCharCount = _battlePlayBlue.GetDeckCharDataCount(false);
		int iRedCharCount = _battlePlayRed.GetDeckCharDataCount(false);

		if( iBlueCharCount >= iRedCharCount )
			return iBlueCharCount;
			
		return iRedCharCount;
	}

	// 해당 모드에서 선택할 수 있는 캐릭터 수.
    public static int GetMaxDeckCharCountLimit()
	{
		// The first matching mode wins, so the order of these checks matters. A missing campaign,
		// territory or world boss record gives 0, which makes IsMaxDeckCharCountLimit treat any
		// non-empty deck as full.
		if (IsCampaignBattleModeAllSeason())
		{
			CampaignModeBattleBasic basic = GetCampaignModeBattleBasic();
			if (basic == null)
				return 0;
			return basic._charSelectLimit;
		}
		if (IsTerritorialExpansion())
		{
			if (_territoryInvenBasic == null)
				return 0;
			return _territoryInvenBasic.GetObjectBasic()._attackCharSelectLimit;
		}
		// The arena limit comes from ArenaBattleManager rather than from a stored record.
		if (IsArena())
			return ArenaBattleManager.instance.GetTotalMaxCharCount();
		if (IsEscortMode())
			return EscortBattleInfoData.Info._charSelectLimit;

		if (IsSpecialTotalMode())
			return _specialModeBattleBasic._charSelectLimit;

		if (IsDuelBattleSettingMode())
			return DuelModeData.GetData()._battleMemberCount;

		if (IsDevilCastleMode())
			return _devilCastleModeBasic._charSelectLimit;

		if (IsGuildDeckSetting())
		{
			if (GuildInfoData.GetGuildBattleModeData() != null)
				return GuildInfoData.GetGuildBattleModeData()._guildDefenceMaxMember;
			// Falls back to 18 only when the guild battle data is missing. The guild war branch
			// below does the same.
			return 18;
		}

		if (IsGuildWar())
		{
			if (GuildInfoData.GetGuildBattleModeData() != null)
				return GuildInfoData.GetGuildBattleModeData()._guildBattleMaxMember;
			return 18;
		}

		if (IsTerritorialDefenceAllocate() || IsTerritorialDefenceRelocate())
		{
			if (_territoryInvenBasic == null)
				return 0;
			return _territoryInvenBasic.GetObjectBasic()._defenceCharLimit;
		}

		if (IsWorldBossOrTraing())
		{
			if (_worldBossBasic == null)
				return 0;
			return _worldBossBasic._charSelectLimit;
		}

		if (IsNewStarDuelSettingMode())
			return NewStarDuelData.GetData()._battleMemberCount;

		if (IsPartyRaidMode())
			return PartyRaidData.Data._charSelectLimit;

        // Modes with no branch, such as simulation or BATTLE_MODE_NONE, log a warning and also get
        // 18.
        Debug.LogWarning("GetMaxDeckCharCountLimit MAX!! - BattleMode : " + _battleModeType);
        return 18;
	}

	/// <summary>
	/// Reports whether the owner's deck is full (_isEndCheck false) or over the limit (_isEndCheck
	/// true). With a limit of 5, a count of 5 is full but not over; a count of 6 is both. Missing
	/// play data counts as full.
	/// </summary>
	public static bool IsMaxDeckCharCountLimit(bool _isEndCheck)
	{
		BattlePlayData battelPlayData = GetOwnerPlayData();
		if (battelPlayData == null)
			return true;

		// In arena, outside the owner's turn, the deck always counts as full, which blocks
		// placement.
		if (IsArena())
		{
			// 아레나는 Max 체크를 해야 할 때가 없다. 
			if (ArenaBattleManager.instance.IsMyTurn() == false)
				return true;

			if (_isEndCheck)
				return battelPlayData.GetDeckCharDataCount(true) > GetMaxDeckCharCountLimit();

			// Placement during an arena turn is limited by the characters newly placed this turn
			// against that turn's maximum, not by the whole deck.
			return ArenaBattleManager.instance.GetBattleCharNewBatchCountByOwner() >= ArenaBattleManager.instance.GetStateTurnMaxCharCount();
		}
		else
		{
			if (_isEndCheck)
				return battelPlayData.GetDeckCharDataCount(true) > GetMaxDeckCharCountLimit();

			return battelPlayData.GetDeckCharDataCount(true) >= GetMaxDeckCharCountLimit();
		}
		
	}

	/// <summary>
	/// Outside arena nothing is fixed. In arena, every character is fixed while it is not the
	/// owner's turn; otherwise only characters ArenaBattleManager reports as already placed are
	/// fixed.
	/// </summary>
	public static bool IsArenaFixedChar(BattleCharData _battleCharData)
	{
		if (IsArena() == false)
			return false;

		// 아레나에서 전투 진행 시 내 차례가 아니라면 모든 캐릭터 Disabled.
		if (ArenaBattleManager.instance.IsMyTurn() == false)
		{
			return true;
		}
		// 이미 배치되어있는 캐릭터.
		else if (ArenaBattleManager.instance.IsFixedBattleCharData(_battleCharData))
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Same turn check as IsArenaFixedChar, without the per-character test.
	/// </summary>
	public static bool IsArenaFixedTurn()
	{
		if (IsArena() == false)
			return false;
		
		// 아레나에서 전투 진행 시 내 차례가 아니라면 모든 캐릭터 Disabled.
		if (ArenaBattleManager.instance.IsMyTurn() == false)
		{
			return true;
		}
		
		return false;
	}



	/// <summary>
	/// Appends one CLT_HARD load entry per character on both sides to the caller's list; nothing is
	/// cleared first. Duel, new star duel and arena-history modes read their decks from saved
	/// simple data. Every other mode reads both teams' BattleCharData.
	/// </summary>
	public static void GetEnterLodingInvenList(List<CharLoadData> _returnInvenList)
	{
		if( IsDuelBattlePlayMode() )
		{
			List<SimpleBattleData> duelList = CharDeckManager.GetDuelDeckToSimpleBattleDataList();
			CharBasic charBasic = null;
			SkillBasic skillBasic = null;
			for(int i = 0, iCount = duelList.Count; i < iCount; ++i)
			{
				if( duelList[i].GetCharBasic() == null)
					continue;

				charBasic = duelList[i].GetCharBasic();
				// The skill is resolved from the character's skill code at the entry's skill
				// level, so the same character at another level may load a different skill.
				skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode(duelList[i]._skillLevel));
				
				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, duelList[i]._costumeCode));
			}

			// In a live duel the enemy side comes from DuelModeManager, not from the red team's
			// data.
			duelList = DuelModeManager.GetEnemySimpleBattleData();
			for(int i = 0, iCount = duelList.Count; i < iCount; ++i)
			{
				if( duelList[i].GetCharBasic() == null)
					continue;
				
				charBasic = duelList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode(duelList[i]._skillLevel));
				
				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, duelList[i]._costumeCode));
			}
		}
		else if( IsDuelBattleHistoryMode() )
		{
			List<SimpleBattleData> historyList = GetDuelHistoryBasic().GetBlueBattleDeck();
			CharBasic charBasic = null;
			SkillBasic skillBasic = null;
			for(int i = 0, iCount = historyList.Count; i < iCount; ++i)
			{
				if( historyList[i].GetCharBasic() == null)
					continue;
				
				charBasic = historyList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode(historyList[i]._skillLevel));
				
				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, historyList[i]._costumeCode));
			}

			historyList = GetDuelHistoryBasic().GetRedBattleDeck();
			for(int i = 0, iCount = historyList.Count; i < iCount; ++i)
			{
				if( historyList[i].GetCharBasic() == null)
					continue;
				
				charBasic = historyList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode(historyList[i]._skillLevel));
				
				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, historyList[i]._costumeCode));
			}
		}
		else if( IsNewStarDuelPlayMode() )
		{
			List<SimpleBattleData> duelList = CharDeckManager.GetNewStarDuelDeckToSimpleBattleDataList();
			CharBasic charBasic = null;
			SkillBasic skillBasic = null;
			for(int i = 0, iCount = duelList.Count; i < iCount; ++i)
			{
				if( duelList[i].GetCharBasic() == null)
					continue;
				
				charBasic = duelList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode(duelList[i]._skillLevel));
				
				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, duelList[i]._costumeCode));
			}

			duelList = NewStarDuelManager.GetEnemySimpleBattleData();
			for(int i = 0, iCount = duelList.Count; i < iCount; ++i)
			{
				if( duelList[i].GetCharBasic() == null)
					continue;
				
				charBasic = duelList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode(duelList[i]._skillLevel));
				
				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, duelList[i]._costumeCode));
			}
		}
		else if( IsNewStarDuelHistoryMode() )
		{
			List<SimpleBattleData> historyList = GetNewStarDuelHistoryBasic().GetBlueBattleDeck();
			CharBasic charBasic = null;
			SkillBasic skillBasic = null;
			for(int i = 0, iCount = historyList.Count; i < iCount; ++i)
			{
				if( historyList[i].GetCharBasic() == null)
					continue;
				
				charBasic = historyList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode(historyList[i]._skillLevel));
				
				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, historyList[i]._costumeCode));
			}
			
			historyList = GetNewStarDuelHistoryBasic().GetRedBattleDeck();
			for(int i = 0, iCount = historyList.Count; i < iCount; ++i)
			{
				if( historyList[i].GetCharBasic() == null)
					continue;
				
				charBasic = historyList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode(historyList[i]._skillLevel));
				
				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, historyList[i]._costumeCode));
			}
		}
		else if (IsArenaHistory())
		{
			List<SimpleBattleData> historyList = GetArenaBattleHistoryBasic().GetBlueBattleDeck();
			CharBasic charBasic = null;
			SkillBasic skillBasic = null;
			for (int i = 0, iCount = historyList.Count; i < iCount; ++i)
			{
				if (historyList[i].GetCharBasic() == null)
					continue;

				charBasic = historyList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode(charBasic.GetSkillCode(historyList[i]._skillLevel));

				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, historyList[i]._costumeCode));
			}

			historyList = GetArenaBattleHistoryBasic().GetRedBattleDeck();
			for (int i = 0, iCount = historyList.Count; i < iCount; ++i)
			{
				if (historyList[i].GetCharBasic() == null)
					continue;

				charBasic = historyList[i].GetCharBasic();
				skillBasic = SkillInfoData.GetSkillBasicByCode(charBasic.GetSkillCode(historyList[i]._skillLevel));

				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charBasic, skillBasic, historyList[i]._costumeCode));
			}
		}
		else
		{
			// Entries that are null, or that hold no character, are skipped. The skill and costume
			// come straight from each BattleCharData.
			int i = 0;

			List<BattleCharData> charDataTeam = GetTeamBattleCharList(TeamType.TEAM_BLUE);
			for( i = 0; i < charDataTeam.Count; ++i )
			{
				if( charDataTeam[i] == null )
					continue;
				if (charDataTeam[i].GetChar() == null)
					continue;

				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charDataTeam[i].GetChar(), charDataTeam[i].GetSkill(), charDataTeam[i].GetCostumeCode()));
			}

			charDataTeam = GetTeamBattleCharList(TeamType.TEAM_RED);
			for( i = 0; i < charDataTeam.Count; ++i )
			{
				if( charDataTeam[i] == null )
					continue;
				if (charDataTeam[i].GetChar() == null)
					continue;

				_returnInvenList.Add(new CharLoadData(CharLoadType.CLT_HARD, charDataTeam[i].GetChar(), charDataTeam[i].GetSkill(), charDataTeam[i].GetCostumeCode()));
			}
		}
	}


	/// <summary>
	/// Outside the three dungeon modes every deck passes. Inside them, one owner character with a
	/// type not in the allowed list fails the whole deck.
	/// </summary>
	public static bool IsOwnerDeckUsableCharType()
	{
		if(IsSpecialTotalMode() == false)
			return true;

		List<BattleCharData> _battleCharDataGridList = GetOwnerBattleCharList();
		for (int i = 0, iCount = _battleCharDataGridList.Count; i < iCount; ++i)
		{
			if (_battleCharDataGridList[i].GetChar() == null)
				continue;

			if (IsUsableCharType(_battleCharDataGridList[i].GetChar()._type) == false)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Cost is not checked in the modes listed by IsNoneCostMode. Missing owner play data fails the
	/// check.
	/// </summary>
	public static bool IsOwnerDeckCheckCost()
	{
		if (IsNoneCostMode() == true)
			return true;

		BattlePlayData battelPlayData = GetOwnerPlayData();
		if (battelPlayData == null)
			return false;

		// A deck cost equal to the user's maximum passes; only a cost above it fails.
		if (battelPlayData.GetDeckCost() > UserDataManager.UserData.GetMaxDeckCost())
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Only the three dungeon modes restrict types. An empty allowed list makes every type unusable
	/// there.
	/// </summary>
	public static bool IsUsableCharType(int _charType)
	{
		if( IsSpecialTotalMode())
		{
			List<int> result = _specialModeBattleBasic._usableCharTypeCodeList;
			for(int i = 0; i < result.Count; ++i)
			{
				if( result[i] == _charType)
					return true;
			}

			return false;
		}

		return true;
	}

	/// <summary>
	/// Maps exactly 6, 9 and 12 characters to their batch types. Any other count, such as 7 or 0,
	/// gets the nine-character type.
	/// </summary>
	public static AutoDeckBatchType GetAutoDeckBatchType( int _charCount )
	{
		switch( _charCount )
		{
		case 6:
			return AutoDeckBatchType.ADBT_SIX;
			
		case 9:
			return AutoDeckBatchType.ADBT_NINE;
			
		case 12:
			return AutoDeckBatchType.ADBT_TWELVE;
		}

		return AutoDeckBatchType.ADBT_NINE;
	}

	/// <summary>
	/// Returns a per-mode key taken from the mode's record: the deck save index, territory object
	/// index, boss code or dungeon index. Other modes, and a missing record, return 0.
	/// </summary>
	public static int GetBattleModeTabType()
	{
		switch(_battleModeType)
		{
		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
		case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
			if(_specialModeBattleBasic != null)
				return _specialModeBattleBasic._deckSaveIndex;
			break;

		case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
		case BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_ALLOCATE:
			if(_territoryInvenBasic != null)
				return _territoryInvenBasic.GetObjectIndex();
			break;

		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
			if(_worldBossBasic != null)
				return _worldBossBasic._bossCode;
			break;

		case BattleModeType.BATTLE_MODE_PARTY_RAID:
			if (_partyInvenBasic != null)
				return _partyInvenBasic.DungeonIndex;
			break;
		}

		return 0;
	}

	/// <summary>
	/// True only for the two world boss modes.
	/// </summary>
	public static bool IsGridItemHide()
	{

		switch (_battleModeType)
		{
		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
		return true;
		}

		return false;
	}

	/// <summary>
	/// Gives the owner's remaining HP over their total max HP. For example, 300 remaining out of
	/// 1000 gives 0.3. CalculateScore multiplies by this rate.
	/// </summary>
	public static float GetBattleCharTotalRemainHPRate()
	{
		float fRemainHP = GetBattleCharRemainHP();
		float fTotalHP = GetBattleCharTotalHP();

		// When the owner has no occupied entries, the total is 0 and the float division yields
		// NaN.
		return fRemainHP / fTotalHP;
    }

	/// <summary>
	/// Sums current health over the owner's occupied entries.
	/// </summary>
	public static float GetBattleCharRemainHP()
	{
		float fRemainHP = 0.0f;

		// 전부 골라서. 
		List<BattleCharData> battleDataGridList = GetTeamBattleCharList(GetOwnerTeam());
		for (int i = 0; i < battleDataGridList.Count; ++i)
		{
			if (battleDataGridList[i].GetChar() == null)
				continue;

			float fCharHP = battleDataGridList[i].GetCurrentHealth();
			// Only positive health is added, so characters at or below zero HP contribute nothing
			// instead of lowering the sum.
			if (fCharHP > 0.0f)
				fRemainHP += fCharHP;
		}

		return fRemainHP;
	}

	/// <summary>
	/// Sums positive max health over the same owner entries that GetBattleCharRemainHP reads.
	/// </summary>
	public static float GetBattleCharTotalHP()
	{
		float fTotalHP = 0.0f;

		// 전부 골라서. 
		List<BattleCharData> battleDataGridList = GetTeamBattleCharList(GetOwnerTeam());
		for (int i = 0; i < battleDataGridList.Count; ++i)
		{
			if (battleDataGridList[i].GetChar() == null)
				continue;

			float fCharHP = battleDataGridList[i].GetMaxHealth();
			if (fCharHP > 0.0f)
				fTotalHP += fCharHP;
		}

		return fTotalHP;
	}

	/// <summary>
	/// Returns false for the listed duel, new star duel, arena and territorial placement or history
	/// modes, and true for every other mode.
	/// </summary>
	public static bool IsLeaveSaveDeck()
	{
		// 세밀한 배치 종류 이므로 기존에 가지고 있던 정보를 보여줄 필요가 없다.
		switch (_battleModeType)
		{
		case BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_ALLOCATE:
		case BattleModeType.BATTLE_MODE_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_DUEL_DECKSETTING:
		case BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_DECKSETTING:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_HISTORY:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
		case BattleModeType.BATTLE_MODE_ARENA:
		case BattleModeType.BATTLE_MODE_ARENA_FRIENDLY:
		case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT:
		case BattleModeType.BATTLE_MODE_ARENA_HISTORY:
        case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY:
        case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
        case BattleModeType.BATTLE_MODE_DUEL_HISTORY:
        case BattleModeType.BATTLE_MODE_DUEL_PLAY:
            return false;
		}
		return true;

	}

	/// <summary>
	/// True only on the duel or new star duel main screen while that mode's manager reports a
	/// positive restart time.
	/// </summary>
	public static bool IsDuelRestartable()
	{
		bool restartable = false;
		if (IsDuelBattleMainMode())
		{
			if (DuelModeManager.GetRestartableSec() > 0f)
			{
				restartable = true;
			}
		}
		else if (IsNewStarDuelMainMode())
		{
			if (NewStarDuelManager.GetRestartableSec() > 0f)
			{
				restartable = true;
			}
		}

		// A true result also shows a message box as a side effect. If no FindObjectManager
		// instance exists, the box is skipped but true is still returned.
		if (restartable && FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1821), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		return restartable;
	}


	// 연속 턴을 가지는 모드 
	public static bool IsContinuousTurn()
	{
		// Only the two world boss modes have continuous turns. CreateWorldSequence reads this to
		// stop the side switch.
		if (IsWorldBossOrTraing())
			return true;

		return false;
	}
	
	/// <summary>
	/// True for both world boss modes, party raid and tournament observer; false for every other
	/// mode.
	/// </summary>
	public static bool IsGameResultBattleEnd()
	{
		if(IsWorldBossOrTraing())
			return true;
		if(IsPartyRaidMode())
			return true;
        if (IsArenaTournamentObserverMode())
            return true;
    
		return false;
	}

	/// <summary>
	/// Only the enemy side, in world boss or training, is affected.
	/// </summary>
	public static bool IsWorldBossUIBan( TeamType _teamType )
	{
		if ( IsWorldBossOrTraing() && GetEnemyTeam() == _teamType )
			return true;
		return false;
	}
	/// <summary>
	/// With no castle record it returns all zeros. Otherwise each of the three terms scores 1 or 0,
	/// and their sum (0 to 3) sets the score bonus.
	/// </summary>
	public static DevilCastleClearData GetDevilCastleClearData()
	{

		DevilCastleClearData clearData = new DevilCastleClearData(0, 0, 0, 0);

		if (_devilCastleModeBasic == null)
			return clearData;

		clearData._specialTerms1 = (CheckSpecialTermsByType(_devilCastleModeBasic._specialTermsType1, _devilCastleModeBasic._specialTermsValue1)) ? 1 : 0;
		clearData._specialTerms2 = (CheckSpecialTermsByType(_devilCastleModeBasic._specialTermsType2, _devilCastleModeBasic._specialTermsValue2)) ? 1 : 0;
		clearData._specialTerms3 = (CheckSpecialTermsByType(_devilCastleModeBasic._specialTermsType3, _devilCastleModeBasic._specialTermsValue3)) ? 1 : 0;
		
		// The terms are evaluated first because CalculateScore needs the count of passed terms.
		clearData._clearScore =  CalculateScore(clearData._specialTerms1 + clearData._specialTerms2 + clearData._specialTerms3);

		return clearData;
    }
	
	/// <summary>
	/// Every term fails once the stored result is a red win. With no stored result, the terms are
	/// still evaluated.
	/// </summary>
	public static bool CheckSpecialTermsByType(int _type, int _value)
	{

		// The red-win test is on the result type itself, not on the owner's side, so a win for an
		// owner on red would also fail here.
		if (_resultGamePlayElement != null && _resultGamePlayElement._resultType == ResultType.RESULT_RED_WIN)
			return false;

		switch((DevilCastleSpecialTermsType)_type)
		{
		case DevilCastleSpecialTermsType.DCSTT_TYPE_LIMIT:
			return CheckTypeLimit(_value);

		case DevilCastleSpecialTermsType.DCSTT_GRADE_LIMIT:
			return CheckGradeLimit(_value);

		case DevilCastleSpecialTermsType.DCSTT_CHAR_LIMIT:
			return CheckCharLimit(_value);

		case DevilCastleSpecialTermsType.DCSTT_DEATH_LIMIT:
			return CheckDeathLimit(_value);

		case DevilCastleSpecialTermsType.DCSTT_TURN_LIMIT:
			return CheckTurnLimit(_value);

		case DevilCastleSpecialTermsType.DCSTT_COST_LIMIT:
			return CheckCostLimit(_value);

		default:
			GameUtil.Log("DevilCastleManager - CheckSpecialTermsByType Invaild Type " + _type);
			return false;
		}
	}

	/// <summary>
	/// Returns 0 without a stored result or after a red win. Otherwise the score is (damage ×
	/// remaining-HP rate / total turns) × bonus rate × the Devil Castle constant, rounded to the
	/// nearest int.
	/// </summary>
	static private int CalculateScore(int _clearSpecialTermsCount)
	{
		if (_resultGamePlayElement == null)
			return 0;

		if (_resultGamePlayElement._resultType == ResultType.RESULT_RED_WIN)
			return 0;

		uint _userTotlaDamage = BattleSummaryManager.GetTotalDamage( GetOwnerTeam() );
		float _remainHealthPercent = GetBattleCharTotalRemainHPRate();
		int _allTrunCount = _resultGamePlayElement._allTurnCount;
		float _bonusRate = DevilCastleData.GetBounsRate(_clearSpecialTermsCount);

		// Worked example: damage 12000, rate 0.5, 10 turns, bonus 1.5 and constant 2 give (12000 ×
		// 0.5 / 10) × 1.5 × 2 = 1800.
		float _score = ((_userTotlaDamage * _remainHealthPercent) / _allTrunCount) * _bonusRate * DevilCastleData.GetDevilPointConst();

		return Mathf.RoundToInt(_score);
	}

	/// <summary>
	/// Passes when no owner character has the given type, so the value names a banned type.
	/// </summary>
	static private bool CheckTypeLimit(int _value)
	{
		List<int> result = GetBattleCharTypeList(GetOwnerTeam());

		for(int i = 0; i < result.Count; ++i)
		{
			if(result[i] == _value)
				return false;
		}

		return true;
	}

	/// <summary>
	/// Passes when no owner character's grade is above the value; a grade equal to the value is
	/// allowed.
	/// </summary>
	static private bool CheckGradeLimit(int _value)
	{
		List<int> result = GetBattleCharGradeList(GetOwnerTeam());
		
		for(int i = 0; i < result.Count; ++i)
		{
			if(result[i] > _value)
				return false;
		}
		
		return true;
	}

	/// <summary>
	/// Passes when the owner's deck character count is at most the value. Missing play data fails.
	/// </summary>
	static private bool CheckCharLimit(int _value)
	{
		BattlePlayData battelPlayData = GetOwnerPlayData();
		
		if (battelPlayData == null)
			return false;
		
		if (battelPlayData.GetDeckCharDataCount(true) > _value)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Outside the ready state, passes when the owner's dead count is at most the value.
	/// </summary>
	static private bool CheckDeathLimit(int _value)
	{
		// 전투 준비 상태에서는 검사하지 않는다.
		if (_battlePlayStateType == BattlePlayStateType.BPST_BATTLE_READY)
			return true;

		if( GetDiedChar( GetOwnerTeam() ) > _value )
			return false;
		return true;
	}

	/// <summary>
	/// Outside the ready state, passes when total turns are at most the value.
	/// </summary>
	static private bool CheckTurnLimit(int _value)
	{
		// 전투 준비 상태에서는 검사하지 않는다.
		if (_battlePlayStateType == BattlePlayStateType.BPST_BATTLE_READY)
			return true;

		// Outside the ready state, a missing result fails the term.
		if ( _resultGamePlayElement == null )
			return false;

		if(_resultGamePlayElement._allTurnCount > _value)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Passes when the owner's deck cost is at most the value. Missing play data fails.
	/// </summary>
	static private bool CheckCostLimit(int _value)
	{
		BattlePlayData battelPlayData = GetOwnerPlayData();
		
		if (battelPlayData == null)
			return false;
		
		if (battelPlayData.GetDeckCost() > _value)
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// True only in party raid, for the enemy team, while the state is BPST_BATTLE_PLAY. All three
	/// conditions must hold.
	/// </summary>
	public static bool IsPartyRaidEnemy(TeamType _teamType)
	{
		if (false == IsPartyRaidMode())
			return false;

		if (GetEnemyTeam() != _teamType)
			return false;

		if (_battlePlayStateType != BattlePlayStateType.BPST_BATTLE_PLAY)
			return false;

		return true;
	}

    /// <summary>
    /// Resets red and loads it from the next wave's simulation rows. Blue, and its characters, are
    /// left unchanged between waves.
    /// </summary>
    public static void SetPlayDataWave(List<SimulationBasic> _simulationList)
    {
        _battlePlayRed.Initialize();
        _battlePlayRed.SetSimulation(_simulationList);
    }

    /// <summary>
    /// Party raid is the only wave mode.
    /// </summary>
    public static bool IsWaveMode()
    {
        if (BattlePlayManager.IsPartyRaidMode())
            return true;

        return false;
    }

    /// <summary>
    /// Returns the stored party raid record's current wave. Other modes, and party raid with no
    /// record, report 1.
    /// </summary>
    public static int GetWaveCount()
    {
        switch (_battleModeType)
        {
            case BattleModeType.BATTLE_MODE_PARTY_RAID:
                if (_partyInvenBasic != null)
                    return _partyInvenBasic.CurrentWave;
                break;
        }

        return 1;
    }
}
