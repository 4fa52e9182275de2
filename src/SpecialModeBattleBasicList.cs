/*
 * Describes special-mode battle stages read from serialized data. A SpecialModeBattleBasicList
 * carries mode-wide settings, per-index lookup lists and the SpecialModeBattleBasic stage entries.
 * After loading, SetLocalText stamps each stage with the mode type and fills the localised mode,
 * tab and stage names, and SetUsableCharTypeList parses each stage's '*'-separated character type
 * codes into integers. GetBattleStageName depends on SetLocalText having run, because it reads the
 * mode type and names and then caches its result.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

public class SpecialModeBattleBasicList
{
    public int _normalTabSize;
    public int _selectTabSize;
    public int _modeTitleCode;
    public int _dropRate;
    public int _winRandomBoxCode2;

    /// <summary>
    /// XmlElement on a List makes the serializer read repeated sibling elements straight into the
    /// list, with no wrapping element.
    /// </summary>
    [XmlElement(Type = typeof(int))]
    public List<int> _bgMapIndex;
    [XmlElement(Type = typeof(string))]
    public List<string> _ararmCharacterFile;
    [XmlElement(Type = typeof(int))]
    public List<int> _ararmCharacterNameCode;
    [XmlElement(Type = typeof(int))]
    public List<int> _storyDescriptionCode;
    [XmlElement(Type = typeof(int))]
    public List<int> _tabTitleListCode;
    [XmlElement(Type = typeof(SpecialModeBattleBasic))]
    public List<SpecialModeBattleBasic> _itemList;

    public string _modeTitle = string.Empty;

    public SpecialModeBattleBasicList()
    {
    }
    /// <summary>
    /// Each stage's _tabIndex must be a valid index into _tabTitleListCode, or the indexer throws
    /// ArgumentOutOfRangeException. _modeTitle is assigned inside the loop, so with an empty
    /// _itemList it keeps its empty default.
    /// </summary>
    public void SetLocalText(SpecialModeType _type)
    {
        int cnt = _itemList.Count;
        for (int i = 0; i < cnt; i++)
        {
            _modeTitle = LocalTextData.GetLocalText(_modeTitleCode);
            _itemList[i].SetModeType(_type);
            _itemList[i]._stageTabName = LocalTextData.GetLocalText(_tabTitleListCode[(_itemList[i]._tabIndex)]);
            _itemList[i]._stageName = LocalTextData.GetLocalText(_itemList[i]._stageNameCode);
        }
    }
    public void SetUsableCharTypeList()
    {
        int cnt = _itemList.Count;
        for (int i = 0; i < cnt; i++)
        {
            _itemList[i].SetUsableCharTypeList();
        }
    }
    /// <summary>
    /// The four index lookups share one rule. An empty list gives a default (0 or an empty string),
    /// and an index past the end gives the last entry, so with three entries index 5 returns entry
    /// 2. A negative index passes the bound check and throws.
    /// </summary>
    public int GetBgMapIndex(int _array)
    {
        if (_bgMapIndex.Count == 0) return 0;
        if (_array < _bgMapIndex.Count)
        {
            return _bgMapIndex[_array];
        }
        return _bgMapIndex[_bgMapIndex.Count - 1];
    }
    public string GetArarmCharacterFileByIndex(int _array)
    {
        if (_ararmCharacterFile.Count == 0) return string.Empty;
        if (_array < _ararmCharacterFile.Count)
        {
            return _ararmCharacterFile[_array];
        }
        return _ararmCharacterFile[_ararmCharacterFile.Count - 1];
    }
    public int GetStoryDescriptionCode(int _array)
    {
        if (_storyDescriptionCode.Count == 0) return 0;
        if (_array < _storyDescriptionCode.Count)
        {
            return _storyDescriptionCode[_array];
        }
        return _storyDescriptionCode[_storyDescriptionCode.Count - 1];
    }
    public int GetArarmCharacterNameCode(int _array)
    {
        if (_ararmCharacterNameCode.Count == 0) return 0;
        if (_array < _ararmCharacterNameCode.Count)
        {
            return _ararmCharacterNameCode[_array];
        }
        return _ararmCharacterNameCode[_ararmCharacterNameCode.Count - 1];
    }
}

public class SpecialModeBattleBasic
{
    public int _index;
    public int _tabIndex;
    public int _stageIndex;
    public int _stageNameCode;
    public int _campaignStageLimit;
    public int _charSelectLimit;
    public string _usableCharTypeCode;
    public int _enemyBattleIndex;
    public int _battleLevel;
    public int _enemyBattleValue;
    public int _movement;
    public int _winRandomBoxCode;
    public int _loseRandomBoxCode;
    public int _enemyCode;
    public int _battleMapIndex;
    public int _storyCode;
    public int _rewardEXP;
    public int _rewardGold;
    public int _deckSaveIndex;
    public int _battleReadyTip;
    public int _loseScriptStartStep;
    public int _loseScriptEndStep;
    public string _battleReadyFocus = string.Empty;
    public string _resultBagIcon = "none";
    public int _resultBagNameCode;
    public string _resultBagItemList = "none";

    public string _stageName = string.Empty;
    public string _stageTabName = string.Empty;

    public List<int> _usableCharTypeCodeList = new List<int>();
    private StringBuilder _sb = new StringBuilder();

    public SpecialModeBattleBasic()
    {
        _sb.Length = 0;
    }

    /// <summary>
    /// Appends rather than replaces, so a second call duplicates the codes. For example, "1*4" adds
    /// 1 and 4, while an empty segment as in "1**4" or a non-number makes int.Parse throw.
    /// </summary>
    public void SetUsableCharTypeList()
    {
        string[] typeCodes = _usableCharTypeCode.Split('*');
        for (int i = 0; i < typeCodes.Length; i++)
        {
            _usableCharTypeCodeList.Add(int.Parse(typeCodes[i]));
        }
    }
    /// <summary>
    /// Builds the label once and caches it in _sb as a mode prefix, "-", tab name, "-", stage name,
    /// giving P-T-S for prefix P, tab T and stage S. Modes other than rune, event and growth add no
    /// prefix, so the text starts with "-". Later calls return the cached text even if the names
    /// change, so SetLocalText must run first.
    /// </summary>
    public string GetBattleStageName(SpecialModeType _t)
    {
        if (_sb.Length == 0)
        {
            SpecialModeType modeType = GetModeType();
            switch (modeType)
            {
                case SpecialModeType.SMT_RUNE: _sb.Append(LocalTextData.GetLocalText(1442)); break;
                case SpecialModeType.SMT_EVENT: _sb.Append(LocalTextData.GetLocalText(1444)); break;
                case SpecialModeType.SMT_GROWTH: _sb.Append(LocalTextData.GetLocalText(1443)); break;
            }
            string ctr = "-";
            _sb.Append(ctr).Append(_stageTabName).Append(ctr).Append(_stageName);
        }
        return _sb.ToString();
    }
    public void SetModeType(SpecialModeType _t)
    {
        _type = _t;
    }
    public SpecialModeType GetModeType()
    {
        return _type;
    }
    /// <summary>
    /// Set only through SetModeType, and until then it holds the enum's default value.
    /// </summary>
    private SpecialModeType _type;
    /// <summary>
    /// Reports a result bag only when an icon name is set and the item list is neither empty nor
    /// "none".
    /// </summary>
    public bool IsResultBag()
    {
        if (_resultBagIcon == "none") return false;
        if (_resultBagItemList == string.Empty || _resultBagItemList == "none") return false;
        return true;
    }
}
