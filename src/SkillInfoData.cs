/*
 * Static, lazily loaded store for skill rows, skill design rows and the localized skill text
 * table, plus a per-character cache of CharSkillBuffInfoBasic. The table lookups first call
 * LoadXML, then scan their list in order and return the first match. ReGameInit drops everything,
 * so the next call reloads.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SkillInfoData
{
    public static void ReGameInit()
    {
        // Clearing _skillBasicList is what makes the next LoadXML reload all three tables.
        _skillBasicList = null;
        _skillBasicListText = null;
        _skillDesignBasicList = null;
        _charSkillBuffInfoBasic.Clear();
        for (int i = 0; i < _textSkillTargetSearchType.Length; i++)
            _textSkillTargetSearchType[i] = string.Empty;
    }

    private static SkillBasicList _skillBasicList = null;
    private static SkillDesignBasicList _skillDesignBasicList = null;
    private static LocalTextBasicList _skillBasicListText = null;
    private static List<CharSkillBuffInfoBasic> _charSkillBuffInfoBasic = new List<CharSkillBuffInfoBasic>();

    private static void LoadXML()
    {
        // The null check is on _skillBasicList only, and that field is set before SetLocalText
        // runs. The GetLocalText calls made from there therefore re-enter LoadXML without
        // reloading. The text table must already be loaded at that point, which is why it is read
        // before SetLocalText.
        if (_skillBasicList == null)
        {
            _skillDesignBasicList = BinManager.LoadBIN("SkillDesignBasicList", typeof(SkillDesignBasicList), false) as SkillDesignBasicList;
            _skillBasicList = BinManager.LoadBIN("SkillBasicList", typeof(SkillBasicList), false) as SkillBasicList;
            _skillBasicListText = BinManager.LoadBIN("SkillBasicListText" + AppLocaleData.Data.LocalePath(), typeof(LocalTextBasicList), false) as LocalTextBasicList;
            _skillBasicList.SetLocalText();
        }
    }

    public static string GetLocalText(int _code)
    {
        LoadXML();
        for (int i = 0; i < _skillBasicListText._itemList.Count; i++)
        {
            if (_skillBasicListText._itemList[i]._code == _code)
            {
                return _skillBasicListText._itemList[i]._text;
            }
        }
        GameUtil.Log("SkillInfoData : GetLocalText is Null _code : " + _code);
        // A missing text gives a visible placeholder containing the code instead of null.
        return "SkillBasicListText None Code : " + _code;
    }

    public static SkillDesignBasic GetSkillDesignBasic(int _designCode)
    {
        LoadXML();
        for (int i = 0; i < _skillDesignBasicList._itemList.Count; i++)
        {
            if (_skillDesignBasicList._itemList[i]._designCode == _designCode)
            {
                return _skillDesignBasicList._itemList[i];
            }
        }
        GameUtil.Log("SkillInfoData : SkillDesignBasic is Null _designCode : " + _designCode);
        return null;
    }

    public static SkillBasic GetSkillBasicByCode(int _code)
    {
        LoadXML();
        for (int i = 0; i < _skillBasicList._itemList.Count; i++)
        {
            if (_skillBasicList._itemList[i]._code == _code)
            {
                return _skillBasicList._itemList[i];
            }
        }
        GameUtil.Log("SkillInfoData : SkillBasic is Null _code : " + _code);
        return null;
    }

    /// <summary>
    /// Finds a cached entry by the character's unique code, or builds and keeps a new one; the
    /// first call for a character runs the full constructor.
    /// </summary>
    public static CharSkillBuffInfoBasic GetCharSkillBuffInfoBasic(CharBasic _charBasic)
    {
        for (int i = 0; i < _charSkillBuffInfoBasic.Count; i++)
        {
            if (_charSkillBuffInfoBasic[i]._charUniCode == _charBasic.GetUniqueCode())
            {
                return _charSkillBuffInfoBasic[i];
            }
        }
        CharSkillBuffInfoBasic _addBasic = new CharSkillBuffInfoBasic(_charBasic);
        _charSkillBuffInfoBasic.Add(_addBasic);
        return _addBasic;
    }

    /// <summary>
    /// Slots 1 to 6 hold the texts and are filled all at once on first need.
    /// </summary>
    private static string[] _textSkillTargetSearchType = new string[7];

    public static string GetSkillTargetSearchTypeLocalText(int _type)
    {
        // Index 0 is never filled, so asking for type 0 refills the array on every call; a type
        // above 6 throws.
        if (string.IsNullOrEmpty(_textSkillTargetSearchType[_type]))
        {
            _textSkillTargetSearchType[1] = LocalTextData.GetLocalText(365);
            _textSkillTargetSearchType[2] = LocalTextData.GetLocalText(366);
            _textSkillTargetSearchType[3] = LocalTextData.GetLocalText(367);
            _textSkillTargetSearchType[4] = LocalTextData.GetLocalText(368);
            _textSkillTargetSearchType[5] = LocalTextData.GetLocalText(364);
            _textSkillTargetSearchType[6] = LocalTextData.GetLocalText(373);
        }
        return _textSkillTargetSearchType[_type];
    }
}
