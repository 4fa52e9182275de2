/*
 * Keeps the local player's New Star duel history in two lists: attack battles, where the player
 * was blue, and defence battles otherwise. It also tracks which battles are new to the UI.
 * _lastSelectBattleIndex is the highest battle index inserted, and _lastUpdateBattleIndex is the
 * highest one the player has seen, saved per user in PlayerPrefs. LoadDuelHistoryUINewLastIndex
 * reads the seen mark, InsertHistory raises the highest index, GUIGetHistoryTabIndex picks a tab
 * from the gap, and CheckUILastUpdateIndex closes the gap.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

public static class NewStarDuelHistoryManager
{
	public static void ReGameInit()
	{
		_defenceHistoryList.Clear();
		_attackHistoryList.Clear();
		
		_lastUpdateBattleIndex = 0;
		_lastSelectBattleIndex = 0;
	}
	
	static List<NewStarDuelHistoryBasic> _defenceHistoryList = new List<NewStarDuelHistoryBasic>();
	static List<NewStarDuelHistoryBasic> _attackHistoryList = new List<NewStarDuelHistoryBasic>();
	static uint _lastSelectBattleIndex = 0;
	static uint _lastUpdateBattleIndex = 0;
	static bool _battleOutToDuelMainMove = false;

	public static List<NewStarDuelHistoryBasic> GetDefenceHistoryList()	
	{
		return _defenceHistoryList;
	}
	
	public static List<NewStarDuelHistoryBasic> GetAttackHistoryList()	
	{
		return _attackHistoryList;
	}
	
	public static uint GetLastUpdateBattleIndex()
	{
		return _lastUpdateBattleIndex;
	}
	
	public static void SetBattleOutToDuelMainMove( bool _move )
	{
		_battleOutToDuelMainMove = _move;
	}
	
	public static uint GetLastIndex()
	{
		return _lastSelectBattleIndex;
	}
	
	public static int GUIGetHistoryTabIndex( int _defaultTabIndex )
	{
		bool battleOutToDuelMainMove = _battleOutToDuelMainMove;
		// One-shot flag: it is read and cleared on every call, whichever tab is returned.
		_battleOutToDuelMainMove = false;
		// Only when unseen battles exist: a new defence battle selects tab 0, otherwise tab 1 if
		// the flag was set and attack history exists. Example: seen mark 10 with defence indices 8
		// and 12 returns 0.
		if( GetLastIndex() > GetLastUpdateBattleIndex() )
		{
			// Scans every entry because the list order depends on where the battles came from.
			// Already-seen indices are skipped.
			for( int i = _defenceHistoryList.Count - 1; i >= 0; i-- )
			{
				if( _defenceHistoryList[i].GetBattleIndex() <= GetLastUpdateBattleIndex() )
					continue;
					
				if( _defenceHistoryList[i].GetBattleIndex() > GetLastUpdateBattleIndex() )
					return 0;
			}
			if( battleOutToDuelMainMove && _attackHistoryList.Count > 0 )
				return 1;
		}
		return _defaultTabIndex;
	}
	
	public static NewStarDuelHistoryBasic GetDuelHistoryBasicByIndex( uint _battleIndex )
	{
		int i = 0;
		int sz = 0;
		for( i = 0, sz = _defenceHistoryList.Count; i < sz; i++ )
			if( _battleIndex == _defenceHistoryList[i].GetBattleIndex() )
				return _defenceHistoryList[i];
				
		for( i = 0, sz = _attackHistoryList.Count; i < sz; i++ )
			if( _battleIndex == _attackHistoryList[i].GetBattleIndex() )
				return _attackHistoryList[i];
		return null;
	}
	
	public static void InsertHistory( NewStarDuelHistoryBasic _basic )
	{
		// The highest index is raised before the duplicate check, so it moves even for a battle
		// that is already listed.
		if( _lastSelectBattleIndex <= _basic.GetBattleIndex() )
		{
			_lastSelectBattleIndex = _basic.GetBattleIndex();
		}
			
		if( _basic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex() )
		{
			// Duplicates are checked only within the list the battle belongs to.
			for( int i = 0, sz = _attackHistoryList.Count; i < sz; ++i )
				if( _attackHistoryList[i].GetBattleIndex() == _basic.GetBattleIndex() )
					return;
			_attackHistoryList.Add( _basic );
			return;
		}
		else
		{
			for( int i = 0, sz = _defenceHistoryList.Count; i < sz; ++i )
				if( _defenceHistoryList[i].GetBattleIndex() == _basic.GetBattleIndex() )
					return;
			_defenceHistoryList.Add( _basic );
		}		
	}
	
	public static void InsertBattleHistory( int _balanceVer, uint _battleIndex, int _randSeed, string _blueDeck, string _redDeck )
	{
		// Searches defence first, then attack; an unknown battle index is ignored.
		NewStarDuelHistoryBasic basic = GetDuelHistoryBasicByIndex( _battleIndex );
		if( basic == null )
			return;
		basic.SetBattleHistory( _balanceVer, _randSeed, _blueDeck, _redDeck );
	}

	public static void LoadDuelHistoryUINewLastIndex()
	{
		// A missing key reads as 0, so every battle then counts as new.
		_lastUpdateBattleIndex = (uint)PlayerPrefs.GetInt( UserDataManager.UserData.GetUserIndex().ToString() + "_newStarDuelHistoryUINewLastIndex2" );
	}
	
	public static void CheckUILastUpdateIndex()
	{
		// Only moves forward, and writes PlayerPrefs only when the mark changes.
		if( GetLastUpdateBattleIndex() < GetLastIndex() )
		{
			_lastUpdateBattleIndex = GetLastIndex();
			PlayerPrefs.SetInt( UserDataManager.UserData.GetUserIndex().ToString() + "_newStarDuelHistoryUINewLastIndex2", (int)GetLastUpdateBattleIndex() );
			PlayerPrefs.Save();
		}
	}
}
