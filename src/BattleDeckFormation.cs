/*
 * Parses deck formation rows from the "BattleDeckFormationList" XML and serves them to the deck
 * generator. Each row holds up to eighteen formation strings of the form
 * "position*type*type*type*type". CreateFormationDictionary turns these into DeckFormationBasic
 * lists keyed by the row's _index, and it must run after loading because GetDeckFormationBasicList
 * reads only that dictionary. BattleDeckFormationData loads and parses on the first query. It
 * picks rows by type, by position among rows of one type, by index, or at random inside a
 * battle-value band.
 */
using UnityEngine ;
using System ;
using System.Collections.Generic ;
using System.Xml.Serialization ;

/// <summary>
/// One parsed formation entry: a board position plus four character types, tried in order for that
/// position.
/// </summary>
public class DeckFormationBasic
{
	int						_formationArray = 0 ;			// 배치.
	List< int >				_charTypeSeq = new List< int >() ;


	//==============================================================
	// < 생성자 >
	//==============================================================
	public DeckFormationBasic( int _array, int _charType1, int _charType2, int _charType3, int _charType4 )
	{
		_formationArray = _array ;
		_charTypeSeq.Add( _charType1 ) ;
		_charTypeSeq.Add( _charType2 ) ;
		_charTypeSeq.Add( _charType3 ) ;
		_charTypeSeq.Add( _charType4 ) ;
	}


	//==============================================================
	// < 데이터 입수 >
	//==============================================================
	public int GetFormation()
	{
		return _formationArray ;
	}

	/// <summary>
	/// Returns -1 only for a negative step, since the list always holds four types; any other step
	/// indexes the list directly, so callers pass 0 to 3.
	/// </summary>
	public int GetFormationCharType( int _step )
	{
		if( _charTypeSeq.Count >= _step && _step < 0 )
			return -1;

		return _charTypeSeq[ _step ] ;
	}
}
//<---------------------------------------------

// 덱 구성 정보
public class BattleDeckFormation
{
	public int				_index ;							// 인덱스.
	public string			_name ;								// 덱 이름
	public int				_nameCode ;
	public string			_help ;								// 덱 도움말
	public int				_helpCode ;
	public string			_iconName ;							// 이미지 이름.
	public int				_formationType ;					// 배치 방식.
	/// <summary>
	/// Together with _generatorMaxPoint this forms a half-open band: a row is a generator candidate
	/// when _generatorMinPoint &lt;= battle value &lt; _generatorMaxPoint.
	/// </summary>
	public int				_generatorMinPoint ;				// 제네레이터 시 최소 점수.
	public int				_generatorMaxPoint ;				// 제네레이터 시 최대 점수.
	/// <summary>
	/// Multiplies the battle-value ratio in the level formula of GetGeneratorDeckList.
	/// </summary>
	public float			_generatorCompensation ;			// 제네레이터 보상.
	/// <summary>
	/// Each formation string is split on '*' into five integers, e.g. "4*2*1*0*0" is position 4
	/// with types 2, 1, 0 and 0. Strings of any other shape are skipped when parsing.
	/// </summary>
	public string			_formation1 ;						// 1
	public string			_formation2 ;						// 2
	public string			_formation3 ;						// 3
	public string			_formation4 ;						// 4
	public string			_formation5 ;						// 5
	public string			_formation6 ;						// 6
	public string			_formation7 ;						// 7
	public string			_formation8 ;						// 8
	public string			_formation9 ;						// 9
	public string			_formation10 ;						// 10
	public string			_formation11 ;						// 11
	public string			_formation12 ;						// 12
	public string			_formation13 ;						// 13
	public string			_formation14 ;						// 14
	public string			_formation15 ;						// 15
	public string			_formation16 ;						// 16
	public string			_formation17 ;						// 17
	public string			_formation18 ;						// 18
}

public class BattleDeckFormationList
{
	[ XmlElement( Type = typeof( BattleDeckFormation ) ) ]
	public List< BattleDeckFormation >			_itemList ;			// 리스트.

	/// <summary>
	/// Filled only by CreateFormationDictionary; a row that yields no valid formation gets no key.
	/// </summary>
	Dictionary< int, List< DeckFormationBasic > >		_formationDict = new Dictionary< int, List< DeckFormationBasic > >() ;


	//==============================================================
	// < 데이터 파싱 >
	//==============================================================
	public void CreateFormationDictionary()
	{
		// Localized name and help text are resolved for every row, including rows that end up with
		// no formations.
		for( int i = 0 ; i < _itemList.Count ; ++i )
		{
			_itemList[ i ]._name = LocalTextData.GetLocalText( _itemList[ i ]._nameCode ) ;
			_itemList[ i ]._help = LocalTextData.GetLocalText( _itemList[ i ]._helpCode ) ;

			List< string >	totalList =	new List< string >() ;
			totalList.Add( _itemList[ i ]._formation1 ) ;
			totalList.Add( _itemList[ i ]._formation2 ) ;
			totalList.Add( _itemList[ i ]._formation3 ) ;
			totalList.Add( _itemList[ i ]._formation4 ) ;
			totalList.Add( _itemList[ i ]._formation5 ) ;
			totalList.Add( _itemList[ i ]._formation6 ) ;
			totalList.Add( _itemList[ i ]._formation7 ) ;
			totalList.Add( _itemList[ i ]._formation8 ) ;
			totalList.Add( _itemList[ i ]._formation9 ) ;
			totalList.Add( _itemList[ i ]._formation10 ) ;
			totalList.Add( _itemList[ i ]._formation11 ) ;
			totalList.Add( _itemList[ i ]._formation12 ) ;
			totalList.Add( _itemList[ i ]._formation13 ) ;
			totalList.Add( _itemList[ i ]._formation14 ) ;
			totalList.Add( _itemList[ i ]._formation15 ) ;
			totalList.Add( _itemList[ i ]._formation16 ) ;
			totalList.Add( _itemList[ i ]._formation17 ) ;
			totalList.Add( _itemList[ i ]._formation18 ) ;

			List< DeckFormationBasic >		formationBasicList = new List< DeckFormationBasic >() ;

			for( int j = 0 ; j < totalList.Count ; ++j )
			{
				string[]	stringArray = totalList[ j ].Split( new char[]{ '*' } ) ;				
				// Entries that do not split into exactly five parts are skipped; a five-part entry
				// with non-numeric text makes int.Parse throw.
				if( stringArray.Length != 5 )
					continue ;

				formationBasicList.Add( new DeckFormationBasic(
					int.Parse( stringArray[ 0 ] ),
					int.Parse( stringArray[ 1 ] ),
					int.Parse( stringArray[ 2 ] ),
					int.Parse( stringArray[ 3 ] ),
					int.Parse( stringArray[ 4 ] ) ) ) ;
			}

			// A row with no usable formation stays out of the dictionary, so lookups for its index
			// return null.
			if( formationBasicList.Count == 0 )
				continue ;

			// Dictionary.Add throws if two rows with formations share an _index.
			_formationDict.Add( _itemList[ i ]._index, formationBasicList ) ;
		}
	}

	public List< DeckFormationBasic > GetDeckFormationBasicList( int _index )
	{
		List< DeckFormationBasic	> formationBasicList = null ;
		// null when the index has no entry; the same variable is returned on both paths.
		if( _formationDict.TryGetValue( _index, out formationBasicList ) == true )
			return formationBasicList ;

		return formationBasicList ;
	}
}


public static class BattleDeckFormationData
{
	static BattleDeckFormationList			_battleDeckFormationList = null ;

	
	////////////////////////////////////////////////////////////////
	// 초기화.
	public static void ReGameInit()
	{
		_battleDeckFormationList	= null ;

		// Also empties the shared candidate list used by the random pick.
		_tempGeneratorList.Clear() ;
	}


	//=================================================================
	// < XML 로드 >
	//=================================================================
	static void LoadXML()
	{
		// Loads and parses once; the dictionary is built right after loading because every
		// formation list lookup depends on it.
		if( _battleDeckFormationList == null )
		{
			_battleDeckFormationList	= XmlManager.LoadXML( "BattleDeckFormationList", typeof( BattleDeckFormationList ) ) as BattleDeckFormationList ;
			_battleDeckFormationList.CreateFormationDictionary() ;
		}
	}


	//=================================================================
	// < 데이터 입수 >
	//=================================================================
	public static int GetMaxFormation( int _formationType )
	{
		LoadXML() ;
		int		maxCount = 0 ;

		// The count of rows of this type gives the valid range 0 to count-1 for _array in
		// GetDeckFormationBasicByArray.
		for( int i = 0, count = _battleDeckFormationList._itemList.Count ; i < count ; ++i )
		{
			if( _battleDeckFormationList._itemList[ i ]._formationType == _formationType )
				++maxCount ;
		}

		return maxCount ;
	}

	// 특정 배열의 배치 정보 리턴.
	public static BattleDeckFormation GetDeckFormationBasicByArray( int _formationType, int _array )
	{
		LoadXML() ;

		// Walks rows in file order and counts _array down on each row of the type, so _array is a
		// zero-based position among those rows. Example: row types [1, 2, 1, 1], type 1 and _array
		// 2. Row 0 takes it to 1, row 1 is skipped, row 2 takes it to 0, and row 3 is returned.
		for( int i = 0, count = _battleDeckFormationList._itemList.Count ; i < count ; ++i )
		{
			if( _battleDeckFormationList._itemList[ i ]._formationType != _formationType )
				continue ;

			if( _array == 0 )
				return _battleDeckFormationList._itemList[ i ] ;
			else
				--_array ;
		}

		// null when _array is negative or not below the number of rows of that type.
		return null ;
	}

	// 특정 배치 인덱스의 덱 구성값 리턴.
	public static List< DeckFormationBasic > GetDeckFormationBasicList( int _index )
	{
		LoadXML() ;
		return _battleDeckFormationList.GetDeckFormationBasicList( _index ) ;
	}

	// 인덱스에서 배치 포메이션 리턴.
	public static BattleDeckFormation GetDeckFormationBasicByIndex( int _index )
	{
		LoadXML() ;

		for( int i = 0 ; i < _battleDeckFormationList._itemList.Count ; ++i )
		{
			if( _battleDeckFormationList._itemList[ i ]._index == _index )
				return _battleDeckFormationList._itemList[ i ] ;
		}

		return null ;
	}
	
	// 제네레이터 덱 편성.
	public static BattleDeckFormation GetDeckGeneratorRandFormation( int _formationType, WellRandom _wellRandom, int _battleValue )
	{
		LoadXML() ;

		int		count = _battleDeckFormationList._itemList.Count ;
		// The candidate list is a shared static reused by every call, so it holds only the latest
		// call's candidates.
		_tempGeneratorList.Clear() ;

		for( int i = 0 ; i < count ; ++i )
		{
			if( _battleDeckFormationList._itemList[ i ]._formationType != _formationType )
				continue ;

			// The band includes the minimum and excludes the maximum; min 100 and max 200 accept
			// battle values 100 through 199.
			if( _battleValue >= _battleDeckFormationList._itemList[ i ]._generatorMinPoint && 
				_battleValue <  _battleDeckFormationList._itemList[ i ]._generatorMaxPoint )
			{
				_tempGeneratorList.Add( _battleDeckFormationList._itemList[ i ] ) ;
			}
		}

		// Logs and returns null when no row of the type covers the value; GetGeneratorDeckList
		// then returns an empty deck.
		if( _tempGeneratorList.Count == 0 )
		{
			GameUtil.Log( "GetDeckGeneratorRandFormation : null - " + _formationType + ", " + _battleValue ) ;
			return null ;
		}
		
		// Takes one value from _wellRandom, so this pick happens before the character picks
		// GetGeneratorDeckList draws from the same generator.
		return _tempGeneratorList[ _wellRandom.GetRandom( 0, _tempGeneratorList.Count ) ] ;
	}

	// 임시 리스트.
	static List< BattleDeckFormation >		_tempGeneratorList = new List< BattleDeckFormation >() ;
}
