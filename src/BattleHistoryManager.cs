/*
 * Keeps arena battle histories in static in-memory tables keyed by tab index, one for regular
 * arena (history type 1) and one for tournament (type 2). Each insert also widens two per-tab
 * bounds: the start table keeps the smallest battle index seen and the last table keeps the
 * largest, with 0 meaning none. ReGameInit empties all of them. Season markers in PlayerPrefs make
 * IsHistoryNew report true until SaveHistorySeason stores the current seasons.
 */
using UnityEngine;
using System.Collections.Generic;




public static class BattleHistoryManager {
	/// <summary>
	/// One list per tab, in insertion order. Nothing here sorts them.
	/// </summary>
	static Dictionary<int, List<ArenaBattleHistoryBasic>> _arenaHistoryTable
															= new Dictionary<int, List<ArenaBattleHistoryBasic>>();
	static Dictionary<int, List<ArenaBattleHistoryBasic>> _arenaTournamentHistoryTable
															= new Dictionary<int, List<ArenaBattleHistoryBasic>>();

	static Dictionary<int, uint> _startArenaHistoryBattleIndexTable
															= new Dictionary<int, uint>();
	static Dictionary<int, uint> _startArenaTournamentHistoryBattleIndexTable
															= new Dictionary<int, uint>();
	static Dictionary<int, uint> _lastArenaHistoryBattleIndexTable
															= new Dictionary<int, uint>();
	static Dictionary<int, uint> _lastArenaTournamentHistoryBattleIndexTable
															= new Dictionary<int, uint>();

	static LobbyWindowType _returnLobbyWindowType			= LobbyWindowType.LWT_NONE;
	public static LobbyWindowType ReturnLobbyWindowType		{
																// The stored value is masked by tournament state.
																// LWT_ARENA reads as LWT_NONE while a tournament
																// week is open, and LWT_ARENA_TOURNAMENT reads as
																// LWT_NONE at any other time. Other values pass
																// through unchanged.
																get {
																	if( ArenaTournamentManager.GetOpenState() == ArenaTournamentOpenState.ATOS_OPEN_WEEK && _returnLobbyWindowType == LobbyWindowType.LWT_ARENA )
																		return LobbyWindowType.LWT_NONE;
																	if( ArenaTournamentManager.GetOpenState() != ArenaTournamentOpenState.ATOS_OPEN_WEEK && _returnLobbyWindowType == LobbyWindowType.LWT_ARENA_TOURNAMENT )
																		return LobbyWindowType.LWT_NONE;

																	return _returnLobbyWindowType;
																}
																set {
																	_returnLobbyWindowType = value;
																}
															}



	/// <summary>
	/// Clears the lists, both pairs of bounds and the return target together, so nothing carries
	/// over into the next session.
	/// </summary>
	public static void ReGameInit()
	{
		_arenaHistoryTable.Clear();
		_arenaTournamentHistoryTable.Clear();
		_returnLobbyWindowType = LobbyWindowType.LWT_NONE;

		_startArenaHistoryBattleIndexTable.Clear();
		_startArenaTournamentHistoryBattleIndexTable.Clear();
		_lastArenaHistoryBattleIndexTable.Clear();
		_lastArenaTournamentHistoryBattleIndexTable.Clear();
	}



	public static uint GetStartArenaBattleIndex( int _tabIndex )
	{
		if( _startArenaHistoryBattleIndexTable.ContainsKey( _tabIndex ) == true ) {
			return _startArenaHistoryBattleIndexTable[ _tabIndex ];
		}
		// A tab that is missing reads as 0, the same value as "unset".
		return 0;
	}
	public static void SetStartArenaBattleIndex( int _tabIndex, uint _battleIndex )
	{
		uint oldIndex = 0;
		if( _startArenaHistoryBattleIndexTable.ContainsKey( _tabIndex ) == true ) {
			oldIndex = _startArenaHistoryBattleIndexTable[ _tabIndex ];
		}
		else {
			_startArenaHistoryBattleIndexTable.Add( _tabIndex, 0 );
		}

		// A stored 0 counts as unset, so the first value is always taken. After that only a
		// smaller index replaces it: with 120 stored, setting 100 gives 100, while setting 130
		// keeps 120.
		if( oldIndex == (uint)0 || oldIndex > _battleIndex ) {
			_startArenaHistoryBattleIndexTable[ _tabIndex ] = _battleIndex;
		}
	}

	public static uint GetStartTournamentBattleIndex( int _tabIndex )
	{
		if( _startArenaTournamentHistoryBattleIndexTable.ContainsKey( _tabIndex ) == true ) {
			return _startArenaTournamentHistoryBattleIndexTable[ _tabIndex ];
		}
		return 0;
	}
	public static void SetStartTournamentBattleIndex( int _tabIndex, uint _battleIndex )
	{
		uint oldIndex = 0;
		if( _startArenaTournamentHistoryBattleIndexTable.ContainsKey( _tabIndex ) == true ) {
			oldIndex = _startArenaTournamentHistoryBattleIndexTable[ _tabIndex ];
		}
		else {
			_startArenaTournamentHistoryBattleIndexTable.Add( _tabIndex, 0 );
		}

		if( oldIndex == (uint)0 || oldIndex > _battleIndex ) {
			_startArenaTournamentHistoryBattleIndexTable[ _tabIndex ] = _battleIndex;
		}
	}



	public static uint GetLastArenaBattleIndex( int _tabIndex )
	{
		if( _lastArenaHistoryBattleIndexTable.ContainsKey( _tabIndex ) == true ) {
			return _lastArenaHistoryBattleIndexTable[ _tabIndex ];
		}
		return 0;
	}
	public static void SetLastArenaBattleIndex( int _tabIndex, uint _battleIndex )
	{
		uint oldIndex = 0;
		if( _lastArenaHistoryBattleIndexTable.ContainsKey( _tabIndex ) == true ) {
			oldIndex = _lastArenaHistoryBattleIndexTable[ _tabIndex ];
		}
		else {
			_lastArenaHistoryBattleIndexTable.Add( _tabIndex, 0 );
		}

		// An equal or larger index replaces the stored one, so 120 followed by 130 gives 130, and
		// a later 100 is ignored.
		if( oldIndex <= _battleIndex ) {
			_lastArenaHistoryBattleIndexTable[ _tabIndex ] = _battleIndex;
		}
	}

	public static uint GetLastTournamentBattleIndex( int _tabIndex )
	{
		if( _lastArenaTournamentHistoryBattleIndexTable.ContainsKey( _tabIndex ) == true ) {
			return _lastArenaTournamentHistoryBattleIndexTable[ _tabIndex ];
		}
		return 0;
	}
	public static void SetLastTournamentBattleIndex( int _tabIndex, uint _battleIndex )
	{
		uint oldIndex = 0;
		if ( _lastArenaTournamentHistoryBattleIndexTable.ContainsKey( _tabIndex ) == true ) {
			oldIndex = _lastArenaTournamentHistoryBattleIndexTable[ _tabIndex ];
		}
		else {
			_lastArenaTournamentHistoryBattleIndexTable.Add( _tabIndex, 0 );
		}

		if( oldIndex <= _battleIndex ) {
			_lastArenaTournamentHistoryBattleIndexTable[ _tabIndex ] = _battleIndex;
		}
	}



	public static void InsertArenaPrevPhaseHistory( int _tabIndex, ArenaBattleHistoryBasic _basic )
	{
		// The bounds are updated before the append. The list keeps call order and does not check
		// for duplicates, so inserting the same battle twice lists it twice.
		SetStartArenaBattleIndex( _tabIndex, _basic.BattleIndex );
		SetLastArenaBattleIndex( _tabIndex, _basic.BattleIndex );

		if( _arenaHistoryTable.ContainsKey( _tabIndex ) == true ) {
			_arenaHistoryTable[ _tabIndex ].Add( _basic );
		}
		else {
			_arenaHistoryTable.Add( _tabIndex, new List<ArenaBattleHistoryBasic>() );
			_arenaHistoryTable[ _tabIndex ].Add( _basic );
		}
	}

	public static void InsertArenaTournamentHistory( int _tabIndex, ArenaBattleHistoryBasic _basic )
	{
		SetStartTournamentBattleIndex( _tabIndex, _basic.BattleIndex );
		SetLastTournamentBattleIndex( _tabIndex, _basic.BattleIndex );

		if( _arenaTournamentHistoryTable.ContainsKey( _tabIndex ) == true ) {
			_arenaTournamentHistoryTable[ _tabIndex ].Add( _basic );
		}
		else {
			_arenaTournamentHistoryTable.Add( _tabIndex, new List<ArenaBattleHistoryBasic>() );
			_arenaTournamentHistoryTable[ _tabIndex ].Add( _basic );
		}
	}



	/// <summary>
	/// Returns the stored list itself, not a copy, so callers see later inserts and clears. A
	/// history type other than 1 or 2, or an unknown tab, returns null.
	/// </summary>
	public static List<ArenaBattleHistoryBasic> GetArenaHistoryBasicList( int _historyType, int _tabType )
	{
		if( _historyType == 1 ) {
			if( _arenaHistoryTable.ContainsKey( _tabType ) == true ) {
				return _arenaHistoryTable[ _tabType ];
			}
		}
		else if( _historyType == 2 ) {
			if( _arenaTournamentHistoryTable.ContainsKey( _tabType ) == true ) {
				return _arenaTournamentHistoryTable[ _tabType ];
			}
		}

		return null;
	}

	public static ArenaBattleHistoryBasic GetArenaHistoryBasicByIndex( uint _battleIndex, int _historyType )
	{
		// Searches every tab and returns the first entry with that battle index, in dictionary
		// enumeration order, or null if none matches.
		if( _historyType == 1 ) {
			foreach( var elem in _arenaHistoryTable ) {
				if( elem.Value == null )
					continue;

				List<ArenaBattleHistoryBasic> basicList = _arenaHistoryTable[ elem.Key ];
				for( int i = 0, max = basicList.Count; i < max; ++i ) {
					if( basicList[ i ].BattleIndex == _battleIndex ) {
						return basicList[ i ];
					}
				}
			}
		}
		else if( _historyType == 2 ) {
			foreach( var elem in _arenaTournamentHistoryTable ) {
				if( elem.Value == null )
					continue;

				List<ArenaBattleHistoryBasic> basicList = _arenaTournamentHistoryTable[ elem.Key ];
				for( int i = 0, max = basicList.Count; i < max; ++i ) {
					if( basicList[ i ].BattleIndex == _battleIndex ) {
						return basicList[ i ];
					}
				}
			}
		}

		return null;
	}



	public static void SetArenaBattleHistoryViewCount( uint _battleIndex, int _viewCount, int _tabType, int _historyType )
	{
		List<ArenaBattleHistoryBasic> basicList = GetArenaHistoryBasicList( _historyType, _tabType );
		if( basicList == null )
			return;

		// Only the first matching entry in the chosen tab is changed.
		for( int i = 0, max = basicList.Count; i < max; ++i ) {
			if( basicList[ i ].BattleIndex == _battleIndex ) {
				basicList[ i ].ViewCount = _viewCount;
				break;
			}
		}
	}



	public static bool IsHistoryNew()
	{
		// GetInt returns 0 for a missing key, so a user with no saved marker sees history as new
		// whenever the current season index is non-zero.
		int historySeasonIndex = PlayerPrefs.GetInt( "_ath_si_" + UserDataManager.UserData.GetUserIndex() );

		ArenaTournamentInfo arenaTournamentInfo = ArenaTournamentManager.ArenaTournamentInfo;
		// This check is skipped when no tournament info is loaded, leaving only the arena season
		// comparison.
		if( arenaTournamentInfo != null && arenaTournamentInfo.SeasonIndex != historySeasonIndex )
			return true;

		int arenaSeasonIndex = PlayerPrefs.GetInt( "_ah_si_" + UserDataManager.UserData.GetUserIndex() );
		if( arenaSeasonIndex != ArenaManager.GetSeason() )
			return true;

		return false;
	}

	public static void SaveHistorySeason()
	{
		ArenaTournamentInfo arenaTournamentInfo = ArenaTournamentManager.ArenaTournamentInfo;
		// The tournament season is written only when info exists, so its mismatch can persist
		// until a later save made while info is loaded.
		if( arenaTournamentInfo != null ) {
			PlayerPrefs.SetInt( "_ath_si_" + UserDataManager.UserData.GetUserIndex(), arenaTournamentInfo.SeasonIndex );
		}
		PlayerPrefs.SetInt( "_ah_si_" + UserDataManager.UserData.GetUserIndex(), ArenaManager.GetSeason() );
		PlayerPrefs.Save();
	}



	/// <summary>
	/// Empties the arena list for this tab but leaves its start and last indexes unchanged. Callers
	/// holding this list see it emptied too.
	/// </summary>
	public static void ClearArenaPrevPhaseHistoryList( int _tabIndex )
	{
		if( _arenaHistoryTable.ContainsKey( _tabIndex ) == true ) {
			_arenaHistoryTable[ _tabIndex ].Clear();
		}
	}
}
