/*
 * Keeps a static client-side cache of guild war map castles and answers queries over it. Castles
 * are split into an own-guild list and an enemy-guild list, and each castle also has a battle
 * history record. InsertGuildwarObjectBasic sends each incoming castle to the list whose guild
 * index matches, merging by object index, and makes sure a history record exists for it.
 * InsertBattleHistory then appends single battles to those records. IsBattleAble chains checks
 * over the cached lists and other managers to decide whether an attack may start. Once-per-day
 * flags live in PlayerPrefs, keyed by user index and compared against a "season_day" string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GuildwarMapManager 
{
	/// <summary>
	/// Castles of the player's own guild. Entries are updated in place by object index, so
	/// references handed out by the getters stay live and see later server updates.
	/// </summary>
	private static List<GuildWarCastleBasic> _ownerGuildwarObjectBasicList = new List<GuildWarCastleBasic>();
	/// <summary>
	/// Castles of the current enemy guild, merged by object index in the same way as the own-guild
	/// list.
	/// </summary>
	private static List<GuildWarCastleBasic> _enemyGuildwarObjectBasicList = new List<GuildWarCastleBasic>();
	/// <summary>
	/// Holds one record per distinct (guild index, owner index, object index) triple, and each
	/// record carries its own list of battles.
	/// </summary>
	private static List<GuildwarBattleHistoryBasic> _battleHistoryBasicList = new List<GuildwarBattleHistoryBasic>();
	/// <summary>
	/// Ticks of the last sync that IsMapObjectSync allowed. Zero means no sync has happened yet, so
	/// the next check passes at once.
	/// </summary>
	private static long _guildwarObjectDataSync = 0L;

	private static string _todayFirstEnterMap = string.Empty;

	/// <summary>
	/// Resets all state, including the sync timestamp, so the next IsMapObjectSync call returns
	/// true.
	/// </summary>
	public static void ReGameInit()
	{
		_ownerGuildwarObjectBasicList.Clear();
		_enemyGuildwarObjectBasicList.Clear();
		_battleHistoryBasicList.Clear();
		_guildwarObjectDataSync = 0L;
		_todayFirstEnterMap = string.Empty;
	}

	/// <summary>
	/// Returns true only once per season day per user. The stored value looks like "3_5" for season
	/// 3, day 5. When it differs from today's value it is overwritten and saved at once, so a
	/// second call on the same day returns false. Calling this only to look at the flag still uses
	/// it up.
	/// </summary>
	public static bool IsFirstEnter()
	{
		string _key = "_userGuildwarMapManager_";
		uint userindex = UserDataManager.UserData.GetUserIndex();	 
		_todayFirstEnterMap = PlayerPrefs.GetString(_key + userindex);
		string _curseasonday = string.Format( "{0}_{1}", GuildWarManager.GetSeason(), GuildWarManager.GetSeasonDay());

		if( _todayFirstEnterMap != _curseasonday)
		{
			_todayFirstEnterMap = _curseasonday;
			PlayerPrefs.SetString("_userGuildwarMapManager_" + UserDataManager.UserData.GetUserIndex(), _todayFirstEnterMap);
			PlayerPrefs.Save();

			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike IsFirstEnter, this only reads. The flag is used up only when SaveFirstBattleEndEvent
	/// writes the current season_day under the same BattleResult key.
	/// </summary>
	public static bool IsFirstBattleEnd()
	{
		string _key = "_userGuildwarMapManager_BattleResult_";
		uint userindex = UserDataManager.UserData.GetUserIndex();	 
		string _todaybattleend = PlayerPrefs.GetString(_key + userindex);

		string _curseasonday = string.Format( "{0}_{1}", GuildWarManager.GetSeason(), GuildWarManager.GetSeasonDay());
		if( _todaybattleend != _curseasonday )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Marks today's first battle end as seen, so IsFirstBattleEnd returns false until the season
	/// or the day changes.
	/// </summary>
	public static void SaveFirstBattleEndEvent()
	{
		string _curseasonday = string.Format( "{0}_{1}", GuildWarManager.GetSeason(), GuildWarManager.GetSeasonDay());
		PlayerPrefs.SetString("_userGuildwarMapManager_BattleResult_" + UserDataManager.UserData.GetUserIndex(), _curseasonday);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Throttles map syncs. Elapsed whole seconds are ticks / 10,000,000, and the timer restarts
	/// only when true is returned. With an interval of 30: a call at 0 s gives true, at 20 s false,
	/// at 31 s true. If the clock moves backwards, elapsed clamps to 0 and the call returns false.
	/// </summary>
	public static bool IsMapObjectSync()
	{
		if (_guildwarObjectDataSync == 0) {
			_guildwarObjectDataSync = DateTime.Now.Ticks;
			return true;
		}

		int _remainTime = Mathf.Max (0, (int)((DateTime.Now.Ticks - _guildwarObjectDataSync) / 10000000));
		if (_remainTime < GamePlayerInfoManager._updateSecGuildwar) {
			return false;
		}
		_guildwarObjectDataSync = DateTime.Now.Ticks;
		return true;
	}

	/// <summary>
	/// Scans every battle in every history record and returns the highest _battleIndex, or 0 when
	/// there is no history at all.
	/// </summary>
	public static uint GetLastBattleIndex()
	{
		uint _lastbattleIndex = 0;

		for (int i = 0, max = _battleHistoryBasicList.Count; i < max; ++i) 
		{
			List<GuildwarBattleHistory> _list = _battleHistoryBasicList [i].GetHistory ();

			for (int j = 0, _max = _list.Count; j < _max; ++j) 
			{
				if (_lastbattleIndex <= _list [j]._battleIndex) {
					_lastbattleIndex = _list [j]._battleIndex;
				}
			}
		}

		return _lastbattleIndex;
	}

	/// <summary>
	/// Returns one less than the _battleIndex of the first battle, in record and list order, whose
	/// _winTeam is 0. Returns 0 when no such battle exists.
	/// </summary>
	public static uint GetEmptyResultBattleIndex()
	{
		for (int i = 0, max = _battleHistoryBasicList.Count; i < max; ++i) 
		{
			List<GuildwarBattleHistory> _list = _battleHistoryBasicList [i].GetHistory ();

			for (int j = 0, _max = _list.Count; j < _max; ++j) 
			{
				if (_list[j]._winTeam == 0) {
					return _list [j]._battleIndex-1;
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// The enemy check runs first, so a castle matching both guild indices goes to the enemy list.
	/// A castle matching neither is logged and dropped, and no history record is created for it.
	/// </summary>
	public static void InsertGuildwarObjectBasic(GuildWarCastleBasic _objectBasic)
	{
		if (GuildWarManager.GetEnemyGuildIndex () == _objectBasic._guildIndex) {
			InsertEnemyGuildwarObjectBasic (_objectBasic);
		} else if (GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() == _objectBasic._guildIndex) {
			InsertOwnerGuildwarObjectBasic (_objectBasic);
		} else {
			GameUtil.Log ("!!InsertGuildwarObjectBasic : Not Match GuildIndex! : objGuildIndex  = " + _objectBasic._guildIndex + 
				"OwnerGuildIndex = " + GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex() +
				"EnemyGuildIndex = " + GuildWarManager.GetEnemyGuildIndex());
			return;
		}

		// 해당 오브젝트 정보 배틀 기록에 기본 데이터 생성.
		GuildwarBattleHistoryBasic _battleHistoryBasic = null;
		// The search does not break, so if duplicate triples existed, the last match would be
		// used.
		for(int i = 0, max=_battleHistoryBasicList.Count; i<max; ++i)
		{
			if( _battleHistoryBasicList[i]._guildIndex != _objectBasic._guildIndex )
				continue;
			if( _battleHistoryBasicList[i]._ownerIndex != _objectBasic._ownerIndex )
				continue;
			if( _battleHistoryBasicList[i]._objectIndex != _objectBasic._objectIndex )
				continue;
			_battleHistoryBasic = _battleHistoryBasicList[i];
		}

		// Creates an empty record, so the castle shows up in history lists before any battle
		// arrives for it.
		if ( _battleHistoryBasic == null ) {
			_battleHistoryBasic = new GuildwarBattleHistoryBasic (_objectBasic._guildIndex, _objectBasic._objectIndex, _objectBasic._ownerIndex, _objectBasic._userId);
			_battleHistoryBasicList.Add (_battleHistoryBasic);
		}
	}

	/// <summary>
	/// Returns the largest absolute x among the friendly and enemy positions of own-guild castles.
	/// Positions are parsed from strings by GameUtil.GetStringByVector, and entries with a null
	/// _objectBasic are skipped. Example: friendly x of -4 and 2 plus enemy x of 6 gives 6. Returns
	/// 0 for an empty list.
	/// </summary>
	public static float GameObjectTouchMoveSliceMoveSizeX()
	{
		if (_ownerGuildwarObjectBasicList == null || _ownerGuildwarObjectBasicList.Count == 0) {
			GameUtil.Log ("_ownerGuildwarObjectBasicList is null or Count 0");
			return 0;
		}

		float _size = 0;
		for (int i = 0, max = _ownerGuildwarObjectBasicList.Count; i < max; ++i) {
			if (_ownerGuildwarObjectBasicList [i]._objectBasic == null) {
				continue;
			}
			Vector3 _pos = GameUtil.GetStringByVector (_ownerGuildwarObjectBasicList [i]._objectBasic._friendlyPosition);
			if (_size < Mathf.Abs (_pos.x)) {
				_size = Mathf.Max (_size, Mathf.Abs (_pos.x));
			}
		}

		for (int i = 0, max = _ownerGuildwarObjectBasicList.Count; i < max; ++i) {
			if (_ownerGuildwarObjectBasicList [i]._objectBasic == null) {
				continue;
			}
			Vector3 _pos = GameUtil.GetStringByVector (_ownerGuildwarObjectBasicList [i]._objectBasic._enemyPosition);
			if (_size < Mathf.Abs (_pos.x)) {
				_size = Mathf.Max (_size, Mathf.Abs (_pos.x));
			}
		}	
		return _size;
	}

	/// <summary>
	/// Merges by _objectIndex. An existing entry keeps its identity and takes only the six listed
	/// fields, so its other fields keep their old values. An unknown object index is appended by
	/// reference.
	/// </summary>
	private static void InsertOwnerGuildwarObjectBasic(GuildWarCastleBasic _objectBasic)
	{
		for (int i = 0, max = _ownerGuildwarObjectBasicList.Count; i < max; ++i)
		{
			if(_ownerGuildwarObjectBasicList[i]._objectIndex == _objectBasic._objectIndex)
			{
				_ownerGuildwarObjectBasicList[i]._ownerIndex = _objectBasic._ownerIndex;
				_ownerGuildwarObjectBasicList[i]._userId = _objectBasic._userId;
				_ownerGuildwarObjectBasicList[i]._attackCount = _objectBasic._attackCount;
				_ownerGuildwarObjectBasicList[i]._point = _objectBasic._point;
				_ownerGuildwarObjectBasicList[i]._maxPoint = _objectBasic._maxPoint;	
				_ownerGuildwarObjectBasicList[i]._castleType = _objectBasic._castleType;		
				return;
			}
		}
		_ownerGuildwarObjectBasicList.Add (_objectBasic);
	}

	/// <summary>
	/// Same merge as the own-guild version, applied to the enemy list.
	/// </summary>
	private static void InsertEnemyGuildwarObjectBasic(GuildWarCastleBasic _objectBasic)
	{
		for (int i = 0, max = _enemyGuildwarObjectBasicList.Count; i < max; ++i)
		{
			if(_enemyGuildwarObjectBasicList[i]._objectIndex == _objectBasic._objectIndex)
			{		
				_enemyGuildwarObjectBasicList[i]._ownerIndex = _objectBasic._ownerIndex;
				_enemyGuildwarObjectBasicList[i]._userId = _objectBasic._userId;
				_enemyGuildwarObjectBasicList[i]._attackCount = _objectBasic._attackCount;
				_enemyGuildwarObjectBasicList[i]._point = _objectBasic._point;
				_enemyGuildwarObjectBasicList[i]._maxPoint = _objectBasic._maxPoint;
				_enemyGuildwarObjectBasicList[i]._castleType = _objectBasic._castleType;						
				return;
			}
		}
		_enemyGuildwarObjectBasicList.Add (_objectBasic);
	}

	/// <summary>
	/// Returns the live list, so changes made by the caller change the cache.
	/// </summary>
	public static List<GuildWarCastleBasic> GetOwnerGuildwarObjectBasicList()
	{
		return _ownerGuildwarObjectBasicList;
	}

	public static List<GuildWarCastleBasic> GetEnemyGuildwarObjectBasicList()
	{
		return _enemyGuildwarObjectBasicList;
	}


	/// <summary>
	/// Builds a new list of the own-guild castles whose _castleType equals 1. The entries are
	/// shared references, not copies.
	/// </summary>
	public static List<GuildWarCastleBasic> GetOwnerGuildwarDefenceObjectBasicList()
	{
		List<GuildWarCastleBasic> _list = new List<GuildWarCastleBasic> ();
		for (int i = 0, max = _ownerGuildwarObjectBasicList.Count; i < max; ++i)
		{
			if( _ownerGuildwarObjectBasicList[i]._castleType != 1 )
				continue;
			_list.Add( _ownerGuildwarObjectBasicList[i] );
		}
		return _list;		
	}

	public static List<GuildWarCastleBasic> GetEnemyGuildwarDefenceObjectBasicList()
	{
		List<GuildWarCastleBasic> _list = new List<GuildWarCastleBasic> ();
		for (int i = 0, max = _enemyGuildwarObjectBasicList.Count; i < max; ++i)
		{
			if( _enemyGuildwarObjectBasicList[i]._castleType != 1 )
				continue;
			_list.Add( _enemyGuildwarObjectBasicList[i] );
		}
		return _list;		
	}
		
	/// <summary>
	/// True when any own-guild castle is owned by the logged-in user.
	/// </summary>
	public static bool IsBattleMemberByOwner()
	{
		for (int i = 0, max = _ownerGuildwarObjectBasicList.Count; i < max; ++i) 
		{
			if( _ownerGuildwarObjectBasicList[i]._ownerIndex == UserDataManager.UserData.GetUserIndex() )return true;
		}	
		return false;
	}

	/// <summary>
	/// Returns the attack count of the first own-guild castle the user owns. Otherwise it logs and
	/// returns 0.
	/// </summary>
	public static int GetAttackCountByOwner()
	{
		for (int i = 0, max = _ownerGuildwarObjectBasicList.Count; i < max; ++i) 
		{
			if( _ownerGuildwarObjectBasicList[i]._ownerIndex == UserDataManager.UserData.GetUserIndex() )return _ownerGuildwarObjectBasicList[i]._attackCount;
		}	
		GameUtil.Log ("Not BattleMember");
		return 0;
	}

	/// <summary>
	/// Runs its checks in a fixed order and stops at the first failure, so only one message shows.
	/// The order is: war state GWST_OPEN, castle _point above 0, the user's attack count under the
	/// limit, castle not already attacked by the user, user is a battle member, guild's remaining
	/// total attacks above 0. With _msg false it is a silent check, and messages also need
	/// FindObjectManager.instance.
	/// </summary>
	public static bool IsBattleAble(GuildWarCastleBasic _castleBasic, bool _msg)
	{
		if (GuildWarManager.GetGuildWarGlobalStateType () != GuildWarGlobalStateType.GWST_OPEN) {
			if(_msg && FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox (new MessageBoxData (LocalTextData.GetLocalText(3057), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return false;
		}

		if (_castleBasic._point <= 0) {
			if(_msg && FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox (new MessageBoxData (LocalTextData.GetLocalText(3058), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return false;
		}

		// The && short-circuits, so non-members skip this limit check. They are rejected later, at
		// the membership check after the already-attacked test.
		if (IsBattleMemberByOwner () && GetAttackCountByOwner() >= GuildInfoData.GetGuildBattleModeData()._guildBattleMembersAttackCount ) {
			if(_msg && FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox (new MessageBoxData (LocalTextData.GetLocalText(3059), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return false;
		}
		// 이미 공격한 지역
		if (_castleBasic.IsAlreadyAttackObject (UserDataManager.UserData.GetUserIndex ())) {
			if(_msg && FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox (new MessageBoxData (LocalTextData.GetLocalText(2897), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return false;
		}

		// 유저는 배틀리스트에 속하지 못한 상황 팝업에 유저는 으로 시작하지만 길드전 길드일때도 함께 사용함.
		if (IsBattleMemberByOwner( ) == false) {
			if(_msg && FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox (new MessageBoxData (LocalTextData.GetLocalText(3060), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return false;
		}

		// 가지고 있는 모든 거점의 공격 회수 합산.
		if (GuildWarManager.GetGuildwarRemainTotalAttackCount () <= 0) {
			if(_msg && FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox (new MessageBoxData (LocalTextData.GetLocalText(2747), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return false;
		}


		return true;
	}

	/// <summary>
	/// Searches the enemy list only when the index equals the enemy guild; any other guild index
	/// searches the own list. Returns the object index of the first castle owned by the user, or 0.
	/// </summary>
	public static uint GetUserObjectIndex( uint _guildIndex, uint _userIndex )
	{
		List<GuildWarCastleBasic> _list = null;
		if (_guildIndex == GuildWarManager.GetEnemyGuildIndex ()) {
			_list = GetEnemyGuildwarObjectBasicList ();
		} else {
			_list = GetOwnerGuildwarObjectBasicList ();
		}
		for (int i = 0, max = _list.Count; i < max; ++i) {
			if (_list [i]._ownerIndex == _userIndex) {
				return _list[i]._objectIndex;
			}
		}
		return 0;
	}

	/// <summary>
	/// Same list choice and search as GetUserObjectIndex, but returns the castle itself, or null.
	/// </summary>
	public static GuildWarCastleBasic GetUserObject( uint _guildIndex, uint _userIndex )
	{
		List<GuildWarCastleBasic> _list = null;
		if (_guildIndex == GuildWarManager.GetEnemyGuildIndex ()) {
			_list = GetEnemyGuildwarObjectBasicList ();
		} else {
			_list = GetOwnerGuildwarObjectBasicList ();
		}
		for (int i = 0, max = _list.Count; i < max; ++i) {
			if (_list [i]._ownerIndex == _userIndex) {
				return _list [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Clears only the three lists. Unlike ReGameInit it keeps the sync timestamp and the daily
	/// flag, so the sync throttle is not reset.
	/// </summary>
	public static void PreveHistoryInfoDataClear()
	{
		_ownerGuildwarObjectBasicList.Clear();
		_enemyGuildwarObjectBasicList.Clear();
		_battleHistoryBasicList.Clear();
	}

	/// <summary>
	/// Finds or creates the record for the triple, then appends the battle. A null _basic only
	/// ensures the record exists. _userId is used only when creating, so an existing record keeps
	/// its stored id.
	/// </summary>
	public static void InsertBattleHistory(uint _guildIndex, uint _objectIndex, uint _ownerIndex, string _userId, GuildwarBattleHistory _basic)
	{
		GuildwarBattleHistoryBasic _battleHistoryBasic = null;
		for(int i = 0, max=_battleHistoryBasicList.Count; i<max; ++i)
		{
			if( _battleHistoryBasicList[i]._guildIndex != _guildIndex )
				continue;
			if( _battleHistoryBasicList[i]._ownerIndex != _ownerIndex )
				continue;
			if( _battleHistoryBasicList[i]._objectIndex != _objectIndex )
				continue;
			_battleHistoryBasic = _battleHistoryBasicList[i];
		}

		if ( _battleHistoryBasic == null ) {
			_battleHistoryBasic = new GuildwarBattleHistoryBasic (_guildIndex, _objectIndex, _ownerIndex, _userId);
			_battleHistoryBasicList.Add (_battleHistoryBasic);
		}

		if (_basic != null) {
			_battleHistoryBasic.AddHistoryBasic ( _basic );
		}
	}

	/// <summary>
	/// Returns a new list of the records for one guild. The records themselves are shared with the
	/// cache.
	/// </summary>
	public static List<GuildwarBattleHistoryBasic> GetGuildwarBattleHistoryBasicListByGuildIndex(uint _guildIndex)
	{
		List<GuildwarBattleHistoryBasic> _list = new List<GuildwarBattleHistoryBasic> ();
		for (int i = 0, max = _battleHistoryBasicList.Count; i < max; ++i) 
		{
			if( _battleHistoryBasicList[i]._guildIndex != _guildIndex )
				continue;
			_list.Add (_battleHistoryBasicList[i]);
		}

		return _list;
	}
}
