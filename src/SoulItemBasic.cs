/*
 * Describes soul items and their growth tables as loaded data and computes per-level values from
 * them. Each SoulItemBasic fetches its growth table by growth code through SoulItemInfoData on
 * first use and keeps it; its level, sale, experience and gold methods read that table. The
 * table-based methods give 0, null, or true for IsMaxLevel when no table is found. The list types
 * carry shared settings and fill in localized names after loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulItemBasic
{
    public int _code;
    public int _slot;
    public int _charUniqueCode;
    public int _growthCode;
    public int _nameCode;
    public int _fullNameCode;
    public string _iconImagePath;
    public int _infoTextCode;

    [System.NonSerialized]
    private SoulItemGrowthIndexBasic _soulItemGrouwthIndexBasic;
    public string _acquireAnim = "soulItem_Anim";
    public string _acquireSound = "none";

    [System.NonSerialized]
    public string _name = string.Empty;
    [System.NonSerialized]
    public string _fullName = string.Empty;
    [System.NonSerialized]
    public string _infoText = string.Empty;
    [System.NonSerialized]
    int _charGroupCode = -1;

    /// <summary>
    /// A failed lookup is not cached, so it is retried on each call. The methods below call this
    /// first and then read the field.
    /// </summary>
    private SoulItemGrowthIndexBasic GetGrowthInfo()
    {
        if (_soulItemGrouwthIndexBasic == null)
            _soulItemGrouwthIndexBasic = SoulItemInfoData.GetGrowthIndexBasicByGrowthCode(_growthCode);
        return _soulItemGrouwthIndexBasic;
    }

    /// <summary>
    /// Levels are checked against the level count: with 10 levels, 9 is not max and 10 is. A
    /// missing table counts as max.
    /// </summary>
    public bool IsMaxLevel(int _level = 0)
    {
        GetGrowthInfo();
        if (_soulItemGrouwthIndexBasic != null && _soulItemGrouwthIndexBasic._levelList.Count > _level)
            return false;
        return true;
    }

    public SoulItemGrowthBasic GetGrowthBasicByLevel(int _level)
    {
        GetGrowthInfo();
        if (_soulItemGrouwthIndexBasic != null)
            return _soulItemGrouwthIndexBasic.GetSoulItemGrowthBasicByLevel(_level);
        else
            GameUtil.Log("GetGrowthBasic null _level : " + _level);
        return null;
    }

    public bool IsUseAbleByUnicode(int _unique)
    {
        return _charUniqueCode == _unique;
    }

    public int GetSaleValue(int _level)
    {
        GetGrowthInfo();
        if(_soulItemGrouwthIndexBasic != null)
        {
            // Base value plus rate times level, with the product truncated: base 100, rate 2.5,
            // level 3 gives 100 + 7 = 107.
            return _soulItemGrouwthIndexBasic._saleGoldValue + (int)(_soulItemGrouwthIndexBasic._saleGoldRate * _level);
        }
        return 0;
    }

    public int GetStuffExpValue(int _charUniqueIndex, int _level)
    {
        GetGrowthInfo();
        if (_soulItemGrouwthIndexBasic != null)
        {
            // Level 1 adds nothing beyond the base. Example: base 10, rate 0.5, level 5 gives
            // extra (int)(4*0.5*10) = 20, so 30. That is multiplied by the bonus rate when the
            // item belongs to the given character, so a rate of 1.5 gives 45.
            _level--;
            int __value = 0;
            if(_level != 0)
            {
                __value = (int)(_level * _soulItemGrouwthIndexBasic._stuffExpRate * _soulItemGrouwthIndexBasic._stuffExpValue);
            }
            float _expbonusRate = 1f;
            if(_charUniqueCode == _charUniqueIndex)
            {
                _expbonusRate = _soulItemGrouwthIndexBasic._expBonusRate;
            }
            return (int)((_soulItemGrouwthIndexBasic._stuffExpValue + __value) * _expbonusRate);
        }
        return 0;
    }

    public int GetStuffNextExpValue(int _level)
    {
        GetGrowthInfo();
        if (_soulItemGrouwthIndexBasic != null)
        {
            // Grows geometrically: base 100, rate 1.2, level 3 gives 100*1.2^2 = 144.
            float _nextExpValue = _soulItemGrouwthIndexBasic._nextLevelExpValue * Mathf.Pow(_soulItemGrouwthIndexBasic._nextLevelExpRate, _level - 1);
            return (int)_nextExpValue;
        }
        return 0;
    }

    public int GetStuffGoldValue()
    {
        GetGrowthInfo();
        if (_soulItemGrouwthIndexBasic != null)
        {
            return _soulItemGrouwthIndexBasic._stuffGoldValue;
        }
        return 0;
    }

    public int GetMaxLevel()
    {
        GetGrowthInfo();
        if (_soulItemGrouwthIndexBasic != null)
        {
            return _soulItemGrouwthIndexBasic._levelList.Count;
        }
        return 0;
    }

    public int GetCharGroupCode()
    {
        // -1 marks not yet looked up. A missing character caches 0, so the lookup is not repeated.
        if(_charGroupCode == -1)
        {
            CharBasic _charBasic = CharInfoData.GetCharBasicByUniqueCode(_charUniqueCode);
            if(_charBasic != null)
            {
                _charGroupCode = _charBasic._groupCode;
            }
            else
            {
                _charGroupCode = 0;
            }
        }
        return _charGroupCode;
    }
}

public class SoulItemBasicList
{
    public int _defaultLockGroupCodeValue;
    public string _weaponBackgroundPath;
    public string _armorBackgroundPath;
    public string _accBackgroundPath;
    public string _weaponBackgroundMaxPath;
    public string _armorBackgroundMaxPath;
    public string _accBackgroundMaxPath;

    public int _typeTextCode1;
    [System.NonSerialized]
    public string _typeText1 = string.Empty;
    public int _typeTextCode2;
    [System.NonSerialized]
    public string _typeText2 = string.Empty;
    public int _typeTextCode3;
    [System.NonSerialized]
    public string _typeText3 = string.Empty;

    /// <summary>
    /// CharSkillBuffInfoBasic adds this to a character's max skill growth level to set how many
    /// skill levels it lists.
    /// </summary>
    public int _allMaxAddSkillLevel = 1;
    public int _sixDevilCheckGroupCode = 99;
    public int _stuffWornningCheckGroupCode = 5;
    public int _drawingFocursGroupCode = 4;
    public int _growType;

    [System.Xml.Serialization.XmlElementAttribute(Type = typeof(SoulItemBasic))]
    public List<SoulItemBasic> _itemList;

    public void SetLocalText()
    {
        for(int i = 0, iMax = _itemList.Count; i < iMax; i++)
        {
            _itemList[i]._name = LocalTextData.GetLocalText(_itemList[i]._nameCode);
            _itemList[i]._fullName = LocalTextData.GetLocalText(_itemList[i]._fullNameCode);
            // Info text is only looked up for a non-zero code; otherwise it stays empty.
            if (_itemList[i]._infoTextCode != 0)
                _itemList[i]._infoText = LocalTextData.GetLocalText(_itemList[i]._infoTextCode);
        }
        _typeText1 = LocalTextData.GetLocalText(_typeTextCode1);
        _typeText2 = LocalTextData.GetLocalText(_typeTextCode2);
        _typeText3 = LocalTextData.GetLocalText(_typeTextCode3);
    }
}

public class SoulItemGrowthBasic
{
    public int _level;
    /// <summary>
    /// Each level grants up to two stat bonuses as type and value pairs, applied by
    /// SoulItemInfoData.SetSoulItemStat.
    /// </summary>
    public int _type1;
    public float _value1;
    public int _type2;
    public float _value2;
}

public class SoulItemGrowthIndexBasic
{
    public int _growthCode;
    public int _saleGoldValue;
    public float _saleGoldRate;
    public int _stuffExpValue;
    public float _stuffExpRate;
    public int _nextLevelExpValue;
    public float _nextLevelExpRate;
    public int _stuffGoldValue;
    public float _expBonusRate;
    [System.Xml.Serialization.XmlElementAttribute(Type = typeof(SoulItemGrowthBasic))]
    public List<SoulItemGrowthBasic> _levelList;

    public SoulItemGrowthBasic GetSoulItemGrowthBasicByLevel(int _lv)
    {
        // Levels below 1 are treated as 1. Rows match by their _level field, not by list position,
        // and null means there is no row for that level.
        _lv = Mathf.Max(1, _lv);
        for (int i = 0, iMax = _levelList.Count; i < iMax; i++)
        {
            if (_levelList[i]._level == _lv)
            {
                return _levelList[i];
            }
        }
        return null;
    }
}

public class SoulItemGrowthBasicList
{
    /// <summary>
    /// Bounds and defaults for SoulItemAutoSelectData. The option ints are converted to bools, so
    /// any non-zero value turns an option on.
    /// </summary>
    public int _selectStuffMaxCount = 30;
    public int _selectStuffMinCount = 10;
    public int _defaultSelectStuffCount = 10;

    public int _selectOption1 = 1;
    public int _selectOption2;
    public int _selectOption3;
    public int _selectOption4;
    [System.Xml.Serialization.XmlElementAttribute(Type = typeof(SoulItemGrowthIndexBasic))]
    public List<SoulItemGrowthIndexBasic> _itemList;
}
