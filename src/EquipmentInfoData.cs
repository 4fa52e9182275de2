/*
 * Builds combined equipment stat records from XML tables and serves related growth, smelting,
 * enchant and rune lookups. A full equipment code is split into a main code (code / 1000) and a
 * sub code (code % 1000). EquipmentInfoData finds the EquipMainBasic and EquipSubBasic rows for
 * those parts, merges their option values into a new EquipmentBasic, and caches it by full code.
 * The equipment, growth and rune lookups call LoadXML, which loads each table only while its
 * holder is null. ReGameInit nulls every holder and clears the cache, so the next lookup reloads
 * everything. SetEquipmentByCode then adds a record's stats into the caller's two BattleCharStat
 * accumulators.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Holds the merged stats of one full equipment code. The constructor sets the flat stat fields and
/// tags the element as ET_EQUIP; EquipmentInfoData.CreateEquipmentBasic fills the option type/value
/// fields and adds them onto the flat stats.
/// </summary>
public class EquipmentBasic : ElementParent
{
	/// <summary>
	/// Full equipment code, main part times 1000 plus sub part, e.g. 12345 is main 12 and sub 345.
	/// </summary>
	public int _code;
	public float _surpport;
	public float _attackFix;
	public float _healthFix;
	public float _attackRate;
	public float _healthRate;
	public float _criticalRate;
	public float _criticalEffectRate;
	public float _damageReduce;
	public float _dodgeRate;

	/// <summary>
	/// Option types are copied from the main row, and their values are computed from the main row
	/// and the sub row's rate.
	/// </summary>
	public int _mainType;
	public float _mainValue;
	public int _mainType2;
	public float _mainValue2;

	public int _sub1Type;
	public float _sub1Value;

	public int _sub2Type;
	public float _sub2Value;

	public int _sub3Type;
	public float _sub3Value;

	public int _ran1Type;
	public float _ran1Value;

	public int _ran2Type;
	public float _ran2Value;

	public int _ran3Type;
	public float _ran3Value;

	public EquipMainBasic	_mainBasic { get; set; }
	public EquipSubBasic	_subBasic { get; set; }

	/// <summary>
	/// The argument order differs from the field order: the seventh argument is the dodge rate, and
	/// critical rate, critical effect and damage reduce follow it.
	/// </summary>
	public EquipmentBasic(int _cd, float _surValue, float _atFix, float _hFix, float _atRate, float _hRate, float _dRate, float _cRate, float _cEffRate, float _dReduce)
	{
		_code = _cd;
		_surpport = _surValue;
		_attackFix = _atFix;
		_healthFix = _hFix;
		_attackRate = _atRate;
		_healthRate = _hRate;
		_dodgeRate = _dRate;
		_criticalRate = _cRate;
		_criticalEffectRate = _cEffRate;
		_damageReduce = _dReduce;

		_elementType = ElementType.ET_EQUIP;
	}

	public EquipGrowthBasic GetEquipGrowthBasic()
	{
		// Returns null unless both table rows are attached, which happens only for records built
		// by EquipmentInfoData.GetEquipmentByCode.
		if(_mainBasic == null == true || _subBasic == null == true)
		{
			return null;
		}

		// The growth row index is front index times 100 plus back index, e.g. front 3 and back 7
		// give 307; this stays distinct only while the back index is 0 to 99.
		int		iIndex = _mainBasic._frontGrowIndex * 100;
		iIndex += _subBasic._backGrowIndex;

		return EquipmentInfoData.GetEquipGrowthBasicByIndex(iIndex);
	}

	public int GetMissionSuccessItemValue()
	{
		// Needs both rows attached. Star 5 with power grade 2 gives 52.
		return _mainBasic._star * 10 + _subBasic._powerGrade;
	}
}


/// <summary>
/// Pairs a full equipment code with an extends code and count. The EquipmentBasic is resolved once,
/// at construction, through the shared cache, and is null for code 0 or for codes whose table rows
/// are missing.
/// </summary>
public class EquipmentExtendsData
{
	int				_equipCode;
	EquipmentBasic	_equipmentBasic;
	int				_extendsCode;
	int				_extendsCount;

	public EquipmentExtendsData(int _c, int _exCode = 0, int _exCount = 0)
	{
		_equipCode = _c;		
		_extendsCode = _exCode;
		_extendsCount = _exCount;

		_equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_equipCode);
	}

	public int GetCode()
	{
		return _equipCode;
	}

	public EquipmentBasic GetBasic()
	{
		return _equipmentBasic;
	}

	public int GetExtendsCode()
	{
		return _extendsCode;
	}

	public int GetExtendsCount()
	{
		return _extendsCount;
	}
}

/// <summary>
/// One growth table row, found by the _index that EquipmentBasic.GetEquipGrowthBasic builds. The
/// promote resource fields keep 12 and 1 when the XML row leaves them out.
/// </summary>
public class EquipGrowthBasic
{
	public int		_index;
	public int		_growGoldValue;
	public int		_detachGoldValue;
	public int		_saleGoldValue;
	public float	_growSuccessRate;
	public int		_disassembleResourceCode;
	public int		_disassembleResourceValue;
	public int      _promoteResourceCode = 12;
	public int      _promoteResourceCount = 1;
}

/// <summary>
/// Table row for the main part of an equipment code. Fields with initializers keep those values
/// when the XML omits them.
/// </summary>
public class EquipMainBasic : ElementParent
{
	public int				_code;
	public int				_star;
	/// <summary>
	/// Supplies the hundreds of the growth index; see EquipmentBasic.GetEquipGrowthBasic.
	/// </summary>
	public int				_frontGrowIndex;	
	public int				_nameCode;
	public int				_starNameCode;
	public int				_battleValue;

	public int				_mainOptionType;
	public float			_mainOptionValue;
	public float			_mainOptionStartValue;
	public int				_mainOptionType2;
	public float			_mainOptionValue2;
	public float			_mainOptionStartValue2;

	public int				_subOption1Type;
	public float			_subOption1Value;
	public int				_subOption2Type;
	public float			_subOption2Value;
	public int				_subOption3Type;
	public float			_subOption3Value;

	public float			_randomOption1Rate;
	public float			_randomOption2Rate;
	public float			_randomOption3Rate;

	public string			_imageName;

	public string			_name;			
	public string			_starName = string.Empty;			

	public int				_usableCharTypeCode;
	public int				_usableCharStarGrade;
	public string			_acquireSound = "none";

	public int				_basicGrade = 1;
	public string			_imageName2 = "none";

	/// <summary>
	/// Matched against SmeltingBasic._index to select this equipment's smelting rows.
	/// </summary>
	public uint				_smeltingIndex;

	public int				_equipType;

	public int				_runeGrowthupCode;
	public int				_optionSmeltingCode;
	public int				_enchantGrowthIndex;

	/// <summary>
	/// Resolves the localized star name on first use. While the lookup keeps returning empty, it is
	/// retried on every call.
	/// </summary>
	public string GetStarName()
	{
		if(string.IsNullOrEmpty(_starName) == true)
		{
			_starName = LocalTextData.GetLocalText(_starNameCode);
		}

		return _starName;
	}

	/// <summary>
	/// Start value plus per-rate value times the sub row's rate, e.g. start 100, value 50, rate 0.4
	/// gives 120. Any index other than the two main slots is logged and yields 0.
	/// </summary>
	public float GetMainValue(EquipSubOptionIndex _type, float _subRate)
	{
		if(_type == EquipSubOptionIndex.ESOI_MAIN1)
		{
			return _mainOptionStartValue + (_mainOptionValue * _subRate);
		}
		else if(_type == EquipSubOptionIndex.ESOI_MAIN2)
		{
			return _mainOptionStartValue2 + (_mainOptionValue2 * _subRate);
		}

		GameUtil.Log("GetMainValue unKnow Type " + _type.ToString());

		return 0.0f;
	}

	/// <summary>
	/// Same scaling without the start value, e.g. 50 times 0.4 gives 20. Unknown indexes are logged
	/// and yield 0.
	/// </summary>
	public float GetRandomOptionValue(EquipSubOptionIndex _type, float _subRate)
	{
		if(_type == EquipSubOptionIndex.ESOI_MAIN1)
		{
			return _mainOptionValue * _subRate;
		}
		else if(_type == EquipSubOptionIndex.ESOI_MAIN2)
		{
			return _mainOptionValue2 * _subRate;
		}

		GameUtil.Log("GetMainValue unKnow Type " + _type.ToString());

		return 0.0f;
	}

	/// <summary>
	/// True only when a second image name is set and is not the "none" default.
	/// </summary>
	public bool IsDuelImg()
	{
		if(string.IsNullOrEmpty(_imageName2) == true || _imageName2 == "none")
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Star 4 with basic grade 3 gives 403.
	/// </summary>
	public int GetAlarmGrade()
	{
		return _star * 100 + _basicGrade;
	}

	/// <summary>
	/// Goes through the enchant growth table, which loads on its first lookup.
	/// </summary>
	public EnchantGrowthBasic GetEnchantGrowthBasic()
	{
		return EquipmentInfoData.GetEnchantGrowthBasicByIndex(_enchantGrowthIndex);
	}
}

/// <summary>
/// Table row for the sub part (code % 1000) of an equipment code. Its digits encode the random
/// option slots.
/// </summary>
public class EquipSubBasic
{
	public int				_code;				
	/// <summary>
	/// Supplies the units of the growth index, added to the main row's front index times 100.
	/// </summary>
	public int				_backGrowIndex;
	/// <summary>
	/// Grades 2, 5 and 8 turn non-option digits into the close marker, and the grade also feeds
	/// GetMissionSuccessItemValue.
	/// </summary>
	public int				_powerGrade;
	public float			_mainOptionRate;

	public int				_randomOption1Type;
	public float			_randomOption1Value;
	public int				_randomOption2Type;
	public float			_randomOption2Value;
	public int				_randomOption3Type;
	public float			_randomOption3Value;


	/// <summary>
	/// Slot list built by GetEquipRandomOptions, and rebuilt whenever it is null or empty.
	/// </summary>
	List<int>				_optionList;

	public List<int> GetEquipRandomOptions()
	{
		if(_optionList == null == true || _optionList.Count == 0)
		{
			_optionList = new List<int>();

			// The code is padded to at least three digits, so 45 becomes "045", and each digit
			// becomes one slot in left-to-right order.
			char[] aStr = _code.ToString("D3").ToCharArray();

			for(int i = 0; i < aStr.Length; ++i)
			{
				// Digits 3 to 6 are kept as option types. Any other digit becomes the close marker
				// for power grades 2, 5 and 8, or -1 otherwise. For example, code 305 at grade 2
				// gives [3, close, 5], and at grade 1 it gives [3, -1, 5].
				int iR = (int)char.GetNumericValue(aStr[i]);

				if(iR >= 3 && iR <= 6)
				{
					_optionList.Add(iR);
				}
				else
				{
					if(_powerGrade == 2 || _powerGrade == 5 || _powerGrade == 8)
					{
						// 10으로 하고
						_optionList.Add((int)EquipmentOptionType.ECT_MASTER_TOOL_CLOSE_SUB_OPTION);
					}
					else
					{
						_optionList.Add(-1);
					}
				}
			}	
		}

		return _optionList;
	}

	/// <summary>
	/// Builds the slot list first, then returns false if any slot is -1 or the close marker.
	/// </summary>
	public bool IsOpenOptions()
	{
		GetEquipRandomOptions();

		for(int i = 0; i < _optionList.Count; ++i)
		{
			if(_optionList[i] == -1 || _optionList[i] == (int)EquipmentOptionType.ECT_MASTER_TOOL_CLOSE_SUB_OPTION)
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Returns the slot type at a list position, or 0 when the position is out of range.
	/// </summary>
	public int GetOptionByArray(int _array)
	{
		if(_optionList == null == true || _optionList.Count == 0)
		{
			GetEquipRandomOptions();
		}

		if(_optionList == null == true || _optionList.Count == 0)
		{
			return 0;
		}

		if(_array >= 0 && _array < _optionList.Count)
		{
			return _optionList[_array];
		}

		return 0;
	}

	/// <summary>
	/// Compares the argument with EquipRanOptionIndex values, not list positions. Anything else
	/// gives 0.
	/// </summary>
	public float GetOptionValueByArray(int _array)
	{
		if(_array == (int)EquipRanOptionIndex.EROI_RAN1)
		{
			return _randomOption1Value;
		}
		else if(_array == (int)EquipRanOptionIndex.EROI_RAN2)
		{
			return _randomOption2Value;
		}
		else if(_array == (int)EquipRanOptionIndex.EROI_RAN3)
		{
			return _randomOption3Value;
		}

		return 0;
	}
}

/// <summary>
/// Sub option digits allowed at one power grade. CreateNumberList must run before _codeNumberList
/// is read; LoadXML does this right after loading.
/// </summary>
public class EquipGrowthRuleBasic
{
	public int				_powerGrade;
	public int				_codeNumber1;
	public int				_codeNumber2;
	public int				_codeNumber3;
	public List<int>		_codeNumberList;

	/// <summary>
	/// Builds a new list on every call, in the order number 1, 2, 3. GetNextGradeSubCode treats
	/// that order as hundreds, tens and units.
	/// </summary>
	public void CreateNumberList()
	{
		_codeNumberList = new List<int>();
		_codeNumberList.Add(_codeNumber1);
		_codeNumberList.Add(_codeNumber2);
		_codeNumberList.Add(_codeNumber3);
	}
}

/// <summary>
/// The XmlElement attribute makes each repeated element deserialize as an EquipMainBasic into
/// _itemList.
/// </summary>
public class EquipMainBasicList
{
	[XmlElement(Type = typeof(EquipMainBasic))]
	public List<EquipMainBasic> _itemList;

	// json Use
	public void SetBasicinfo()
	{
		// Sets every row's display name from its name code and requires _itemList to be loaded.
		for(int i = 0; i < _itemList.Count; ++i)
		{
			_itemList[i]._name = LocalTextData.GetLocalText(_itemList[i]._nameCode);
		}
	}
}

public class EquipSubBasicList
{
	[XmlElement(Type = typeof(EquipSubBasic))]
	public List<EquipSubBasic> _itemList;
}

public class EquipGrowthBasicList
{
	[XmlElement(Type = typeof(EquipGrowthBasic))]
	public List<EquipGrowthBasic> _itemList;
}

public class EquipGrowthRuleBasicList
{
	[XmlElement(Type = typeof(EquipGrowthRuleBasic))]
	public List<EquipGrowthRuleBasic> _itemList;

	/// <summary>
	/// Runs CreateNumberList on every rule row.
	/// </summary>
	public void CreateNumberList()
	{
		int iCount = _itemList.Count;

		for(int i = 0; i < iCount; ++i)
		{
			_itemList[i].CreateNumberList();
		}
	}
}

/// <summary>
/// Smelting table row. Several rows can share an _index, and the list lookup returns all of them
/// for one equipment.
/// </summary>
public class SmeltingBasic
{
	// Basic
	public uint	_index;
	public uint	_groupNo;
	public int	_gradeType;
	public int	_gradeStep;

	public int	_subOptionValue;

	public int _successProperty3SlotC;
	public int _successProperty3SlotB;
	public int _successProperty3SlotA;
	public int _successProperty3SlotS;

	public int _successProperty6SlotC;
	public int _successProperty6SlotB;
	public int _successProperty6SlotA;
	public int _successProperty6SlotS;

	public int _successProperty9SlotC;
	public int _successProperty9SlotB;
	public int _successProperty9SlotA;
	public int _successProperty9SlotS;

	public int _goldCost;	
	public int _necessaryResourceIndex;		//	SmeltingMaterial	
	public int _necessaryResourceCost;
}

public class SmeltingBasicList
{
	[XmlElement(Type = typeof(SmeltingBasic))]
	public List<SmeltingBasic> _itemList;

	/// <summary>
	/// Keeps 300 when the XML omits it.
	/// </summary>
	public int	_repeatSmeltingMaxCount = 300;
}

/// <summary>
/// Rune parsing row, found by _parsingCode in GetRuneParsingBasic.
/// </summary>
public class RuneParsingCodeGroupBasic
{
	public int				_parsingCode;
	public int				_code1;
	public int				_code2;
	public int				_code3;
	public int				_code4;
	public int				_code5;
	public int				_code6;
	public int				_code7;
	public int				_runeGrowthupGold;
	public int				_optionSmeltingGold;
	public int				_type;
	public int				_code;
	public int				_count;

	List<int>				_groupList = null;

	/// <summary>
	/// Lists the nonzero codes among _code1 to _code7 in order, skipping zeros. The list is cached,
	/// but an all-zero row leaves it empty, so it is rebuilt on every call.
	/// </summary>
	public List<int> GetGroupList()
	{
		if(_groupList == null == true || _groupList.Count == 0)
		{
			_groupList = new List<int>();

			if(_code1 != 0)
			{
				_groupList.Add(_code1);
			}

			if(_code2 != 0)
			{
				_groupList.Add(_code2);
			}

			if(_code3 != 0)
			{
				_groupList.Add(_code3);
			}

			if(_code4 != 0)
			{
				_groupList.Add(_code4);
			}

			if(_code5 != 0)
			{
				_groupList.Add(_code5);
			}

			if(_code6 != 0)
			{
				_groupList.Add(_code6);
			}

			if(_code7 != 0)
			{
				_groupList.Add(_code7);
			}
		}

		return _groupList;
	}
}

public class RuneParsingCodeGroupBasicList
{
	[XmlElement(Type = typeof(RuneParsingCodeGroupBasic))]
	public List<RuneParsingCodeGroupBasic> _itemList;

	/// <summary>
	/// Keeps 5 when the XML omits it.
	/// </summary>
	public int				_limitRuneGrowthupAbleStar = 5;
}

/// <summary>
/// Static holders for the equipment-related tables; a null holder means that table is not loaded
/// yet.
/// </summary>
public static class EquipmentInfoData
{
	/// <summary>
	/// Cache of merged records keyed by full code. Only CreateEquipmentBasic adds to it.
	/// </summary>
	static Dictionary<int, EquipmentBasic>	_equipmentBasicDic = new Dictionary<int, EquipmentBasic>();

	static EquipMainBasicList				_equipMainBasicList = null;
	static EquipSubBasicList				_equipSubBasicList = null;
	static EquipGrowthBasicList				_equipGrowthBasicList = null;
	static EquipGrowthRuleBasicList			_equipGrowthRuleBasicList = null;

	static SmeltingBasicList				_equipSmeltingBasicList = null;

	static RuneParsingCodeGroupBasicList	_runeParsingCodeGroupBasicList = null;

	static EnchantBasicList					_enchantBasicList = null;
	static EnchantGrowthBasicList			_enchantGrowthBasicList = null;

	/// <summary>
	/// Drops every table, including the enchant tables that LoadXML does not load, and empties the
	/// record cache, so all later lookups reload.
	/// </summary>
	public static void ReGameInit()
	{
		_equipMainBasicList = null;

		_equipSubBasicList = null;

		_equipGrowthBasicList = null;

		_equipGrowthRuleBasicList = null;

		_equipSmeltingBasicList = null;

		_runeParsingCodeGroupBasicList = null; 

		_enchantBasicList = null;

		_enchantGrowthBasicList = null;

		_equipmentBasicDic.Clear();
	}

	/// <summary>
	/// Loads each missing table. The main list gets its localized names, and the rule list gets its
	/// number lists, immediately after loading, before any lookup reads them.
	/// </summary>
	static void LoadXML()
	{	
		if(_equipGrowthBasicList == null == true)
		{
			// 성장
			_equipGrowthBasicList = XmlManager.LoadXML("EquipGrowthBasicList", typeof(EquipGrowthBasicList)) as EquipGrowthBasicList;
		}

		if(_equipMainBasicList == null == true)
		{
			// 메인
			_equipMainBasicList = XmlManager.LoadXML("EquipMainBasicList", typeof(EquipMainBasicList)) as EquipMainBasicList;
			_equipMainBasicList.SetBasicinfo();
		}

		if(_equipSubBasicList == null == true)
		{
			//서브 (랜덤)
			_equipSubBasicList = XmlManager.LoadXML("EquipSubBasicList", typeof(EquipSubBasicList)) as EquipSubBasicList;
		}

		if(_equipGrowthRuleBasicList == null == true)
		{
			// 등급별 서브 옵션
			_equipGrowthRuleBasicList = XmlManager.LoadXML("EquipGrowthRuleBasicList", typeof(EquipGrowthRuleBasicList)) as EquipGrowthRuleBasicList;
			_equipGrowthRuleBasicList.CreateNumberList();
		}

		if(_equipSmeltingBasicList == null == true)
		{
			// 장비제련
			_equipSmeltingBasicList = XmlManager.LoadXML("SmeltingBasicList", typeof(SmeltingBasicList)) as SmeltingBasicList;
		}

		if(_runeParsingCodeGroupBasicList == null == true)
		{
			_runeParsingCodeGroupBasicList = XmlManager.LoadXML("RuneParsingCodeGroupBasicList", typeof(RuneParsingCodeGroupBasicList)) as RuneParsingCodeGroupBasicList; 
		}
	}

//	메인코드 서브 클래스가 EquipMainBasic
	public static EquipMainBasic GetEquipMainBasicByCharInvenSlot(int _code)
	{
		// A code of 0 yields null. Otherwise the main part is looked up, e.g. 12345 looks up main
		// code 12.
		if(_code == 0)
		{
			return null;
		}

		int iCode = GetMainCodeByCode(_code);

		return GetEquipMainBasicByCode(iCode);
	}

	/// <summary>
	/// Scans the list for the first row with a matching code. An unknown code is logged and gives
	/// null.
	/// </summary>
	public static EquipMainBasic GetEquipMainBasicByCode(int _cd)
	{
		LoadXML();

		if(_equipMainBasicList != null)
		{
			int iMainListCount = _equipMainBasicList._itemList.Count;

			for(int i = 0; i < iMainListCount; ++i)
			{
				if(_equipMainBasicList._itemList[i]._code == _cd)
				{
					return _equipMainBasicList._itemList[i];
				}
			}

			GameUtil.Log("GetEquipMainBasicByCode Invaild Code : " + _cd);

			return null;
		}

		GameUtil.Log("GetEquipMainBasicByCode _equipMainBasicList is null");

		return null;
	}

	/// <summary>
	/// Scans the sub list the same way. An unknown code is logged and gives null.
	/// </summary>
	public static EquipSubBasic GetEquipSubBasicByCode(int _cd)
	{
		LoadXML();

		for(int i = 0; i < _equipSubBasicList._itemList.Count; ++i)
		{
			if(_equipSubBasicList._itemList[i]._code == _cd)
			{
				return _equipSubBasicList._itemList[i];
			}
		}
		
		GameUtil.Log("EquipSubBasic is null : " + _cd);

		return null;
	}

	static int GetMainCodeByCode(int _code)
	{
		// Integer division keeps the main part: 12345 gives 12.
		return _code / 1000;
	}

	static int GetSubCodeByCode(int _code)
	{
		// The remainder keeps the sub part: 12345 gives 345.
		return _code % 1000;
	}

	/// <summary>
	/// Adds one equipment's stats to the caller's accumulators. The flat values go into
	/// _slotStatPlus, while the attack and health rates go into _slotStatMultiply as damage and max
	/// health. Code 0 or an unresolvable code changes nothing.
	/// </summary>
	public static void SetEquipmentByCode(ref BattleCharStat _slotStatPlus, ref BattleCharStat _slotStatMultiply, int _code)
	{
		if(_code == 0)
		{
			return;
		}

		EquipmentBasic basic = GetEquipmentByCode(_code);

		if(basic == null)
		{
			GameUtil.Log("SetEquipmentByCode by GetEquipmentByCode : " + _code);
			return;
		}

		//고정 + 배율
		_slotStatPlus.AddSupportValue(basic._surpport);
		_slotStatPlus.AddDamageValue(basic._attackFix);
		_slotStatPlus.AddMaxHealth(basic._healthFix);
		_slotStatPlus.AddCriticalRate(basic._criticalRate);
		_slotStatPlus.AddCriticalEffectRate(basic._criticalEffectRate);
		_slotStatPlus.AddDamageReduce(basic._damageReduce);
		_slotStatPlus.AddDodgeRate(basic._dodgeRate);

		//배율
		_slotStatMultiply.AddDamageValue(basic._attackRate);
		_slotStatMultiply.AddMaxHealth(basic._healthRate);
	}

	public static EquipmentBasic GetEquipmentByCode(int _code)
	{
		// Code 0 means no equipment and returns before any table is loaded.
		if(_code == 0)
		{
			return null;
		}

		LoadXML();
		
		// 캐싱해서 제공.	
		if(_equipmentBasicDic.ContainsKey(_code) == true)
		{
			// A cached record is returned as-is, so changes made to it by any caller are seen by
			// later callers.
			return _equipmentBasicDic[_code];
		}

		// For example, 12345 splits into main 12 and sub 345.
		int iMainCode = GetMainCodeByCode(_code);
		int iSubCode = GetSubCodeByCode(_code);
		
		EquipMainBasic basic = GetEquipMainBasicByCode(iMainCode);
		EquipSubBasic subBasic = GetEquipSubBasicByCode(iSubCode);

		// Either part missing is logged, returns null and caches nothing, so a later call looks it
		// up again.
		if(basic == null || subBasic == null)
		{
			// 					Xml Errror! Code Invalid
			GameUtil.Log("EquipmentInfoData GetEquipmentByCode Xml _mainCode : " + iMainCode + " _subCode :" + iSubCode);
			return null;
		}

		// All flat stats start at zero; only the option values added by CreateEquipmentBasic make
		// them nonzero.
		EquipmentBasic	equipBasic = new EquipmentBasic(_code, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f);

		equipBasic._mainBasic = basic;
		equipBasic._subBasic = subBasic;

		// Also stores the new record in the cache.
		CreateEquipmentBasic(ref equipBasic);

		return equipBasic;
	}

	/// <summary>
	/// Adds a value to the stat that an option type names. Type 0 means no option, and any type not
	/// listed here, such as the close marker, adds nothing.
	/// </summary>
	static void SetAddValueByType(int _type, EquipmentBasic _basic, float _value)
	{
		if(_type == 0) return;

		if(_type == (int)EquipmentOptionType.EOT_SURPPORT)
		{
			_basic._surpport += _value;
		}
		else if(_type == (int)EquipmentOptionType.EOT_ATTACK_FIX)
		{
			_basic._attackFix += _value;
		}
		else if(_type == (int)EquipmentOptionType.EOT_HEALTH_FIX)
		{
			_basic._healthFix += _value;
		}
		else if(_type == (int)EquipmentOptionType.EOT_ATTACK_RATE)
		{
			_basic._attackRate += _value;
		}
		else if(_type == (int)EquipmentOptionType.EOT_HEALTH_RATE)
		{
			_basic._healthRate += _value;
		}
		else if(_type == (int)EquipmentOptionType.EOT_CRITICAL_RATE)
		{
			_basic._criticalRate += _value;
		}
		else if(_type == (int)EquipmentOptionType.EOT_CRITICALEFFECT_RATE)
		{
			_basic._criticalEffectRate += _value;
		}
		else if(_type == (int)EquipmentOptionType.EOT_DAMAGE_REDUCE)
		{
			_basic._damageReduce += _value;
		}
		else if(_type == (int)EquipmentOptionType.EOT_DODGE_RATE)
		{
			_basic._dodgeRate += _value;
		}
	}

	/// <summary>
	/// Computes both main option values using the sub row's main option rate. It copies the three
	/// fixed sub options from the main row and adds all five onto the flat stats. The random option
	/// fields are left untouched.
	/// </summary>
	static void CreateEquipmentBasic(ref EquipmentBasic _basic)
	{
		/////////////////////////////////////////////////////////////////////////////
		//	Main Option
		_basic._mainType = _basic._mainBasic._mainOptionType;
		_basic._mainType2 = _basic._mainBasic._mainOptionType2;

		// 밸류 계산
		_basic._mainValue = _basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN1, _basic._subBasic._mainOptionRate);
		_basic._mainValue2 = _basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN2, _basic._subBasic._mainOptionRate);

		SetAddValueByType(_basic._mainType, _basic, _basic._mainValue);
		SetAddValueByType(_basic._mainType2, _basic, _basic._mainValue2);
		/////////////////////////////////////////////////////////////////////////////
		//	SUB Option
		/////////////////////////////////////////////////////////////////////////////
		_basic._sub1Type = _basic._mainBasic._subOption1Type;
		_basic._sub1Value = _basic._mainBasic._subOption1Value;

		SetAddValueByType(_basic._mainBasic._subOption1Type, _basic, _basic._sub1Value);

		/////////////////////////////////////////////////////////////////////////////
		_basic._sub2Type = _basic._mainBasic._subOption2Type;
		_basic._sub2Value = _basic._mainBasic._subOption2Value;

		SetAddValueByType(_basic._mainBasic._subOption2Type, _basic, _basic._sub2Value);

		/////////////////////////////////////////////////////////////////////////////
		_basic._sub3Type = _basic._mainBasic._subOption3Type;
		_basic._sub3Value = _basic._mainBasic._subOption3Value;

		SetAddValueByType(_basic._mainBasic._subOption3Type, _basic, _basic._sub3Value);

		// Dictionary.Add throws on a duplicate key. GetEquipmentByCode checks the cache before
		// building, so each code is built once.
		_equipmentBasicDic.Add(_basic._code, _basic);
	}

	public static int GrowthRuleCount()
	{
		LoadXML();

		// Number of grade rules loaded.
		return _equipGrowthRuleBasicList._itemList.Count;
	}

	public static EquipGrowthBasic GetEquipGrowthBasicByIndex(int _gindex)
	{
		LoadXML();

		int iGrowthBasicCount = _equipGrowthBasicList._itemList.Count;

		for(int i = 0; i < iGrowthBasicCount; ++i)
		{
			if(_equipGrowthBasicList._itemList[i]._index == _gindex)
			{
				return _equipGrowthBasicList._itemList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the first rule whose grade matches exactly, or null.
	/// </summary>
	public static EquipGrowthRuleBasic GetEquipGrowthRuleBasicByPowerGrade(int _powerGrade)
	{
		LoadXML();

		int iCount  = _equipGrowthRuleBasicList._itemList.Count;

		for(int i = 0; i < iCount; ++i)
		{
			if(_equipGrowthRuleBasicList._itemList[i]._powerGrade == _powerGrade)
			{
				return _equipGrowthRuleBasicList._itemList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// True if any rule has a higher grade, even when the next grade itself has no rule.
	/// </summary>
	public static bool IsNextEquipGrade(int _powerGrade)
	{
		LoadXML();

		int iCount  = _equipGrowthRuleBasicList._itemList.Count;

		for(int i = 0; i < iCount; ++i)
		{
			if(_equipGrowthRuleBasicList._itemList[i]._powerGrade > _powerGrade)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Adds the lowest and highest possible next-grade sub codes onto the ref values without
	/// resetting them. Slot i is weighted 100, 10 and 1. A close-marker rule digit keeps the
	/// current digit, -1 allows 3 to 6, and any other digit is fixed. For example, current [4,5,3]
	/// with rule [close,-1,2] gives 432 and 462.
	/// </summary>
	public static void GetNextGradeSubCode(int _currentGrade, List<int> _currentSubCodeList, ref int _minNextSubCode, ref int _maxNextSubCode)
	{
		LoadXML();

		EquipGrowthRuleBasic nextRule = GetEquipGrowthRuleBasicByPowerGrade(_currentGrade + 1);

		if(nextRule == null)
		{
			// With no rule for the next grade, both ref values are left unchanged.
			return;
		}

		int iDivideValue = 100;

		for(int i = 0, iCount = _currentSubCodeList.Count; i < iCount; ++i)
		{
			// Reads the rule list at each current slot position, so the current list must not be
			// longer than the rule's three numbers.
			if(nextRule._codeNumberList[i] == (int)EquipmentOptionType.ECT_MASTER_TOOL_CLOSE_SUB_OPTION)
			{
				_minNextSubCode += _currentSubCodeList[i] * iDivideValue;
				_maxNextSubCode += _currentSubCodeList[i] * iDivideValue;
			}
			else if(nextRule._codeNumberList[i] == -1)
			{
				_minNextSubCode += 3 * iDivideValue;
				_maxNextSubCode += 6 * iDivideValue;
			}
			else
			{
				_minNextSubCode += nextRule._codeNumberList[i] * iDivideValue;
				_maxNextSubCode += nextRule._codeNumberList[i] * iDivideValue;
			}
		
			iDivideValue = iDivideValue / 10;
		}
	}

	/// <summary>
	/// Gold equal to the growth cost is enough.
	/// </summary>
	public static bool IsGrowPosible(EquipGrowthBasic _growthInfo)
	{
		if(_growthInfo._growGoldValue > UserDataManager.UserData.GetGold())
		{
			return false;
		}

		return true;
	}

	public static string GetEquipMainBasicGradeLocalText(int _basicGrade)
	{
		// The basic grade is one more than the EquipMainOptionGrade value it is compared with.
		// Unmatched grades give an empty string.
		if(_basicGrade == (int)EquipMainOptionGrade.EMOG_F + 1)
		{
			return LocalTextData.GetLocalText(2365);
		}
		else if(_basicGrade == (int)EquipMainOptionGrade.EMOG_E + 1)
		{
			return LocalTextData.GetLocalText(2366);
		}
		else if(_basicGrade == (int)EquipMainOptionGrade.EMOG_D + 1)
		{
			return LocalTextData.GetLocalText(2367);
		}
		else if(_basicGrade == (int)EquipMainOptionGrade.EMOG_C + 1)
		{
			return LocalTextData.GetLocalText(2368);
		}
		else if(_basicGrade == (int)EquipMainOptionGrade.EMOG_B + 1)
		{
			return LocalTextData.GetLocalText(2369);
		}
		else if(_basicGrade == (int)EquipMainOptionGrade.EMOG_A + 1)
		{
			return LocalTextData.GetLocalText(2370);
		}
		else if(_basicGrade == (int)EquipMainOptionGrade.EMOG_S + 1)
		{
			return LocalTextData.GetLocalText(2371);
		}

		return string.Empty;
	}

	public static string GetEquipOptinLocalText(int _type)
	{
		// The fixed and rate variants of attack, and likewise of health, share one label. Unlisted
		// types give an empty string.
		if(_type == (int)EquipmentOptionType.EOT_ATTACK_FIX
			|| _type ==	(int)EquipmentOptionType.EOT_ATTACK_RATE)
		{
			return LocalTextData.GetLocalText(73);	
		}
		else if(_type ==	(int)EquipmentOptionType.EOT_SURPPORT)
		{
			return LocalTextData.GetLocalText(74);	
		}
		else if(_type ==	(int)EquipmentOptionType.EOT_HEALTH_FIX
			|| _type ==	(int)EquipmentOptionType.EOT_HEALTH_RATE)
		{
			return LocalTextData.GetLocalText(75);	
		}
		else if(_type ==	(int)EquipmentOptionType.EOT_CRITICAL_RATE)
		{
			return LocalTextData.GetLocalText(76);	
		}
		else if(_type ==	(int)EquipmentOptionType.EOT_CRITICALEFFECT_RATE)
		{
			return LocalTextData.GetLocalText(77);	
		}
		else if(_type ==	(int)EquipmentOptionType.EOT_DODGE_RATE)
		{
			return LocalTextData.GetLocalText(78);	
		}
		else if(_type ==	(int)EquipmentOptionType.EOT_DAMAGE_REDUCE)
		{
			return LocalTextData.GetLocalText(79);	
		}

		return string.Empty;
	}

	public static string GetEquipOptinValueText(int _type, float _value, bool _addPer = true)
	{
		string	sPer = "%";

		EquipmentOptionType opiont = (EquipmentOptionType)_type;

		switch(opiont)
		{
			case EquipmentOptionType.EOT_ATTACK_FIX:
			case EquipmentOptionType.EOT_HEALTH_FIX:
				{
					// Fixed values are truncated to an integer, e.g. 123.9 gives "123". The "####"
					// format shows 0 as an empty string.
					return ((int)_value).ToString("####");	
				}
			case EquipmentOptionType.EOT_SURPPORT:
			case EquipmentOptionType.EOT_ATTACK_RATE:
			case EquipmentOptionType.EOT_HEALTH_RATE:
			case EquipmentOptionType.EOT_CRITICAL_RATE:
			case EquipmentOptionType.EOT_CRITICALEFFECT_RATE:
			case EquipmentOptionType.EOT_DODGE_RATE:
			case EquipmentOptionType.EOT_DAMAGE_REDUCE:
				{
					// Rate values are stored as fractions: 0.1234 gives "12.34" plus the optional
					// percent sign, with at most two decimals.
					float fValue = _value * 100;
					if(_addPer == true)
					{
						return fValue.ToString("0.##") + sPer;	
					}
					else
					{
						return fValue.ToString("0.##");	
					}
				}
		}

		// Option types not covered by the switch show as "-".
		return "-";
	}

	public static int GetSmeltingRepeatMaxCount()
	{
		// The smelting lookups do not call LoadXML, so they need an earlier equipment lookup to
		// have loaded the smelting table.
		return _equipSmeltingBasicList._repeatSmeltingMaxCount;
	}

	public static SmeltingBasic GetSmeltingBasicByIndex(uint _index)
	{
		// Returns the first row with this index, or null.
		for(int i = 0, iCount = _equipSmeltingBasicList._itemList.Count; i < iCount; ++i )
		{
			if(_equipSmeltingBasicList._itemList[i]._index == _index)
			{
				return _equipSmeltingBasicList._itemList[i];
			}
		}

		return null;
	}

	public static List<SmeltingBasic> GetSmeltingBasicListByEquipmentBasic(EquipmentBasic _basic)
	{
		// Collects every row whose index equals the main row's smelting index. The equipment needs
		// its main row attached, and no match gives an empty list.
		List<SmeltingBasic>	iReturn = new List<SmeltingBasic>();

		for(int i = 0, iCount = _equipSmeltingBasicList._itemList.Count; i < iCount; ++i )
		{
			if(_equipSmeltingBasicList._itemList[i]._index != _basic._mainBasic._smeltingIndex)
			{
				continue;
			}

			iReturn.Add(_equipSmeltingBasicList._itemList[i]);
		}

		return iReturn;
	}

	/// <summary>
	/// The enchant tables load on their first lookup, apart from the equipment tables.
	/// </summary>
	public static EnchantBasic GetEnchantBasicByCode(int _code)
	{
		if(_enchantBasicList == null)
		{
			_enchantBasicList = XmlManager.LoadXML("EnchantBasicList", typeof(EnchantBasicList)) as EnchantBasicList;
		}

		// An unknown code gives null without a log.
		if(_enchantBasicList != null)
		{
			for(int i = 0, iCount = _enchantBasicList._itemList.Count; i < iCount; ++i)
			{
				if(_enchantBasicList._itemList[i]._code == _code)
				{
					return _enchantBasicList._itemList[i];
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Loads the enchant growth table on first use. An unknown index is logged and gives null.
	/// </summary>
	public static EnchantGrowthBasic GetEnchantGrowthBasicByIndex(int _index)
	{
		if(_enchantGrowthBasicList == null)
		{
			_enchantGrowthBasicList = XmlManager.LoadXML("EnchantGrowthBasicList", typeof(EnchantGrowthBasicList)) as EnchantGrowthBasicList;
		}

		if(_enchantGrowthBasicList != null)
		{
			for(int i = 0, iCount = _enchantGrowthBasicList._itemList.Count; i < iCount; ++i)
			{
				if(_enchantGrowthBasicList._itemList[i]._index == _index)
				{
					return _enchantGrowthBasicList._itemList[i];
				}
			}
		}

		GameUtil.Log("GetEnchantGrowthBasicByIndex null " + _index);

		return null;
	}

	public static int GetRuneParsingAbleStar()
	{
		// Highest star allowed for rune growth, 5 unless the XML sets it.
		LoadXML();

		return _runeParsingCodeGroupBasicList._limitRuneGrowthupAbleStar;
	}

	public static RuneParsingCodeGroupBasic GetRuneParsingBasic(int _code)
	{
		LoadXML();

		// Finds the row by parsing code. An unknown code is logged and gives null.
		for(int i = 0, iCount = _runeParsingCodeGroupBasicList._itemList.Count; i < iCount; ++i)
		{
			if(_runeParsingCodeGroupBasicList._itemList[i]._parsingCode == _code)
			{
				return _runeParsingCodeGroupBasicList._itemList[i];
			}
		}

		GameUtil.Log("GetRuneParsingBasic null " + _code);

		return null;
	}

}
