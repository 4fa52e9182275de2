/*
 * Holds three localized title tables: arena replay titles, arena tournament replay titles and
 * battle history entries. Each table loads from its own XML on first access, resolves its title
 * codes to text at that moment, and stays cached until ReGameInit nulls all three. GetTitleText
 * chooses between the two replay tables from an arena history entry's step type. The history
 * queries report a missing table as false or null with a warning.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


public class ArenaBattleReplayBasic
{
	public int			_index ;
	public int			_titleTextCode ;
	public string		_titleText ;


	//=====================================================
	// < 데이터 파싱 >
	//=====================================================
	public void SetLocalText()
	{
		// Resolved once, right after loading, from the shared text table.
		_titleText		= LocalTextData.GetLocalText( _titleTextCode ) ;
	}
}

public class ArenaBattleReplayBasicList
{
	[ XmlElement( Type = typeof( ArenaBattleReplayBasic ) ) ]
	public List< ArenaBattleReplayBasic >			_itemList ;


	//=========================================================
	// < 데이터 입수 >
	//=========================================================
	public string GetArenaBattleReplayTitleByIndex( int _index )
	{
		// Linear search by _index; the first match wins.
		for( int i = 0, count = _itemList.Count ; i < count ; ++i )
		{
			if( _itemList[ i ]._index == _index )
				return _itemList[ i ]._titleText ;
		}

		GameUtil.LogWarning( "GetArenaBattleReplayTitleByIndex - Not Found Index : " + _index ) ;
		// An unknown index gives string.Empty with a warning rather than null, so callers can
		// format the result directly.
		return string.Empty ;
	}

	//=====================================================
	// < 데이터 파싱 >
	//=====================================================
	public void SetLocalText()
	{
		for( int i = 0, count = _itemList.Count ; i < count ; ++i )
		{
			_itemList[ i ].SetLocalText() ;
		}
	}
}



public class ArenaTournamentBattleReplayBasic
{
	public int			_index ;
	public int			_titleTextCode ;
	public string		_titleText ;


	//=====================================================
	// < 데이터 파싱 >
	//=====================================================
	public void SetLocalText()
	{
		_titleText		= LocalTextData.GetLocalText( _titleTextCode ) ;
	}
}

public class ArenaTournamentBattleReplayBasicList
{
	[ XmlElement( Type = typeof( ArenaTournamentBattleReplayBasic ) ) ]
	public List< ArenaTournamentBattleReplayBasic >			_itemList ;


	//=========================================================
	// < 데이터 입수 >
	//=========================================================
	public string GetArenaTournamentBattleReplayTitleByIndex( int _index )
	{
		// Same rule as the arena replay table: the first _index match, otherwise string.Empty with
		// a warning.
		for( int i = 0, count = _itemList.Count ; i < count ; ++i )
		{
			if( _itemList[ i ]._index == _index )
				return _itemList[ i ]._titleText ;
		}

		GameUtil.LogWarning( "GetArenaTournamentBattleReplayTitleByIndex - Not Found Index : " + _index ) ;
		return string.Empty ;
	}

	//=====================================================
	// < 데이터 파싱 >
	//=====================================================
	public void SetLocalText()
	{
		for( int i = 0, count = _itemList.Count ; i < count ; ++i )
		{
			_itemList[ i ].SetLocalText() ;
		}
	}
}



/// <summary>
/// One history entry; its title text is filled by SetLocalText when the table loads.
/// </summary>
public class BattleHistoryBasic
{
	public int			_index ;
	public int			_titleTextCode ;
	public string		_titleText ;


	//=====================================================
	// < 데이터 파싱 >
	//=====================================================
	public void SetLocalText()
	{
		_titleText		= LocalTextData.GetLocalText( _titleTextCode ) ;
	}
}

public class BattleHistoryBasicList
{
	[ XmlElement( Type = typeof( BattleHistoryBasic ) ) ]
	public List< BattleHistoryBasic >			_itemList ;


	//=====================================================
	// < 데이터 파싱 >
	//=====================================================
	public void SetLocalText()
	{
		for( int i = 0, count = _itemList.Count ; i < count ; ++i )
		{
			_itemList[ i ].SetLocalText() ;
		}
	}
}




public static class BattleHistoryData
{
	static BattleHistoryBasicList	_battleHistoryBasicList ;
	static ArenaBattleReplayBasicList				_arenaBattleReplayBasicList ;
	static ArenaTournamentBattleReplayBasicList		_arenaTournamentBattleReplayBasicList ;


	public static void ReGameInit()
	{
		// Nulling all three forces the next access to reload each table and resolve its text
		// again.
		_battleHistoryBasicList		= null ;
		_arenaBattleReplayBasicList				= null ;
		_arenaTournamentBattleReplayBasicList	= null ;
	}

	/// <summary>
	/// Loads the table on first use; returns null with a warning if nothing was loaded.
	/// </summary>
	public static ArenaBattleReplayBasicList ArenaBattleReplayData
	{
		get
		{
			LoadXmlArena() ;

			if( _arenaBattleReplayBasicList != null )
				return _arenaBattleReplayBasicList ;

			GameUtil.LogWarning( "ArenaBattleReplayData is null" ) ;
			return null ;
		}
	}

	public static ArenaTournamentBattleReplayBasicList ArenaTournamentBattleReplayData
	{
		get
		{
			LoadXmlArenaTournament() ;

			if( _arenaTournamentBattleReplayBasicList != null )
				return _arenaTournamentBattleReplayBasicList ;
			
			GameUtil.LogWarning( "ArenaTournamentBattleReplayData is null" ) ;
			return null ;
		}
	}

	public static bool IsBattleHistoryOpen()
	{
		LoadXml() ;

		// History counts as open only when the table has at least one entry.
		if( _battleHistoryBasicList != null )
			return _battleHistoryBasicList._itemList.Count > 0 ;
		
		GameUtil.LogWarning( "IsBattleHistoryOpen - _battleHistoryBasicList is null" ) ;
		return false ;
	}

	public static List< BattleHistoryBasic > GetBattleHistoryList()
	{
		LoadXml() ;

		// Returns the cached list itself, so changes made by a caller show up in later calls.
		if( _battleHistoryBasicList != null )
			return _battleHistoryBasicList._itemList ;

		GameUtil.LogWarning( "GetBattleHistoryList - _battleHistoryBasicList is null" ) ;
		return null ;
	}

	public static BattleHistoryBasic GetBattleHistoryBasicByIndex( int _index )
	{
		LoadXml() ;

		if( _battleHistoryBasicList != null )
		{
			// The first entry with the index is returned; otherwise a warning is logged and null
			// returned.
			for( int i = 0, count = _battleHistoryBasicList._itemList.Count ; i < count ; ++i )
			{
				if( _battleHistoryBasicList._itemList[ i ]._index == _index )
					return _battleHistoryBasicList._itemList[ i ] ;
			}

			GameUtil.LogWarning( "GetBattleHistoryBasicByIndex - Not Found Index : " + _index ) ;
			return null ;
		}

		GameUtil.LogWarning( "GetBattleHistoryBasicByIndex - _battleHistoryBasicList is null" ) ;
		return null ;
	}

	public static string GetTitleText( ArenaBattleHistoryBasic _historyBasic, int _tabType )
	{
		// A step type below zero selects the arena replay title keyed by _tabType. Zero or above
		// selects the tournament replay title keyed by the step type itself.
		int	stepType = _historyBasic.StepType ;
		// Every '@' in local text 497 is replaced by UIDisplayIndex, e.g. 3 becomes "3", and the
		// text is joined to the title with a space.
		if( stepType < 0 )
			return string.Format( "{0} {1}", ArenaBattleReplayData.GetArenaBattleReplayTitleByIndex( _tabType ), LocalTextData.GetLocalText( 497 ).Replace( "@", _historyBasic.UIDisplayIndex.ToString() ) ) ;

		return ArenaTournamentBattleReplayData.GetArenaTournamentBattleReplayTitleByIndex( stepType ) ;
	}


	static void LoadXml()
	{
		// Titles are resolved right after loading, so every entry returned already carries its
		// text.
		if( _battleHistoryBasicList == null )
		{
			_battleHistoryBasicList = XmlManager.LoadXML( "BattleHistoryBasicList", typeof( BattleHistoryBasicList ) ) as BattleHistoryBasicList ;
			_battleHistoryBasicList.SetLocalText() ;
		}
	}
	static void LoadXmlArena()
	{
		if( _arenaBattleReplayBasicList == null )
		{
			_arenaBattleReplayBasicList = XmlManager.LoadXML( "ArenaBattleReplayBasicList", typeof( ArenaBattleReplayBasicList ) ) as ArenaBattleReplayBasicList ;
			_arenaBattleReplayBasicList.SetLocalText() ;
		}
	}
	static void LoadXmlArenaTournament()
	{
		if( _arenaTournamentBattleReplayBasicList == null )
		{
			_arenaTournamentBattleReplayBasicList = XmlManager.LoadXML( "ArenaTournamentBattleReplayBasicList", typeof( ArenaTournamentBattleReplayBasicList ) ) as ArenaTournamentBattleReplayBasicList ;
			_arenaTournamentBattleReplayBasicList.SetLocalText() ;
		}
	}
}
