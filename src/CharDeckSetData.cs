/*
 * Defines deck sets, groups of characters with effects for two or three members, loaded once from
 * "CharDeckSetBasicList". After loading, LoadAfterItemData resolves each set's texts and parses
 * its member codes. Every lookup then matches members by unique code, which is the character code
 * with its last digit dropped. IsDeckSetParty checks a battle deck and CreateInvenSetParty checks
 * inventory entries. The lists from GetDeckArrayListBySetCode and GetInvenIndexArrayListBySetCode
 * are shared static buffers cleared on the next call, so callers must copy them to keep the
 * contents.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CharDeckSetValue
{
	public int _type;
	public float _value;
}

public class CharDeckSetBasic
{
	public int _code;
	public string _name;
	public int _value;

	public int _nameCode;
	public int _termHelpCode;
	public int _infoTextCode;
	public string _infoText;
	public string _termValue;
	public string _termHelp;
	public string _imageName;
	public int _unionAttackBubble;
	public string		_animAddColor1				= "1.0*1.0*1.0*1.0";
	public string		_animAddColor2				= "1.0*1.0*1.0*1.0";
	public string		_animAddColor3				= "1.0*1.0*1.0*1.0";

	public float _battleValueMultiply = 0.2f;

	[XmlElement(Type=typeof(CharDeckSetValue))]
	public List<CharDeckSetValue> _set2Effect;

	[XmlElement(Type=typeof(CharDeckSetValue))]
	public List<CharDeckSetValue> _set3Effect;

	/// <summary>
	/// Filled by LoadAfterItemData from _termValue; a set whose list is empty matches nothing.
	/// </summary>
	public List<int> _charCodeList = new List<int>();
}

public class CharDeckSetBasicList
{
	[XmlElement(Type=typeof(CharDeckSetBasic))]
	public List<CharDeckSetBasic> _itemList;

	public void LoadAfterItemData()
	{
		for(int i=0;i<_itemList.Count;++i)
		{
			_itemList[i]._infoText = LocalTextData.GetLocalText(_itemList[i]._infoTextCode);
			_itemList[i]._name = LocalTextData.GetLocalText(_itemList[i]._nameCode);
			_itemList[i]._termHelp = LocalTextData.GetLocalText(_itemList[i]._termHelpCode);

			// Cleared first so running this again does not duplicate codes.
			_itemList[i]._charCodeList.Clear();
			// _termValue holds member codes joined by '*', e.g. "10011*10021" becomes [10011,
			// 10021]; a non-numeric part makes int.Parse throw and stops the load.
			string[] splitCharCode = _itemList[i]._termValue.Split('*');
			for(int charCodeIdx=0;charCodeIdx<splitCharCode.Length;++charCodeIdx)
			{
				_itemList[i]._charCodeList.Add(int.Parse(splitCharCode[charCodeIdx]));
			}
		}
	}
}

public static class CharDeckSetData
{
	private static CharDeckSetBasicList	_charDeckSetBasicList 	= null;
	/// <summary>
	/// Reusable buffers handed back to callers; each call clears its buffer, so a returned list is
	/// only valid until the next call that uses the same buffer.
	/// </summary>
	private static List<int>			_tempList				= new List<int>();
	private static List<uint>			_tempIndex				= new List<uint>();
	private static List<uint>			_tempInvenList			= new List<uint>();

	public static void ReGameInit()
	{
		// Only the table is dropped; the buffers keep their contents until their next use.
		_charDeckSetBasicList = null;
	}

	private static void LoadXML()
	{
		if(_charDeckSetBasicList == null)
		{
			_charDeckSetBasicList = XmlManager.LoadXML("CharDeckSetBasicList", typeof(CharDeckSetBasicList)) as CharDeckSetBasicList;
			_charDeckSetBasicList.LoadAfterItemData();
		}
	}

	public static int GetMaxSetList()
	{
		LoadXML();
		return _charDeckSetBasicList._itemList.Count;
	}

	public static int GetDeckSetPartyCountByCharCode(int _charUniqueCode)
	{
		LoadXML();
		int returnPartyCount = 0;

		// Counts the sets that contain the unique code; the break counts each set at most once,
		// even if it lists several codes with that unique code.
		for(int setCntIdx=0;setCntIdx<_charDeckSetBasicList._itemList.Count;++setCntIdx)
		{
			if(_charDeckSetBasicList._itemList[setCntIdx]._charCodeList.Count == 0)
			{
				continue;
			}
			for(int charCodeIdx=0,charCount=_charDeckSetBasicList._itemList[setCntIdx]._charCodeList.Count;charCodeIdx<charCount;++charCodeIdx)
			{
				if(_charUniqueCode == (_charDeckSetBasicList._itemList[setCntIdx]._charCodeList[charCodeIdx] / 10))
				{
					++returnPartyCount;
					break;
				}
			}
		}

		return returnPartyCount;
	}

	public static CharDeckSetBasic GetDeckSetPartyCountByCharUniqueCode(int _charUniqueCode)
	{
		LoadXML();
		// Returns the first set in table order that contains the unique code, not a count.
		for(int setCntIdx=0;setCntIdx<_charDeckSetBasicList._itemList.Count;++setCntIdx)
		{
			if(_charDeckSetBasicList._itemList[setCntIdx]._charCodeList.Count == 0)
			{
				continue;
			}
			for(int charCodeIdx=0,charCount=_charDeckSetBasicList._itemList[setCntIdx]._charCodeList.Count;charCodeIdx<charCount;++charCodeIdx)
			{
				if(_charUniqueCode == (_charDeckSetBasicList._itemList[setCntIdx]._charCodeList[charCodeIdx] / 10))
				{
					return _charDeckSetBasicList._itemList[setCntIdx];
				}
			}
		}
		
		return null;
	}

	public static CharDeckSetBasic GetDeckSetBasicByArray(int _array)
	{
		LoadXML();
		// Looks up by position; positions at or past the end give null.
		if(_charDeckSetBasicList._itemList.Count > _array)
		{
			return _charDeckSetBasicList._itemList[_array];
		}

		return null;
	}

	public static CharDeckSetBasic GetDeckSetBasicByCode(int _setCode)
	{
		LoadXML();
		for(int i=0;i<_charDeckSetBasicList._itemList.Count;++i)
		{
			if(_charDeckSetBasicList._itemList[i]._code == _setCode)
			{
				return _charDeckSetBasicList._itemList[i];
			}
		}
		return null;
	}

	public static List<int> GetDeckArrayListBySetCode(int _setCode, List<BattleCharData> _deckBattleList)
	{
		LoadXML();
		_tempList.Clear();

		CharDeckSetBasic _setBasic = GetDeckSetBasicByCode(_setCode);
		if(_setBasic == null)
		{
			return _tempList;
		}

		// The bool result is ignored, so the caller gets whatever grid indices matched, even fewer
		// than two.
		IsDeckSetParty(_setBasic, _deckBattleList, ref _tempList);
		return _tempList;
	}

	/// <summary>
	/// The set is looked up before LoadXML runs; GetDeckSetBasicByCode loads the table itself. An
	/// unknown code returns the shared list emptied.
	/// </summary>
	public static List<uint> GetInvenIndexArrayListBySetCode(int _setCode, ref List<uint> _invenIndexList)
	{
		CharDeckSetBasic _setBasic = GetDeckSetBasicByCode(_setCode);
		if(_setBasic == null)
		{
			if(_setCode != 0)
				GameUtil.Log("CharDeckSetData is Null " + _setCode);
			_tempIndex.Clear();
			return _tempIndex;
		}

		LoadXML();
		_tempIndex.Clear();
		_tempInvenList.Clear();

		// The caller's list is copied into _tempInvenList, and CreateInvenSetParty reads only the
		// copy.
		for(int i=0;i<_invenIndexList.Count;++i)
		{
			_tempInvenList.Add(_invenIndexList[i]);
		}

		CreateInvenSetParty(_setBasic, _tempInvenList, ref _tempIndex);
		return _tempIndex;
	}

	public static void GetDeckSetList(List<BattleCharData> _deckBattleList, ref List<CharDeckSetBasic> _returnList)
	{
		LoadXML();
		_returnList.Clear();

		for(int i=0;i<_charDeckSetBasicList._itemList.Count;++i)
		{ 
			// _tempList serves as scratch here, so a list returned earlier by
			// GetDeckArrayListBySetCode is overwritten.
			if(IsDeckSetParty(_charDeckSetBasicList._itemList[i], _deckBattleList, ref _tempList))
			{
				_returnList.Add(_charDeckSetBasicList._itemList[i]);
			}
		}
	}

	public static List<CharDeckSetValue> GetSetEffectList(CharDeckSetBasic _setBasic, int _setCount)
	{
		// Only set sizes 2 and 3 have effect lists; any other count returns null.
		switch(_setCount)
		{
		case 2:
			return _setBasic._set2Effect;
		case 3:
			return _setBasic._set3Effect;
		default:
			break;
		}
		return null;
	}
	
	private static bool IsDeckSetParty(CharDeckSetBasic _basic, List<BattleCharData> _deckBattleList, ref List<int> _deckArrayList)
	{
		_deckArrayList.Clear();
		if(_basic._charCodeList.Count == 0)
		{
			return false;
		}

		for(int i=0,setCount=_basic._charCodeList.Count;i<setCount;++i)
		{
			int _charCode = _basic._charCodeList[i] / 10;

			// A member code below 10 has unique code 0 and rejects the whole set.
			if(_charCode == 0)
			{
				return false;
			}

			for(int j=0,listCount=_deckBattleList.Count;j<listCount;++j)
			{
				BattleCharData batC = _deckBattleList[j];

				// Friend and escort characters never count toward a set.
				if(batC.IsBattleCharByFriend())
				{
					continue;
				}

				if(batC.IsBattleCharByEscort())
				{
					continue;
				}

				CharBasic _battleChar = batC.GetChar();

				if (_battleChar != null)
				{
					// 덱 체크시 자기가 가지고 있는 캐릭터 유니크 코드가 셋팅된 캐릭터 코드와 같으면
					if (_battleChar.GetUniqueCode() == _charCode)
					{
						_deckArrayList.Add(batC.GetGridIndex());
						// Each member adds at most one grid index: that of the first deck
						// character in list order with its unique code.
						break;
					}
				}
			}
		}

		// 설정개수가 1일때는 설정 할 필요가 없음.
		if(_deckArrayList.Count < 2)
		{
			return false;
		}
		// Example: a three-member set with two members fielded returns true with two grid indices.
		return true;
	}

	private static void CreateInvenSetParty(CharDeckSetBasic _basic, List<uint> _invenIndexList, ref List<uint> _invenArrayList)
	{
		_invenArrayList.Clear();

		if(_basic._charCodeList.Count == 0)
		{
			return;
		}

		for(int i=0,setCount=_basic._charCodeList.Count;i<setCount;++i)
		{
			int _charCode = _basic._charCodeList[i] / 10;

			if(_charCode == 0)
			{
				// Unlike IsDeckSetParty, a zero unique code ends the scan and leaves earlier
				// matches in the output list.
				return;
			}

			for(int j=0;j<_invenIndexList.Count;++j)
			{
				CharInvenBasic cIB = CharInvenManager.GetCharInvenByIndex(_invenIndexList[j]);
				CharBasic _battleChar = cIB.GetCharBasic();

				if (_battleChar != null)
				{
					if (_battleChar.GetUniqueCode() == _charCode)
					{
						// Every inventory entry with the member's unique code is added, so two
						// copies of a character add both indices.
						_invenArrayList.Add(cIB.GetIndex());
					}
				}
			}
		}
	}
}
