/*
 * Loads the guide content list from XML, resolves its localized names, info texts and tab titles,
 * and groups items by tab. GuideData loads lazily on any public call, then answers lookups: which
 * tab and which position within that tab to open for a battle-log guide type, item lookup by code,
 * and the grouped dictionary the guide UI reads. Returned positions are indexes into the per-tab
 * lists, which keep the XML item order. ReGameInit clears both the list and the grouping so the
 * next call rebuilds them.
 */
using System.Collections.Generic;

public class GuideItemBasic
{
	public int _code;
	public int _tabIndex;
	public int _nameCode;
	public string _prefabsName;
	public int _infoCode;
	public int _windowType;
	public int _windowSubIndex;

	public string _nameText;
	public string _infoText;

	public GuideItemBasic()
	{

	}

	public void SetItem()
	{
		// Fills the display texts from their text codes; it must run before _nameText or _infoText
		// are read, and GuideItemBasicList.SetList runs it for every item.
		_nameText = LocalTextData.GetLocalText( _nameCode );
		_infoText = LocalTextData.GetLocalText( _infoCode );
	}

	public int GetTransWindowType()
	{
		return _windowType;
	}
}

public class GuideItemBasicList
{
	public int _charTypeTabIndex;
	public int _equipTypeTabIndex;
	public int _deckTypeTabIndex;
	public int _totalPowerTabIndex;
	public int _rangeAttackTabIndex;
	public int _supportEffectTabIndex;

	public int _charTypeItemCode;
	public int _equipTypeItemCode;
	public int _deckTypeItemCode;
	public int _totalPowerItemCode;
	public int _rangeAttackItemCode;
	public int _supportEffectItemCode;

	[System.Xml.Serialization.XmlElement(Type = typeof(int))]
	public List<int> _tabTitleListCode;

	[System.Xml.Serialization.XmlElement(Type = typeof(GuideItemBasic))]
	public List<GuideItemBasic> _itemList;


	// 유저스트링 입력 
	public List<string> _tabTitleList;

	public GuideItemBasicList()
	{
	}

	/// <summary>
	/// Resolves item texts, then rebuilds _tabTitleList in the order of _tabTitleListCode. Clearing
	/// an existing list rather than appending keeps a repeated call from duplicating titles.
	/// </summary>
	public void SetList()
	{
		int _i = 0;
		
		for( _i = 0 ; _i < _itemList.Count ; _i++ )
		{
			_itemList[_i].SetItem();
		}

		if( _tabTitleList != null )
		{
			_tabTitleList.Clear();
		}
		else
		{
			_tabTitleList = new List<string>();
		}

		for( _i = 0 ; _i < _tabTitleListCode.Count ; _i++ )
		{
			_tabTitleList.Add( LocalTextData.GetLocalText( _tabTitleListCode[ _i ] ) );
		}
	}
}

public static class GuideData
{
	/// <summary>
	/// Guide tab keys; the adventure tab is the first.
	/// </summary>
	public enum GuideTab
	{
		ADVENTURE
	}

	private static Dictionary<int, List<GuideItemBasic>> _guideItemBasicDictionary = new Dictionary<int, List<GuideItemBasic>>();

	// 게임 리부팅 하면 호출해줄것
	private static GuideItemBasicList _guideItemBasicList = null;
	public static void ReGameInit()
	{
		_guideItemBasicList = null;
		_guideItemBasicDictionary.Clear();
	}

	/// <summary>
	/// Runs only while the list is null, so the grouping is built once per load. Each item is
	/// appended to the group for its _tabIndex in XML order; e.g. items with tab indexes 2, 1, 2
	/// give group 2 = [first, third] and group 1 = [second].
	/// </summary>
	private static void LoadXML()
	{
		if( _guideItemBasicList == null )
		{
			_guideItemBasicList = XmlManager.LoadXML( "GuideItemBasicList", typeof( GuideItemBasicList ) ) as GuideItemBasicList;
			_guideItemBasicList.SetList();

			foreach( var _data in _guideItemBasicList._itemList )
			{
				if( _guideItemBasicDictionary.ContainsKey( _data._tabIndex ) == false )
				{
					_guideItemBasicDictionary.Add( _data._tabIndex, new List<GuideItemBasic>() );
					_guideItemBasicDictionary[ _data._tabIndex ].Add( _data );
				}
				else
				{
					_guideItemBasicDictionary[ _data._tabIndex ].Add( _data );
				}
			}
		}
	}

	/// <summary>
	/// Maps a battle-log guide type to its configured tab; any other type returns 0.
	/// </summary>
	public static int GetDefeatGuideTabIndexByType( int _type )
	{
		LoadXML();

		switch( (BattleLogGuidType)_type )
		{
			case BattleLogGuidType.BGT_CHAR_POWER			: return _guideItemBasicList._charTypeTabIndex;
			case BattleLogGuidType.BGT_EQUIP_POWER			: return _guideItemBasicList._equipTypeTabIndex;
			case BattleLogGuidType.BGT_FORMATION_EFF		: return _guideItemBasicList._deckTypeTabIndex;
			case BattleLogGuidType.BGT_TOTAL_POWER			: return _guideItemBasicList._totalPowerTabIndex;
			case BattleLogGuidType.BGT_RANGE_ATTACK_EFF		: return _guideItemBasicList._rangeAttackTabIndex;
			case BattleLogGuidType.BGT_SUPPORT_EFF			: return _guideItemBasicList._supportEffectTabIndex;
		}

		return 0;
	}

	/// <summary>
	/// Returns the configured item's position inside its tab group, not its code. A missing tab or
	/// code also returns 0, which cannot be told apart from the first position.
	/// </summary>
	public static int GetDefeatGuideItemArrayByType( int _type )
	{
		LoadXML();

		int _tabIndex		= 0;
		int _itemCode		= 0;

		switch( (BattleLogGuidType)_type )
		{
			case BattleLogGuidType.BGT_CHAR_POWER			: { _tabIndex = _guideItemBasicList._charTypeTabIndex;		_itemCode = _guideItemBasicList._charTypeItemCode; } break;
			case BattleLogGuidType.BGT_EQUIP_POWER			: { _tabIndex = _guideItemBasicList._equipTypeTabIndex;		_itemCode = _guideItemBasicList._equipTypeItemCode; } break;
			case BattleLogGuidType.BGT_FORMATION_EFF		: { _tabIndex = _guideItemBasicList._deckTypeTabIndex;		_itemCode = _guideItemBasicList._deckTypeItemCode; } break;
			case BattleLogGuidType.BGT_TOTAL_POWER			: { _tabIndex = _guideItemBasicList._totalPowerTabIndex;	_itemCode = _guideItemBasicList._totalPowerItemCode; } break;
			case BattleLogGuidType.BGT_RANGE_ATTACK_EFF		: { _tabIndex = _guideItemBasicList._rangeAttackTabIndex;	_itemCode = _guideItemBasicList._rangeAttackItemCode; } break;
			case BattleLogGuidType.BGT_SUPPORT_EFF			: { _tabIndex = _guideItemBasicList._supportEffectTabIndex;	_itemCode = _guideItemBasicList._supportEffectItemCode; } break;
		}

		if( _guideItemBasicDictionary.ContainsKey( _tabIndex ) == true )
		{
			for( int i = 0, max = _guideItemBasicDictionary[ _tabIndex ].Count ; i < max ; i++ )
			{
				if( _guideItemBasicDictionary[ _tabIndex ][ i ]._code == _itemCode )
				{
					return i;
				}
			}
		}
		return 0;
	}

	public static List<string> GetGuideTabTitleList()
	{
		LoadXML();

		return _guideItemBasicList._tabTitleList;
	}

	public static Dictionary<int, List<GuideItemBasic>> GetGroupDictionary()
	{
		LoadXML();

		return _guideItemBasicDictionary;
	}

	/// <summary>
	/// Linear search over the full item list by code; null when no item matches.
	/// </summary>
	public static GuideItemBasic GetGuideItemBasicByCode( int _code )
	{
		LoadXML();

		for( int i = 0, max = _guideItemBasicList._itemList.Count ; i < max ; i++ )
		{
			if( _guideItemBasicList._itemList[i]._code == _code )
			{
				return _guideItemBasicList._itemList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Position of the given item within its tab group, matched by code; _basic must be non-null,
	/// and a miss returns 0 like the first position.
	/// </summary>
	public static int GetArrayByGuideBasic( GuideItemBasic _basic )
	{
		LoadXML();

		if( _guideItemBasicDictionary.ContainsKey( _basic._tabIndex ) == true )
		{
			for( int i = 0, max = _guideItemBasicDictionary[ _basic._tabIndex ].Count ; i < max ; i++ )
			{
				if( _guideItemBasicDictionary[ _basic._tabIndex ][ i ]._code == _basic._code )
				{
					return i;
				}
			}
		}

		return 0;
	}
}
