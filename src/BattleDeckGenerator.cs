/*
 * Builds a generated battle deck from a formation type, a battle value, a random seed and a
 * character table index. GetGeneratorDeckList seeds a WellRandom and lets BattleDeckFormationData
 * choose a formation row. It then fills a static per-type pool with characters from
 * "DeckGenCharList" plus the index whose generation band covers the battle value. Characters are
 * drawn from that pool without replacement onto the formation's positions, and all placed
 * characters share one level derived from the battle value. The pool and the per-file table cache
 * are shared statics, and ReGameInit clears both.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

//=======================================================================================
// 생성자 리스트 가져오기.
//=======================================================================================
public class BattleDeckGenCharBasic
{
	public int		_code;
	/// <summary>
	/// A row qualifies for the pool when _minGenPoint &lt;= battle value &lt; _maxGenPoint.
	/// </summary>
	public int		_minGenPoint;
	public int		_maxGenPoint;

	/// <summary>
	/// Set on the first lookup that returns a CharBasic; while the lookup gives null, it is
	/// repeated on each call.
	/// </summary>
	CharBasic		_charBasic = null;


	//=========================================================
	// < Get >
	//=========================================================
	public CharBasic GetCharBasic()
	{
		if( _charBasic == null )
			_charBasic = CharInfoData.GetCharBasicByCode( _code ) ;

		return _charBasic ;
	}
}

public class BattleDeckGenCharList
{
	[ XmlElement( Type = typeof( BattleDeckGenCharBasic ) ) ]
	public List< BattleDeckGenCharBasic >		_itemList ;
}


//=======================================================================================
//	BattleDeckGeneratorSystem
//=======================================================================================
public static class BattleDeckGeneratorData
{
	/// <summary>
	/// Loaded character tables keyed by file name; each name is loaded once and reused until
	/// ReGameInit.
	/// </summary>
	static Dictionary< string, BattleDeckGenCharList >					_battleDeckGenCharList = new Dictionary< string, BattleDeckGenCharList >() ;
	/// <summary>
	/// Draw pool for the deck being built, grouped by CharBasic._type; entries are removed as they
	/// are drawn.
	/// </summary>
	static Dictionary< int, List< BattleDeckGenCharBasic > >		_tempGeneratorCharList = new Dictionary< int, List< BattleDeckGenCharBasic > >() ;


	//=========================================================
	// < 초기화 >
	//=========================================================
	public static void ReGameInit()
	{
		_battleDeckGenCharList.Clear() ;
		ClearTempGeneratorCharList() ;
	}
	
	static void LoadXML()
	{
	}


	//=========================================================
	// < 데이터 입수 >
	//=========================================================
	static BattleDeckGenCharList GetBattleDeckGenCharList( string _xmlName )
	{
		BattleDeckGenCharList		battleDeckGenCharList = null ;
		if( _battleDeckGenCharList.TryGetValue( _xmlName, out battleDeckGenCharList ) == true )
			return battleDeckGenCharList ;

		battleDeckGenCharList			= XmlManager.LoadXML( _xmlName, typeof( BattleDeckGenCharList ) ) as BattleDeckGenCharList ;
		_battleDeckGenCharList.Add( _xmlName, battleDeckGenCharList ) ;

		return battleDeckGenCharList ;
	}


	//=========================================================
	// < Temp List >
	//=========================================================
	static void ClearTempGeneratorCharList()
	{
		// Empties each per-type list before dropping the keys.
		foreach( KeyValuePair< int, List< BattleDeckGenCharBasic > > valuePair in _tempGeneratorCharList )
		{
			valuePair.Value.Clear() ;
		}

		_tempGeneratorCharList.Clear() ;
	}

	static void AddTempGeneratorCharList( BattleDeckGenCharBasic _basic )
	{
		// Rows whose code resolves to no CharBasic are logged and left out of the pool.
		if( _basic.GetCharBasic() == null )
		{
			GameUtil.Log( "AddTempGeneratorCharList CharBasic is null - " + _basic._code ) ;
			return ;
		}

		// The type's list is created on the first character of that type.
		if( _tempGeneratorCharList.ContainsKey( _basic.GetCharBasic()._type ) == true )
		{
			_tempGeneratorCharList[ _basic.GetCharBasic()._type ].Add( _basic ) ;
		}
		else
		{
			List< BattleDeckGenCharBasic >		list = new List< BattleDeckGenCharBasic >() ;
			list.Add( _basic ) ;

			_tempGeneratorCharList.Add( _basic.GetCharBasic()._type, list ) ;
		}
	}

	// 범위 내에 해당하는 캐릭 검색 후 임시 리스트 구성.
	static void CreateTempGeneratorCharList( int _battleValue, int _xmlIndex )
	{
		// Rebuilds the pool from scratch, so characters left from an earlier deck or battle value
		// never carry over.
		ClearTempGeneratorCharList() ;

		// Example: _xmlIndex 2 reads "DeckGenCharList2".
		BattleDeckGenCharList		battleDeckGenCharList = GetBattleDeckGenCharList( "DeckGenCharList" + _xmlIndex.ToString() ) ;

		for( int i = 0, findCount = battleDeckGenCharList._itemList.Count ; i < findCount ; ++i )
		{
			if( _battleValue >= battleDeckGenCharList._itemList[ i ]._minGenPoint && 
				_battleValue <  battleDeckGenCharList._itemList[ i ]._maxGenPoint )
			{
				AddTempGeneratorCharList( battleDeckGenCharList._itemList[ i ] ) ;
			}
		}
		
		// Only logs; GetGeneratorDeckList checks the pool size itself.
		if( _tempGeneratorCharList.Count == 0 )
			GameUtil.Log( "GetBattleDeckGenCharListByBattleValue : Char List is null - " + _battleValue + ", " + _xmlIndex ) ;

	}
	

	//=========================================================
	// < 편성 돌리기 >
	//=========================================================
	// 해당 포지션의 캐릭터 체크용.
	static bool IsGeneratorPositionChar( List< SimpleBattleData > _generatorDeckList, int _position ) 
	{
		// True when any already placed character uses the position.
		for( int i = 0, count = _generatorDeckList.Count ; i < count ; ++i )
		{
			if( _generatorDeckList[ i ]._position == _position )
				return true ;
		}

		return false ;
	}

	// 무작위 추출.
	static CharBasic GetGeneratorRandomChar( int _charType, WellRandom _wellRandom )
	{
		if( _tempGeneratorCharList.ContainsKey( _charType ) == true )
		{
			int			count = _tempGeneratorCharList[ _charType ].Count ;
			// null when the type's pool exists but is empty, and also when the type has no pool.
			if( count == 0 )
				return null ;

			int			randomIndex = _wellRandom.GetRandom( 0, count ) ;

			List< BattleDeckGenCharBasic >	charList = _tempGeneratorCharList[ _charType ] ;
			CharBasic							tempCharBasic = charList[ randomIndex ].GetCharBasic() ;
			// Removing the pick means a character appears at most once per deck, and a type can
			// run out before all of its positions are filled.
			charList.RemoveAt( randomIndex ) ;

			return tempCharBasic ;
		}

		return null ;
	}

	// 덱 생성. ( 배치형태, 점수, 랜덤시드 )
	public static List< SimpleBattleData > GetGeneratorDeckList( int _formationType, int _battleValue, int _randSeed, int _xmlIndex )
	{
		GameUtil.Log( "Create Deck Generator : " + _formationType + " , " + _battleValue + " , " + _randSeed + " , " + _xmlIndex ) ;

		// All random draws for this deck come from this one generator in a fixed order: the
		// formation choice first, then each character pick. Reordering the steps changes which
		// value each pick receives.
		WellRandom							wellRandom = new WellRandom( (long)_randSeed ) ;
		List< SimpleBattleData >	simpleBattleDataList = new List< SimpleBattleData >() ;

		// 포메이션 타입, 점수, 랜덤 시드.
		BattleDeckFormation		deckFormation = BattleDeckFormationData.GetDeckGeneratorRandFormation( _formationType, wellRandom, _battleValue ) ;
		// No formation row covers the battle value, so the deck is empty.
		if( deckFormation == null )
			return simpleBattleDataList ;

		// 데이터 생성.
		CreateTempGeneratorCharList( _battleValue, _xmlIndex ) ;
		// An empty pool returns an empty deck before any position is examined.
		if( _tempGeneratorCharList.Count == 0 )
			return simpleBattleDataList ;
		

		// 결정된 포메이션 리스트.
		byte										tempSkillOrder = 1 ;
		float										totalValue = 0 ;
		// null when the row had no valid formation strings; the deck then stays empty.
		List< DeckFormationBasic >	formationBasicsList = BattleDeckFormationData.GetDeckFormationBasicList( deckFormation._index ) ;

		// 배치배열( 0~18 ) * 캐릭 타입 시퀀스( 0~3 )
		if( formationBasicsList != null )
		{
			// The outer loop is the type slot and the inner loop is the position. Every position
			// first tries its first type, then positions still empty try their second type, and so
			// on. Example: position 4 with types 2, 1, 0, 0 takes a type-2 character in pass 0, or
			// a type-1 character in pass 1 if no type-2 character was left.
			for( int i = 0 ; i < 4 ; ++i )
			{
				for( int j = 0 ; j < formationBasicsList.Count ; ++j )
				{
					DeckFormationBasic	formationCharBasic = formationBasicsList[ j ] ;

					// 없으면 스킵.
					if( formationCharBasic == null )
						continue ;

					// 캐릭 배치. ( 필요없는 경우 스킵. pass5, pass9, pass0 )
					int		formationPosition = formationCharBasic.GetFormation() ;
					// A position already filled in an earlier pass, or earlier in this pass, is
					// not filled again.
					if( IsGeneratorPositionChar( simpleBattleDataList, formationPosition ) == true )
						continue ;

					// 배열에 해당하는 캐릭 타입 검색.( pass0 )
					int		charType = formationCharBasic.GetFormationCharType( i ) ;
					// A type of 0 or less means this slot names no character.
					if( charType <= 0 )
						continue ;

					// 캐릭 타입에 해당하는 캐릭 리스트에서 무작위 캐릭을 뽑는다.
					CharBasic	charBasic = GetGeneratorRandomChar( charType, wellRandom ) ;
					if( charBasic == null )
						continue ;

					// 최대배치값 / 배치값* 스킬의 배치배수.
					SkillBasic	skillBasic = SkillInfoData.GetSkillBasicByCode( charBasic.GetSkillCode( 0 ) ) ;
					// A character whose first skill has no SkillBasic is not placed, and it is not
					// returned to the pool.
					if( skillBasic == null )
						continue ;
					
					// totalValue is the sum of each placed character's battle value times its
					// first skill's multiplier, and it is the divisor in the level formula.
					// tempSkillOrder numbers placed characters 1, 2, 3 and so on in placement
					// order.
					totalValue += charBasic._battleValue * skillBasic._battleValueMultiply ;
	
					// 생성자 배치.
					simpleBattleDataList.Add (new SimpleBattleData
					(
						charBasic._code, 			//	_code
						1, 							//	_level
						0, 							//	_grade
						0, 							//	_limitbreak
						0,							//	_favor
						formationPosition, 			//	_position
						tempSkillOrder++, 			//	_skillOrder
						0, 							//	_raidScore
						0, 							//	_arenaRanking
						0, 							//	_towerFloor
						0, 							//	_dungeFloor
						true, 						//	_canOwned
						0u, 						//	_rentalShopOid
						0 							//	_rentalTradeType
					)) ;
				}
			}
		}

		// 레벨 보상.
		short	level = ( short )Mathf.Min( 32767, Mathf.Max( 1, ( ( ( _battleValue / totalValue ) * deckFormation._generatorCompensation ) - 1 ) / CharValueData.GetCharLevelValue() + 1 ) ) ;

		// The level above is ((battle value / totalValue) * _generatorCompensation - 1) / level
		// value + 1, clamped to 1..32767 and truncated by the short cast. Example: battle value
		// 1000, totalValue 200, compensation 1.0 and level value 2 give (5 - 1) / 2 + 1 = 3. If
		// nothing was placed, totalValue stays 0, but this loop then has no entries to update.
		for( int i = 0 ; i < simpleBattleDataList.Count ; ++i )
		{
			var			simpleBattleData = simpleBattleDataList[ i ] ;
			simpleBattleData._level = level ;
			// Writing the modified copy back keeps the change even if SimpleBattleData is a value
			// type, whose list indexer returns a copy.
			simpleBattleDataList[ i ] = simpleBattleData ;
		}

		return simpleBattleDataList ;
	}
}
