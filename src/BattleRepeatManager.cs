/*
 * Holds the shared state of an automatic battle-repeat session as static fields: whether repeating
 * is on, how many battles have run, the reward totals across them, and the stop options the player
 * chose. After each battle, callers add that battle's rewards with AddRepeatResult and increase
 * the count. They then call GetStateCheckAbleNextBattle, which checks the stop conditions in a
 * fixed order and returns either BRS_ING or the reason to stop. Three of the options are kept in
 * PlayerPrefs under keys that end in the user index, so each account on a device has its own
 * settings.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BattleRepeatManager
{
	/// <summary>
	/// Turning this on or off also sets _repeatState through SetBattleRepeat, so the two fields
	/// move together.
	/// </summary>
	private static bool _isBattleRepeat = false;
	private static bool _isScreenLock = false;
	
	/// <summary>
	/// Holds one entry per reward group, keyed by the packed value built in AddRepeatResult, so
	/// repeated drops of a group add up in one entry.
	/// </summary>
	private static Dictionary<long, BattleRewardBasic> _resultDictionary = new Dictionary<long, BattleRewardBasic>();
	
	private static int _currentRepeatCount = 0;
	private static BattleRepeatState _repeatState = BattleRepeatState.NONE;
	
	private static bool _newMaxLevel = false;
	private static bool _allMaxLevel = false;
	
	/// <summary>
	/// Zero means no target count, so the repeat never stops because a count was reached.
	/// </summary>
	private static int _repeatOptionCount = 0;
	private static int _defeatRepeatStop = 0;
	private static int _endAppQuit = 0;
	private static int _charMaxLevelRepeatStop = 0;
	private static int _charMaxLevelRepeatStopType = 0;
	
	/// <summary>
	/// Starts a new session by clearing the counters, results and max-level flags. The player's
	/// stop options, _repeatOptionCount and the screen lock keep their values.
	/// </summary>
	public static void Initialize()
	{
		_isBattleRepeat = false;
		
		_repeatState = BattleRepeatState.NONE;
		
		_currentRepeatCount = 0;
		
		_resultDictionary.Clear();
		
		_newMaxLevel = false;
		_allMaxLevel = false;
		
		_endAppQuit = 0;
	}
	
	public static bool IsBattleRepeat()
	{
		return _isBattleRepeat;
	}
	
	/// <summary>
	/// Enabling starts the state at BRS_ING. Disabling returns it to NONE, which turns off every
	/// stop check in GetStateCheckAbleNextBattle.
	/// </summary>
	public static void SetBattleRepeat( bool _isRepeat )
	{
		_isBattleRepeat = _isRepeat;
		
		if( _isBattleRepeat == true )
		{
			_repeatState = BattleRepeatState.BRS_ING;
		}
		else
		{
			_repeatState = BattleRepeatState.NONE;
		}
	}
	
	public static bool IsScreenLock()
	{
		return _isScreenLock;
	}
	
	public static void SetScreenLock( bool _isLock )
	{
		_isScreenLock = _isLock;
	}
	
	/// <summary>
	/// Only records the request; the run stops at the next GetStateCheckAbleNextBattle, which turns
	/// this into BRS_STOP_CANCLE.
	/// </summary>
	public static void OnCancleReservation()
	{
		_repeatState = BattleRepeatState.BRS_CANCLE_RESERVATION;
	}
	
	public static void IncreaseRepeatCount()
	{
		_currentRepeatCount++;
	}
	
	public static int GetRepeatCount()
	{
		return _currentRepeatCount;
	}
	
	public static void AddRepeatResult( GameRewardItem _reward )
	{
		// Packs the group key in decimal fields: element type times 10^16, type again times 10^10,
		// then the code. For example, type 2 with code 57 gives 20000000000000000 + 20000000000 +
		// 57.
		long key = _reward._eType * 10000000000000000;
		
		int Count = 0;
		int winCount = 0;
		int loseCount = 0;
		
		EquipmentBasic equipmentBasic = null;
		
		// Element types not listed below, and ET_EX_ARENA_TIER, keep the bare type key with a
		// count of zero, so each of them takes one entry that never grows.
		switch( (ElementType)(byte)_reward._eType )
		{
		case ElementType.ET_EQUIP:
			
			equipmentBasic = EquipmentInfoData.GetEquipmentByCode( _reward._code );
			if( equipmentBasic == null )
			{
				return;
			}
			
			EquipMainBasic equipMainBasic = equipmentBasic._mainBasic;
			if( equipMainBasic == null )
			{
				return;
			}
			
			// Equipment is grouped by equipment type and star grade, not by code. Two different
			// items with the same type and star share one entry, which keeps the code and
			// equipment data of the first one added.
			key += equipMainBasic._equipType * 100L;
			key += equipMainBasic._star;
			Count = _reward._count;
			
			break;
		// A character reward always counts as one, whatever _reward._count holds.
		case ElementType.ET_CHAR:
			key += _reward._eType * 10000000000;
			key += _reward._code;
			Count = 1;
			break;
		case ElementType.ET_CASH:
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_RANDOM_BOX:
		case ElementType.ET_RESOURCES:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_EXP:
		case ElementType.ET_NEWSTAR_DUELSWORD:
		case ElementType.ET_MONSTER_HORN:
			key += _reward._eType * 10000000000;
			key += _reward._code;
			Count = _reward._count;
			break;
		case ElementType.ET_EX_ARENA_TIER:
			break;
		case ElementType.ET_EX_DUEL_TIER:
		case ElementType.ET_EX_NEW_STAR_DUEL_TIER:
			key += _reward._eType * 10000000000;
			key += _reward._code;
			Count = _reward._count;
			
			// Tier rewards also tally wins in winCount and losses in loseCount for the result screen.
			if( (TeamType)BattlePlayManager.GetWinTeam() == BattlePlayManager.GetOwnerTeam() )
			{
				winCount++;
			}
			else
			{
				loseCount++;
			}
			break;
		}
		
		// Only the first reward of a group builds the entry; later ones add only to the count and
		// the win and loss tallies.
		if( _resultDictionary.ContainsKey( key ) == false )
		{
			_resultDictionary.Add( key, new BattleRewardBasic( _reward._eType, _reward._code, Count, equipmentBasic, winCount, loseCount ) );
		}
		else
		{
			_resultDictionary[key]._count += Count;
			_resultDictionary[key]._magicValue1 += winCount;
			_resultDictionary[key]._magicValue2 += loseCount;
		}
	}
	
	public static Dictionary<long, BattleRewardBasic> GetRepeatResultList()
	{
		return _resultDictionary;
	}
	
	/// <summary>
	/// Returns whichever entry of that element type the dictionary enumeration reaches first, or
	/// null if there is none; other entries of the same type are not looked at.
	/// </summary>
	public static BattleRewardBasic GetBattleRewardBasicByElementType( int _etype )
	{
		foreach( KeyValuePair<long, BattleRewardBasic> pair in _resultDictionary )
		{
			if( pair.Value._eType == _etype )
			{
				return pair.Value;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the state to act on after a battle. When repeating is active, the first matching
	/// stop reason below replaces the state. If none matches, the state stays as it was, normally
	/// BRS_ING. When the state is NONE, nothing is checked.
	/// </summary>
	public static BattleRepeatState GetStateCheckAbleNextBattle()
	{
		// The order sets the priority. A reached target count comes before a pending cancel, and
		// the cancel comes before a loss, movement, dungeon-closed, full-inventory or max-level
		// stop. The count has to equal the target exactly.
		if( _repeatState != BattleRepeatState.NONE )
		{
			// 설정한 반복 횟수를 달성했으면
			if( _repeatOptionCount != 0 && _currentRepeatCount == _repeatOptionCount )
			{
				_repeatState = BattleRepeatState.BRS_STOP_REPEAT_DONE;
			}
			// 반복예약 중지
			else if( _repeatState == BattleRepeatState.BRS_CANCLE_RESERVATION )
			{
				_repeatState = BattleRepeatState.BRS_STOP_CANCLE;
			}
			// 반복에 지면
			else if( IsCheckLose() == true )
			{
				_repeatState = BattleRepeatState.BRS_STOP_LOSE;
			}
			// 이동력이 부족하면
			else if( CheckMovementCheck() == false )
			{
				_repeatState = BattleRepeatState.BRS_STOP_MOVEMENT;
			}
			// 던전이 닫혔으면
			else if ( CheckDungeonOpen() == false )
			{
				_repeatState = BattleRepeatState.BRS_STOP_DUNGEON_CLOSE;
			}
			// 전투 인벤에 자리가 없을 때
			else if( CharInvenManager.IsCharInvenMaxCheck( 1 ) || EquipInvenManager.IsEquipInvenMaxCheck( 1 ) || ItemInvenManager.IsFullItemInventory() )
			{
				// Stops when the character or equipment inventory cannot take one more item, or
				// the item inventory is full.
				_repeatState = BattleRepeatState.BRS_STOP_INVEN;
			}
			
			else if( BattlePlayManager.IsCampaignBattleModeAllSeason() == true )
			{
				// 레벨제한해제 옵션 미체크일때
				if( GetCharMaxLevelRepeatStop() == 0 )
				{
					// 선택 레벨제한해제 
					if( GetCharMaxLevelRepeatStopType() == 1 )
					{
						// These flags are set only by SetNewMaxLevel and cleared only by
						// Initialize, so once one is raised, every later check in the session
						// stops.
						if( _newMaxLevel == true )
						{
							_repeatState = BattleRepeatState.BRS_STOP_MAX_LEVEL_ONE;
						}
					}
					// 모두 레벨제한해제
					else if( GetCharMaxLevelRepeatStopType() == 0 )
					{
						if( _allMaxLevel == true )
						{
							_repeatState = BattleRepeatState.BRS_STOP_MAX_LEVEL_ALL;
						}
					}
				}
			}
		}
		
		return _repeatState;
	}
	
	/// <summary>
	/// When the defeat option is 1, a loss never stops the repeat; any other value stops it when
	/// the owner did not win.
	/// </summary>
	static bool IsCheckLose()
	{
		if( GetDefeatRepeatStop() == 1 )
		{
			return false;
		}
		
		return !BattlePlayManager.IsOwnerWin();
	}
	
	/// <summary>
	/// Returns whether the player can pay the entry cost of another battle in the current mode.
	/// Modes in the last case group always return false. Modes not named in any case fall through
	/// to true.
	/// </summary>
	private static bool CheckMovementCheck()
	{
		int type = BattlePlayManager.GetBattleModeType();
		int movementPoint = 0;
		
		switch( (BattleModeType)type )
		{
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
			{
				CampaignModeBattleBasic campaignModeBattle = BattlePlayManager.GetCampaignModeBattleBasic();
				if( campaignModeBattle != null )
				{
					movementPoint = campaignModeBattle._movement;
					
					// A chapter level other than zero selects the hard cost. For example, 25
					// movement against a hard cost of 6 passes.
					if( UserCampaignManager.GetSelectChapterLevel( campaignModeBattle._seasonType ) != 0 )
					{
						movementPoint = campaignModeBattle._hardMovement;
					}
					
				}
				
				// If the campaign data is null, the cost stays zero and this check always passes.
				if( UserDataManager.UserData.GetMovement() < movementPoint )
				{
					return false;
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
			{
				SpecialModeBattleBasic specialModeBattle = BattlePlayManager.GetSpecialModeBattleBasic();
				if( specialModeBattle != null )
				{
					movementPoint = specialModeBattle._movement;
				}
				
				if( UserDataManager.UserData.GetMovement() < movementPoint )
				{
					return false;
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
			{
				// The growth dungeon is limited by the daily win-limit count instead of movement.
				if( UserDataManager.DailyData.GetGrowthModeWinLimitCount() <= 0 )
				{
					return false;
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_DUEL_PLAY:
			{
				if( UserDataManager.UserData.GetDuelSword() < DuelModeData.GetData()._duelSwordPoint )
				{
					return false;
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
			{
				if( UserDataManager.UserData.GetNewStarDuelSword() < NewStarDuelData.GetData()._newStarDuelSwordPoint )
				{
					return false;
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_NONE:
		case BattleModeType.BATTLE_MODE_ESCORT:
		case BattleModeType.BATTLE_MODE_SIMULATION:
		case BattleModeType.BATTLE_MODE_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
		case BattleModeType.BATTLE_MODE_DUEL_DECKSETTING:
		case BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY:
		case BattleModeType.BATTLE_MODE_ARENA:
		case BattleModeType.BATTLE_MODE_ARENA_FRIENDLY:
		case BattleModeType.BATTLE_MODE_DUEL_HISTORY:
		case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_DECKSETTING:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_HISTORY:
		case BattleModeType.BATTLE_MODE_PARTY_RAID:
		case BattleModeType.MAX_BATTLE_MODE:
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns false only for a dungeon or duel mode that is closed now; every other mode, and an
	/// event dungeon without battle data, counts as open.
	/// </summary>
	private static bool CheckDungeonOpen()
	{
		int type = BattlePlayManager.GetBattleModeType();
		
		switch( (BattleModeType)type )
		{
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
			{
				SpecialModeBattleBasic specialModeBattle = BattlePlayManager.GetSpecialModeBattleBasic();
				if( specialModeBattle != null )
				{
					return EventDateManager.IsEventCheckByTypeAndCode( EventDateManager.eEVENT_TYPE_TIME.EET_DUNGEON, ( uint )specialModeBattle._index );
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
			{
				// 던전은 전부 닫혀있지만 기간이벤트 중이면 진입하게 한다.
				SpecialModeBattleBasic specialModeBattle = BattlePlayManager.GetSpecialModeBattleBasic();
				// The dungeon is closed only when no time is left today and the period event has
				// no time left either.
				if( GlobalDateManager.GetTodayRemainSeconds() == 0 && EventDateManager.GetEventGrowthDungeonLowRemainSec() == 0 )
				{
					return false;
				}
				
				if( specialModeBattle != null )
				{
					// 만약 오늘 요일 던전과 입장하는 던전이 일치하다면 진입가능.
					if( specialModeBattle._tabIndex == GlobalDateManager.GetTodayWeek() )
					{
						return true;
					}
					
					// 기간형 던전이 열려있으면 진입가능.
					if( EventDateManager.GetEventGrowthDungeonLowRemainSec() != 0 )
					{
						return true;
					}
					
					return false;
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_DUEL_PLAY:
			{
				// Both the week state and the remaining time must be non-zero for a duel to count
				// as open.
				if( GlobalDateManager.GetDuelWeekState() == 0 )
				{
					return false;
				}
				
				if( GlobalDateManager.GetDuelWeekRemainSeconds() == 0 )
				{
					return false;
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
			{
				if( GlobalDateManager.GetNewStarDuelWeekState() == 0 )
				{
					return false;
				}
				
				if( GlobalDateManager.GetNewStarDuelWeekRemainSeconds() == 0 )
				{
					return false;
				}
			}
			break;
		}
		
		return true;
	}
	
	static public int GetDungeonBattleAbleCount( int _type )
	{
		// Counts from the battles already run, so the total is the number of battles the whole
		// session could reach, not the number still left.
		int MaxCount = _currentRepeatCount;
		
		switch( (BattleModeType)_type )
		{
		case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
			{
				SpecialModeBattleBasic specialModeBattle = BattlePlayManager.GetSpecialModeBattleBasic();
				if( specialModeBattle != null )
				{
					// Integer division drops any partial cost. For example, 3 battles run and 25
					// movement at a cost of 6 gives 3 + 4 = 7.
					MaxCount += UserDataManager.UserData.GetMovement() / specialModeBattle._movement;
				}
			}
			break;
		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
			{
				MaxCount += UserDataManager.DailyData.GetGrowthModeWinLimitCount();
			}
			break;
		case BattleModeType.BATTLE_MODE_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_DUEL_PLAY:
			{
				// Duel modes add the raw sword count, not a count divided by the sword cost.
				MaxCount += UserDataManager.UserData.GetDuelSword();
			}
			break;
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
			{
				MaxCount += UserDataManager.UserData.GetNewStarDuelSword();
			}
			break;
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
			{
				CampaignModeBattleBasic campaignModeBattle = BattlePlayManager.GetCampaignModeBattleBasic();
				
				if( campaignModeBattle != null )
				{
					// Uses the cost for the selected chapter level, which can be the hard cost.
					MaxCount += UserDataManager.UserData.GetMovement() / campaignModeBattle.GetMovement( UserCampaignManager.GetSelectChapterLevel( campaignModeBattle._seasonType ) );
				}
			}
			break;
		}
		
		// A mode not listed above returns only the current count.
		return MaxCount;
	}
	
	/// <summary>
	/// Takes all five options from the temporary data, but only the defeat and max-level options
	/// are written to PlayerPrefs; the repeat count and the app-quit option stay in memory.
	/// </summary>
	public static void SetTempData( TempBattleRepeatData _tempData )
	{
		_repeatOptionCount = _tempData.GetRepeatOptionCount();
		_defeatRepeatStop = _tempData.GetDefeatRepeatStop();
		_endAppQuit = _tempData.GetEndAppQuit();
		_charMaxLevelRepeatStop = _tempData.GetCharMaxLevelRepeatStop();
		_charMaxLevelRepeatStopType = _tempData.GetCharMaxLevelRepeatStopType();
		
		SaveBattleRepeatPrefs();
	}
	
	public static int GetDefeatRepeatStop()
	{
		return _defeatRepeatStop;
	}
	
	public static void SetDefeatRepeatStop( int _type )
	{
		_defeatRepeatStop = _type;
	}
	
	public static int GetEndAppQuit()
	{
		return _endAppQuit;
	}
	
	public static void SetEndAppQuit( int _type )
	{
		_endAppQuit = _type;
	}
	
	public static int GetCharMaxLevelRepeatStop()
	{
		return _charMaxLevelRepeatStop;
	}
	
	public static void SetCharMaxLevelRepeatStop( int _type )
	{
		_charMaxLevelRepeatStop = _type;
	}
	
	public static int GetCharMaxLevelRepeatStopType()
	{
		return _charMaxLevelRepeatStopType;
	}
	
	public static void SetCharMaxLevelRepeatStopType( int _type )
	{
		_charMaxLevelRepeatStopType = _type;
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so an account with no saved options loads
	/// all three as 0.
	/// </summary>
	public static void LoadBattleRepeatPrefs()
	{
		string repeatKey = "_battleRepeat_Option1" + UserDataManager.UserData.GetUserIndex().ToString();
		_defeatRepeatStop = PlayerPrefs.GetInt( repeatKey );
		
		repeatKey = "_battleRepeat_Option2" + UserDataManager.UserData.GetUserIndex().ToString();
		_charMaxLevelRepeatStop = PlayerPrefs.GetInt( repeatKey );
		
		repeatKey = "_battleRepeat_Option3" + UserDataManager.UserData.GetUserIndex().ToString();
		_charMaxLevelRepeatStopType = PlayerPrefs.GetInt( repeatKey );
	}
	
	static void SaveBattleRepeatPrefs()
	{
		string repeatKey = "_battleRepeat_Option1" + UserDataManager.UserData.GetUserIndex().ToString();
		PlayerPrefs.SetInt( repeatKey, _defeatRepeatStop );
		
		repeatKey = "_battleRepeat_Option2" + UserDataManager.UserData.GetUserIndex().ToString();
		PlayerPrefs.SetInt( repeatKey, _charMaxLevelRepeatStop );
		
		repeatKey = "_battleRepeat_Option3" + UserDataManager.UserData.GetUserIndex().ToString();
		PlayerPrefs.SetInt( repeatKey, _charMaxLevelRepeatStopType );
		
		// Writes the three values to disk right away instead of waiting for the application to
		// quit.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sets the target to the largest count the player can afford, so the repeat runs until
	/// resources run out.
	/// </summary>
	public static void SetRepeatOptionCountMaxByCurrentBattleModeType()
	{
		_repeatOptionCount = GetDungeonBattleAbleCount( BattlePlayManager.GetBattleModeType() );
	}
	
	public static int GetRepeatOptionCount()
	{
		return _repeatOptionCount;
	}
	
	/// <summary>
	/// Raises a max-level flag that GetStateCheckAbleNextBattle turns into a stop, but only in
	/// campaign modes and only when the max-level option is 0. With stop type 1 the flag is raised
	/// on every call.
	/// </summary>
	public static void SetNewMaxLevel()
	{
		if( BattlePlayManager.IsCampaignBattleModeAllSeason() == false )
		{
			return;
		}
		
		if( GetCharMaxLevelRepeatStop() != 0 )
		{
			return;
		}
		
		if( GetCharMaxLevelRepeatStopType() == 1 )
		{
			_newMaxLevel = true;
		}
		else if( GetCharMaxLevelRepeatStopType() == 0 )
		{
			List<BattleCharData> list = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList();
			
			// An empty owner list leaves _allMaxLevel false, so the all-max-level stop never
			// triggers.
			if( list.Count != 0 )
			{
				// 레벨만랩 아닌 캐릭의 수
				int nonMaxLevelCharCount = 0;
				
				for( int i = 0, count = list.Count; i < count; i++ )
				{
					if( list[i] == null )
					{
						continue;
					}
					if( list[i].GetChar() == null )
					{
						continue;
					}
					
					// A character counts as maxed when its level equals the growth cap or its
					// inventory entry reports max level. Null entries and characters missing from
					// the inventory are skipped and are not counted as non-maxed.
					if( list[i].GetLevel() == list[i].GetChar()._growthInfo._maxLevel )
					{
						continue;
					}
					
					CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex( list[i].GetBattleInvenIndex() );
					
					if( charInvenBasic == null )
					{
						continue;
					}
					
					if( charInvenBasic.IsMaxLevel() == true )
					{
						continue;
					}
					
					nonMaxLevelCharCount++;
				}
				
				// 명단에 있는 캐릭의 레벨이 이미 다 만랩이면.
				if( nonMaxLevelCharCount == 0 )
				{
					_allMaxLevel = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Campaign, special, duel and new-star duel modes are the only ones that allow repeat play.
	/// </summary>
	public static bool IsSupportRepeatPlayMode()
	{
		if( BattlePlayManager.IsCampaignBattleModeAllSeason() == true || BattlePlayManager.IsSpecialTotalMode() == true || BattlePlayManager.IsDuelBattleMainMode() == true || BattlePlayManager.IsDuelBattlePlayMode() == true || BattlePlayManager.IsNewStarDuelMainMode() == true || BattlePlayManager.IsNewStarDuelPlayMode() == true )
		{
			return true;
		}
		
		return false;
	}
}
