/*
 * Static, lazily loaded cache of the three special mode battle tables, rune, event and growth,
 * each read from its own XML file and post-processed once. Every public query calls LoadXML first,
 * so the tables load on first use and reload after ReGameInit clears them. Event mode entries are
 * also filtered through EventDateManager, so only entries whose index matches an active event
 * dungeon code show up in tab lists and checks. UpdateNewSpecialModeStage compares each mode's
 * stage limits with the player's campaign progress to flag newly opened modes.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SpecialModeData
{
	static SpecialModeBattleBasicList	_runeModeBasicList		= null;
	static SpecialModeBattleBasicList	_eventModeBasicList		= null;
	static SpecialModeBattleBasicList	_growthModeBasicList	= null;
	
	/// <summary>
	/// Clearing the fields makes the next query reload and re-process all three tables.
	/// </summary>
	public static void ReGameInit()
	{
		_runeModeBasicList		= null;
		_eventModeBasicList		= null;
		_growthModeBasicList	= null;
	}

	/// <summary>
	/// Each table loads on its own, so only tables that are still null are read. SetLocalText and
	/// SetUsableCharTypeList run once, right after that table loads.
	/// </summary>
	static void LoadXML()
	{
		if( _runeModeBasicList == null )
		{
			_runeModeBasicList = XmlManager.LoadXML( "RuneModeBasicList", typeof( SpecialModeBattleBasicList ) ) as SpecialModeBattleBasicList;
			_runeModeBasicList.SetLocalText( SpecialModeType.SMT_RUNE );
			_runeModeBasicList.SetUsableCharTypeList();
		}

		if( _eventModeBasicList == null )
		{
			_eventModeBasicList = XmlManager.LoadXML( "EventModeBasicList", typeof( SpecialModeBattleBasicList ) ) as SpecialModeBattleBasicList;
			_eventModeBasicList.SetLocalText( SpecialModeType.SMT_EVENT );
			_eventModeBasicList.SetUsableCharTypeList();
		}

		if( _growthModeBasicList == null )
		{
			_growthModeBasicList = XmlManager.LoadXML( "GrowthModeBasicList", typeof( SpecialModeBattleBasicList ) ) as SpecialModeBattleBasicList;
			_growthModeBasicList.SetLocalText( SpecialModeType.SMT_GROWTH );
			_growthModeBasicList.SetUsableCharTypeList();
		}
	}
	
	/// <summary>
	/// Returns the cached table for the mode, or null for any other mode value.
	/// </summary>
	public static SpecialModeBattleBasicList GetSpecialModeBasicListByType( SpecialModeType _type )
	{
		LoadXML();
		
		switch( _type )
		{
		case SpecialModeType.SMT_RUNE :
			return _runeModeBasicList;
			
		case SpecialModeType.SMT_EVENT :
			return _eventModeBasicList;
			
		case SpecialModeType.SMT_GROWTH :
			return _growthModeBasicList;
		}
		
		return null;
	}
	
	/// <summary>
	/// Builds a new list of the entries whose tab index matches, in table order. For event mode, an
	/// entry is kept only while an EVENT_TYPE_DUNGEON2 event is active with the entry's index as
	/// its code. Returns null only for an unknown mode, and an empty list when nothing matches.
	/// </summary>
	public static List<SpecialModeBattleBasic> GetSpecialModeBasicListByTypeAndTabIndex( SpecialModeType _type, int _tabIndex )
	{
		LoadXML();
		
		SpecialModeBattleBasicList bList = GetSpecialModeBasicListByType( _type );
		if( bList == null )
			return null;
		
		List<SpecialModeBattleBasic> tList = new List<SpecialModeBattleBasic>();
		for( int i=0; i<bList._itemList.Count; ++i )
		{
			if( bList._itemList[i]._tabIndex == _tabIndex )
			{
				if( _type == SpecialModeType.SMT_EVENT )
				{
					if( EventDateManager.IsEventCheckByTypeAndCode( (int)EventType.EVENT_TYPE_DUNGEON2, (uint)bList._itemList[i]._index ) == false )
						continue;
				}
				
				tList.Add( bList._itemList[i] );
			}
		}
		
		return tList;
	}
	
	/// <summary>
	/// Uses the same filter as GetSpecialModeBasicListByTypeAndTabIndex, but stops at the first
	/// qualifying entry instead of building a list.
	/// </summary>
	public static bool IsLiveByTypeAndTabIndex( SpecialModeType _type, int _tabIndex )
	{
		LoadXML();
		
		SpecialModeBattleBasicList bList = GetSpecialModeBasicListByType( _type );
		if( bList == null )
			return false;

		for( int i=0; i<bList._itemList.Count; ++i )
		{
			if( bList._itemList[i]._tabIndex == _tabIndex )
			{
				if( _type == SpecialModeType.SMT_EVENT )
				{
					if( EventDateManager.IsEventCheckByTypeAndCode( (int)EventType.EVENT_TYPE_DUNGEON2, (uint)bList._itemList[i]._index ) == false )
						continue;
				}
				
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Gives the entry's position inside its tab's filtered list, matched by index. A result of 2
	/// means it is the third visible entry of that tab. Returns -1 when the entry is absent, for
	/// example when its event is inactive.
	/// </summary>
	public static int GetBasicArrayByTypeAndBasic( SpecialModeType _type, SpecialModeBattleBasic _basic )
	{
		LoadXML();
	
		List<SpecialModeBattleBasic> bList = GetSpecialModeBasicListByTypeAndTabIndex( _type, _basic._tabIndex );
		for( int i=0; i<bList.Count; ++i )
		{
			if( bList[i]._index == _basic._index )
				return i;
		}
		
		return -1;
	}
	
	/// <summary>
	/// The tab index selects a text code from the mode's tab title list, and that code is resolved
	/// to localized text; an unknown mode yields an empty string.
	/// </summary>
	public static string GetTabTitleByModeTabIndex( SpecialModeType _type, int _tabIndex )
	{
		LoadXML();
		
		switch( _type )
		{
		case SpecialModeType.SMT_RUNE :
			return LocalTextData.GetLocalText( _runeModeBasicList._tabTitleListCode[_tabIndex] );
			
		case SpecialModeType.SMT_EVENT :
			return LocalTextData.GetLocalText( _eventModeBasicList._tabTitleListCode[_tabIndex] );
			
		case SpecialModeType.SMT_GROWTH :
			return LocalTextData.GetLocalText( _growthModeBasicList._tabTitleListCode[_tabIndex] );
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Rune and growth use the first table entry's stage limit. For event mode with an event
	/// dungeon active, the lowest active event index is looked up: if it exceeds the entry count,
	/// int.MaxValue is returned; otherwise the entry with that index supplies the limit.
	/// int.MaxValue also comes back when no entry matches.
	/// </summary>
	public static int GetSpecialModeMinLimitCampaignStage( SpecialModeType _type )
	{
		LoadXML();
		
		// zType stays 0, so the rune and growth branches always read the first entry.
		int zType = 0;
		// With no active event dungeon this stays 0, so only an entry with index 0 can match.
		int resultMinLimit = 0;
		
		switch( _type )
		{
		case SpecialModeType.SMT_RUNE :
			{
				return _runeModeBasicList._itemList[zType]._campaignStageLimit;
			}
			
		case SpecialModeType.SMT_EVENT :
			{
				int iCount = _eventModeBasicList._itemList.Count;
				
				if( EventDateManager.GetEventCountByEventType( (int)EventType.EVENT_TYPE_DUNGEON2 ) > 0 )
				{
					// 이벤트 던전이 활성화 되어있을때
					resultMinLimit = EventDateManager.GetEventLowIndexByDungeon();
					if( resultMinLimit > iCount )
						return int.MaxValue;
				}
				
				for( int i=0; i<iCount; ++i )
				{
					if( _eventModeBasicList._itemList[i]._index == resultMinLimit )
						return _eventModeBasicList._itemList[i]._campaignStageLimit;
				}
			}
			break;
			
		case SpecialModeType.SMT_GROWTH :
			{
				return _growthModeBasicList._itemList[zType]._campaignStageLimit;
			}
		}
		
		return int.MaxValue;
	}
	
	/// <summary>
	/// Works like the event branch of GetSpecialModeMinLimitCampaignStage, but finds the smallest
	/// code among the EVENT_TYPE_DUNGEON2 events in the full event list itself. Example: events
	/// with codes 5 and 3 give 3, and the entry with index 3 supplies the limit. With only 2
	/// entries, 3 exceeds the count and int.MaxValue is returned.
	/// </summary>
	public static int GetEventModeMinLimitCampaignStage()
	{
		LoadXML();

		int iResultMinLimit = 0;
		int iCount = _eventModeBasicList._itemList.Count;
		
		List<EventDateData> tList = EventDateManager.GetAllEventList();
		if( tList.Count > 0 )
		{
			int eventMinLimit = int.MaxValue;
			
			for( int i=0, imax=tList.Count; i<imax; ++i )
			{
				if( tList[i].GetEventType() != (int)EventType.EVENT_TYPE_DUNGEON2 )
					continue;
				
				if( eventMinLimit > tList[i].GetCode() )
					eventMinLimit = (int)( tList[i].GetCode() );
			}
			
			// If there are events but none of the dungeon type, the minimum is still int.MaxValue,
			// and it becomes 0 here.
			iResultMinLimit = ( eventMinLimit == int.MaxValue ) ? 0 : eventMinLimit;
			if( iResultMinLimit > iCount )
				return int.MaxValue;
		}

		for( int i=0; i<iCount; ++i )
		{
			if( _eventModeBasicList._itemList[i]._index == iResultMinLimit )
				return _eventModeBasicList._itemList[i]._campaignStageLimit;
		}

		return int.MaxValue;
	}

	/// <summary>
	/// catchStage is the spring normal campaign stage number minus one. A mode is marked newly open
	/// when any of its entries has exactly that limit, and each mode is flagged at most once per
	/// call. Example: stage number 11 gives 10, so a rune entry with limit 10 sets the rune mode to
	/// open.
	/// </summary>
	public static void UpdateNewSpecialModeStage()
	{
		LoadXML();

		int catchStage = UserCampaignManager.GetStageNumber( (int)SeasonType.SEASONTYPE_SPRING, (int)CampaignType.CAMPAIGN_TYPE_NORMAL ) - 1;
		
		for( int i=0, imax=_runeModeBasicList._itemList.Count; i<imax; ++i )
		{
			if( _runeModeBasicList._itemList[i]._campaignStageLimit == catchStage )
			{
				SpecialModeManager.SetNewStageSpecialMode( SpecialModeType.SMT_RUNE, (int)NewStateType.NST_OPEN );
				break;
			}
		}

		for( int i=0, imax=_eventModeBasicList._itemList.Count; i<imax; ++i )
		{
			if( _eventModeBasicList._itemList[i]._campaignStageLimit == catchStage )
			{
				SpecialModeManager.SetNewStageSpecialMode( SpecialModeType.SMT_EVENT, (int)NewStateType.NST_OPEN );
				break;
			}
		}

		for( int i=0, imax=_growthModeBasicList._itemList.Count; i<imax; ++i )
		{
			if( _growthModeBasicList._itemList[i]._campaignStageLimit == catchStage )
			{
				SpecialModeManager.SetNewStageSpecialMode( SpecialModeType.SMT_GROWTH, (int)NewStateType.NST_OPEN );
				break;
			}
		}
	}

	/// <summary>
	/// Finds the event entry by index and returns the extended image name of its win random box; an
	/// unmatched index gives an empty string.
	/// </summary>
	public static string GetEventModeCharRewardPathByIndex( int _index )
	{
		LoadXML();
		
		for( int i=0, imax=_eventModeBasicList._itemList.Count; i<imax; ++i )
		{
			if( _eventModeBasicList._itemList[i]._index == _index )
			{
				int randomboxCode = _eventModeBasicList._itemList[i]._winRandomBoxCode;
				RandomBoxBasic basic = RandomBoxData.GetRandomBoxBasic( randomboxCode );
				
				return basic._imageObjectExtend;
			}
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Searches the mode's table by index. A miss, including an unknown mode, is logged and returns
	/// null.
	/// </summary>
	public static SpecialModeBattleBasic GetBattleBasicByTypeAndIndex( SpecialModeType _type, int _index )
	{
		LoadXML();
		
		SpecialModeBattleBasicList bList = null;
		bList = GetSpecialModeBasicListByType( _type );
		if( bList != null )
		{
			for( int i=0, imax=bList._itemList.Count; i<imax; ++i )
			{
				if( bList._itemList[i]._index != _index )
					continue;
				
				return bList._itemList[i];
			}
		}
		
		GameUtil.Log( "SpecialModeData NotFoundBasic : " + _type.ToString() + " / " + _index.ToString() );
		
		return null;
	}

	/// <summary>
	/// Returns the first tab, in title-list order, that has at least one visible event entry, or 0
	/// when none does. Example: if tabs 0 and 1 have no active events and tab 2 does, the result is
	/// 2.
	/// </summary>
	public static int GetEventModeDefaultTabIndex()
	{
		LoadXML();

		for( int i=0, imax=_eventModeBasicList._tabTitleListCode.Count; i<imax; ++i )
		{
			List<SpecialModeBattleBasic> tList = GetSpecialModeBasicListByTypeAndTabIndex( SpecialModeType.SMT_EVENT, i );
			if( tList == null || tList.Count == 0 )
				continue;
			
			return i;
		}
		
		return 0;
	}
}
