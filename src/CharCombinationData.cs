/*
 * Holds combination recipes loaded from "CombinationBasicList" and tracks, per recipe, how much of
 * its required material the player holds. CharCombinationData loads the table once and calls Init
 * on every CombinationBasic to build its material lists. It then splits the recipes into a tab-0
 * list and a list for every other tab. UpdateAbleCombinationList must run before the ability
 * checks and GetValue give current answers, because those read counts that only
 * UpdateCombinationAbleInfo writes. ReGameInit clears the cache and both tab lists so the next
 * load starts empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CombinationBasic
{
	public uint		_index = 0;
	public int		_combinationTab = 0;
	public int 		_eventType;

	public int 		_resultCharCode = 0;
	public int 		_materialCharCode1 = 0;
	public int 		_materialCharCode2 = 0;
	public int 		_materialCharCode3 = 0;
	public int 		_materialCharCode4 = 0;

	public int		_materialResourceCode = 0;
	public int		_materialResourceNumber = 0;
	public int		_combinationGold = 0;
	/// <summary>
	/// Built by Init and null before it runs; the getters that hand these lists out assume Init has
	/// run.
	/// </summary>
	private List<CharGrowthResource> _combinationResourceList;
	private List<int> _materialCharCodeList;
	/// <summary>
	/// Results of the last UpdateCombinationAbleInfo call; they do not follow inventory changes by
	/// themselves.
	/// </summary>
	private bool _isAble;
	private int _stuffInvenCount;
	private int _stuffConditionCount;
	private int _resultCharUnicode;

	public int GetValue()
	{
		int _value = 0;
		// Builds a score from three parts: 100000 for an event recipe whose event is active, 10000
		// when the held material meets the requirement, plus the held count. Example: an active
		// event with 3 of 4 materials held gives 100000 + 3 = 100003, and no event with 4 of 4
		// held gives 10000 + 4 = 10004.
		if(_eventType == 1)
		{
			if(EventDateManager.IsEventCheckByTypeAndCode((int)EventDateType.EDATE_COMBINATION, _index))
			{
				_value += 100000;
			}
		}

		if(_stuffInvenCount >= _stuffConditionCount)
		{
			_value += 10000;
		}

		_value += _stuffInvenCount;
		return _value;
	}

	public bool IsCombinationAble()
	{
		return _isAble;
	}

	public int GetStuffInvenCount()
	{
		return _stuffInvenCount;
	}

	public int GetStuffConditionCount()
	{
		return _stuffConditionCount;
	}

	public void UpdateCombinationAbleInfo()
	{
		// The counts are reset first so repeated updates never accumulate.
		_stuffInvenCount = 0;
		_stuffConditionCount = 0;

		if(IsResourceByChar())
		{
			// A character recipe needs each listed material once: the condition is the number of
			// non-zero material codes, and the held count grows by at most one per material found
			// in the character inventory.
			_stuffConditionCount = GetMaterialCharCount();
			List<int> _materialCharList = GetMaterialCharCodeList();
			int materialCount = _materialCharList.Count;
			for(int i=0;i<materialCount;++i)
			{
				if(CharInvenManager.IsCombinationStuffByCharCode(_materialCharList[i]))
				{
					_stuffInvenCount++;
				}
			}
		}
		else
		{
			List<CharGrowthResource> _materialResourceList = GetResourceList();
			int materialCount = _materialResourceList.Count;
			for(int i=0;i<materialCount;++i)
			{
				// A resource recipe sums held quantity and required quantity over its resource
				// list. Example: needing 5 of a resource and holding 7 makes the recipe able.
				_stuffInvenCount += ItemInvenManager.GetItemInvenCountByCode(ItemType.ItemType_Resource, _materialResourceList[i]._code);
				_stuffConditionCount += _materialResourceList[i]._count;
			}
		}

		// With no materials at all, both counts stay 0 and the recipe counts as able.
		if(_stuffConditionCount <= _stuffInvenCount)
		{
			_isAble = true;
		}
		else
		{
			_isAble = false;
		}
	}

	public void Init()
	{
		_combinationResourceList = new List<CharGrowthResource>();
		// A resource entry is added only when both code and amount are positive, so this list has
		// zero or one element.
		if(_materialResourceCode > 0 && _materialResourceNumber > 0)
		{
			_combinationResourceList.Add(new CharGrowthResource(_materialResourceCode, _materialResourceNumber));
		}

		_materialCharCodeList = new List<int>();
		// Zero material codes are skipped, so the list holds only the filled slots, in slot order.
		if(_materialCharCode1 != 0)
		{
			_materialCharCodeList.Add(_materialCharCode1);
		}
		if(_materialCharCode2 != 0)
		{
			_materialCharCodeList.Add(_materialCharCode2);
		}
		if(_materialCharCode3 != 0)
		{
			_materialCharCodeList.Add(_materialCharCode3);
		}
		if(_materialCharCode4 != 0)
		{
			_materialCharCodeList.Add(_materialCharCode4);
		}

		// The unique code is the result code with its last decimal digit dropped, e.g. 12345 gives
		// 1234; IsMaterial groups codes by the same divide-by-10 rule.
		_resultCharUnicode = _resultCharCode / 10;
	}

	public bool IsResourceByChar()
	{
		// A recipe with no resource code is treated as one that uses characters as material.
		if(_materialResourceCode == 0)
		{
			return true;
		}

		return false;
	}

	public int GeResultCharUniqueCode()
	{
		return _resultCharUnicode;
	}

	public List<int> GetMaterialCharCodeList()
	{
		return _materialCharCodeList;
	}

	public int GetMaterialCharCount()
	{
		return _materialCharCodeList.Count;
	}

	public List<CharGrowthResource> GetResourceList()
	{
		return _combinationResourceList;
	}

	public CombinationType GetEventType()
	{
		return (CombinationType)_eventType;
	}

	public bool IsMaterial(int _code)
	{
		int i = 0;
		int __cnt = _materialCharCodeList.Count;
		int _uniqueCode = _code / 10;

		for(i = 0; i < __cnt; ++i)
		{
			// A slot matches when it shares the code's unique code and its own code is not
			// greater. Example: slot 10012 and code 10015 share 1001, and 10012 ≤ 10015 gives
			// true; code 10011 would not match.
			if((_materialCharCodeList[i] / 10) != _uniqueCode) continue;

			if(_materialCharCodeList[i] <= _code)
			{
				return true;
			}
		}
		
		return false;
	}

	public int GetWindowType()
	{
		return _combinationTab;
	}
}

public class CombinationBasicList
{
	[XmlElement(Type=typeof(CombinationBasic))]
	public List<CombinationBasic> _itemList;

	public void SetCombinationBasic()
	{
		// Init must run on each item before any material list or ability check is used.
		int count = _itemList.Count;
		for(int i=0;i<count;++i)
		{
			_itemList[i].Init();
		}
	}
}

public static class CharCombinationData
{
	private static CombinationBasicList _combinationBasicList = null;
	private static List<CombinationBasic> _combiantionBasicListUseChar = new List<CombinationBasic>();
	private static List<CombinationBasic> _combiantionBasicListUseResource = new List<CombinationBasic>();

	private static void LoadXML()
	{
		if(_combinationBasicList == null)
		{
			_combinationBasicList = XmlManager.LoadXML("CombinationBasicList", typeof(CombinationBasicList)) as CombinationBasicList;
			_combinationBasicList.SetCombinationBasic();
			int count = _combinationBasicList._itemList.Count;
			for(int i=0;i<count;++i)
			{
				// Tab 0 goes to the character list; every other tab value, including negatives,
				// goes to the resource list.
				if(_combinationBasicList._itemList[i].GetWindowType() == 0)
				{
					_combiantionBasicListUseChar.Add(_combinationBasicList._itemList[i]);
				}
				else
				{
					_combiantionBasicListUseResource.Add(_combinationBasicList._itemList[i]);
				}
			}
		}
	}

	public static void ReGameInit()
	{
		_combinationBasicList = null;
		// The tab lists must be cleared too, because LoadXML only appends to them and would
		// otherwise hold every recipe twice after a reload.
		_combiantionBasicListUseChar.Clear();
		_combiantionBasicListUseResource.Clear();
	}

	public static List<CombinationBasic> GetCombinationBasicList(CharCombiantionWindowType _windowType)
	{
		LoadXML();
		if(_windowType == CharCombiantionWindowType.CombiantionWindowType_Char)
		{
			return _combiantionBasicListUseChar;
		}
		else
		{
			return _combiantionBasicListUseResource;
		}
	}

	public static CombinationBasic GetCombinationBasicByCharCode(int _code)
	{
		LoadXML();
		if(_combinationBasicList != null)
		{
			int count = _combinationBasicList._itemList.Count;
			for(int i=0;i<count;++i) 
			{
				// Only recipes that use a resource are searched, so a character-material recipe
				// with the same result code is skipped.
				if(_combinationBasicList._itemList[i].IsResourceByChar())
				{
					continue;
				}

				if(_combinationBasicList._itemList[i]._resultCharCode == _code)
				{
					return _combinationBasicList._itemList[i];
				}
			}
			
			GameUtil.LogWarning("GetCombinationBasicByCharCode() Not Find CombinationBasic CharCode : " + _code);
			return null;
		}
		else
		{
			GameUtil.LogWarning("GetCombinationBasicByCharCode() _combinationBasicList is null");
			return null;
		}
	}

	public static CombinationBasic GetCombinationBasicByIndex(uint _index)
	{
		LoadXML();
		int i = 0;
		int __cnt = _combinationBasicList._itemList.Count;

		for(i = 0; i < __cnt; ++i) 
		{
			if(_combinationBasicList._itemList[i]._index == _index)
			{
				return _combinationBasicList._itemList[i];
			}
		}

		GameUtil.Log("GetCombinationBasicByIndex null : " + _index);
		return null;
	}

	public static uint GetCombinationCodeByCharCode(int _code)
	{
		LoadXML();
		int i = 0;
		int __cnt = _combinationBasicList._itemList.Count;

		for(i = 0; i < __cnt; ++i) 
		{
			// Only character-material recipes are searched, and the material code must match
			// exactly; 0 means no recipe uses it.
			if(_combinationBasicList._itemList[i].IsResourceByChar() == false)
			{
				continue;
			}

			List<int> codeList = _combinationBasicList._itemList[i].GetMaterialCharCodeList();
			if(codeList.Contains(_code))
			{
				return _combinationBasicList._itemList[i]._index;
			}
		}

		return 0;
	}

	public static void UpdateAbleCombinationList()
	{
		LoadXML();
		int i = 0;
		int __cnt = _combinationBasicList._itemList.Count;

		for(i = 0; i < __cnt; ++i) 
		{
			_combinationBasicList._itemList[i].UpdateCombinationAbleInfo();
		}
	}

	public static bool IsCombinationAbleByIndex(uint _index)
	{
		LoadXML();
		int count = _combinationBasicList._itemList.Count;
		for(int i=0;i<count;++i)
		{
			// Stops at the first recipe with this index; later recipes with the same index are not
			// checked.
			if(_combinationBasicList._itemList[i]._index == _index)
			{
				if(_combinationBasicList._itemList[i].IsCombinationAble())
				{
					return true;
				}
				break;
			}
		}

		return false;
	}

	public static bool IsCombinationAble(bool _isResourceByChar)
	{
		LoadXML();
		int count = _combinationBasicList._itemList.Count;
		for(int i=0;i<count;++i)
		{
			// Returns true as soon as any recipe of the requested material kind was able at the
			// last update.
			if(_combinationBasicList._itemList[i].IsResourceByChar() != _isResourceByChar)
			{
				continue;
			}

			if(_combinationBasicList._itemList[i].IsCombinationAble())
			{
				return true;
			}
		}

		return false;
	}

	public static bool IsAbleSynthesisChar(int _uniCode)
	{
		LoadXML();
		int count = _combiantionBasicListUseChar.Count;
		for(int i=0;i<count;++i)
		{
			// Returns false when some tab-0 recipe produces this unique code, and true otherwise,
			// including when the tab-0 list is empty.
			if(_combiantionBasicListUseChar[i].GeResultCharUniqueCode() == _uniCode)
			{
				return false;
			}
		}

		return true;
	}
}
