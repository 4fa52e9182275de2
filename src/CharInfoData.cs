/*
 * Central lookup for character tables. Growth, design and base character lists are read from
 * binary tables, and per-growth level-up tables are read from XML on first use and cached by
 * growth index. Lookups reach LoadXML before reading a table, and it fills whichever cache is
 * still null. ReGameInit clears all four caches. Lookups are linear scans that return the first
 * match or null, and evolution lookups follow _nextCharCode links between CharBasic rows.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class CharInfoData
{
	static CharBasicList _charBasicList = null;
    static CharDesignBasicList _charDesignBasicList = null;
    static CharGrowthBasicList _charGrowthBasicList = null;
    static Dictionary<int, CharLevelupBasicList> _dicCharLevelupBasicList = new Dictionary<int, CharLevelupBasicList>();

    public static void ReGameInit()
    {
        _charBasicList = null;
        _charDesignBasicList = null;
        _charGrowthBasicList = null;
        _dicCharLevelupBasicList.Clear();
    }

    static void LoadXML()
    {
        if (_charGrowthBasicList == null)
        {
            // Initialization runs right after each binary load, before any lookup reads the list.
            _charGrowthBasicList = BinManager.LoadBIN("CharGrowthBasicList", typeof(CharGrowthBasicList), false) as CharGrowthBasicList;
            _charGrowthBasicList.Initialization();
        }

        if (_charBasicList == null)
        {
            // The design list is fetched inside the character-list branch, so it is loaded only
            // together with _charBasicList.
            _charDesignBasicList = BinManager.LoadBIN("CharDesignBasicList", typeof(CharDesignBasicList), false) as CharDesignBasicList;
            _charBasicList = BinManager.LoadBIN("CharBasicList", typeof(CharBasicList), false) as CharBasicList;
            _charBasicList.Initialization();
        }
    }

	public static int GetCharLevelupNextExpert(int _growIndex, int _level)
    {
        LoadXML();

        if (!_dicCharLevelupBasicList.ContainsKey(_growIndex))
        {
            if (!_dicCharLevelupBasicList.ContainsKey(_growIndex))
                _dicCharLevelupBasicList.Add(_growIndex, XmlManager.LoadXML("CharLevelupBasicList" + _growIndex, typeof(CharLevelupBasicList)) as CharLevelupBasicList);
        }

        // Returns the _nextLevelExp of the first row at that level, or 0 when the level is not
        // listed.
        for (int i = 0, max = _dicCharLevelupBasicList[_growIndex]._itemList.Count; i < max; ++i)
        {
            if (_dicCharLevelupBasicList[_growIndex]._itemList[i]._level == _level)
                return _dicCharLevelupBasicList[_growIndex]._itemList[i]._nextLevelExp;
        }

        return 0;
    }

	public static CharGrowthBasic GetCharGrowthBasicByIndex(int _index)
    {
        LoadXML();

        for (int i = 0; i < _charGrowthBasicList._itemList.Count; ++i)
        {
            if (_charGrowthBasicList._itemList[i]._index == _index)
                return _charGrowthBasicList._itemList[i];
        }

        return null;
    }

	/// <summary>
	/// 캐릭터 레벨업에 관련된 

	/// </summary>
	/// <returns>The char growth basic list.</returns>
	public static CharGrowthBasicList GetCharGrowthBasicList()
    {
        LoadXML();
        return _charGrowthBasicList;
    }

	public static CharDesignBasic GetCharDesignBasic(int _designCode)
    {
        LoadXML();

        for (int i = 0; i < _charDesignBasicList._itemList.Count; ++i)
        {
            if (_charDesignBasicList._itemList[i]._designCode == _designCode)
                return _charDesignBasicList._itemList[i];
        }

        return null;
    }

	public static int GetMaxCharList()
    {
        LoadXML();

        return _charBasicList._itemList.Count;
    }

	public static CharBasic GetCharBasicByArray(int _array)
    {
        // The index is checked against the loaded list size; GetMaxCharList also performs the
        // load.
        if (_array >= GetMaxCharList())
            return null;

        return _charBasicList._itemList[_array];
    }

	public static CharBasic GetCharBasicByCode(int _code)
    {
        // Code 0 returns null without loading, which ends evolution chains in GetFindGrowBasic.
        if (_code == 0)
            return null;

        LoadXML();

        for (int i = 0; i < _charBasicList._itemList.Count; ++i)
        {
            if (_charBasicList._itemList[i]._code == _code)
                return _charBasicList._itemList[i];
        }

        return null;
    }

    public static CharBasic GetCharBasicByUniqueCode(int _UniqueCode)
    {
        LoadXML();

        for (int i = 0; i < _charBasicList._itemList.Count; ++i)
        {
            if (_charBasicList._itemList[i].GetUniqueCode() == _UniqueCode)
                return _charBasicList._itemList[i];
        }

        return null;
    }
    /// <summary>
    /// 이전 진화 캐릭터를 가져옵니다. 무조건 12진화 캐릭터가 온다고 보장되지 않습니다.
    /// </summary>
    /// <param name="_code"> 타겟 캐릭터 코드 </param>
    /// <returns> 이전 진화 캐릭터. </returns>
    public static CharBasic GetBeforeEvolutionCharByCode(int _code)
    {
        LoadXML();

        for (int i = 0; i < _charBasicList._itemList.Count; ++i)
        {
            // Finds the first row whose _nextCharCode points at the given code; if several rows
            // evolve into it, only the first in table order is returned.
            if (_charBasicList._itemList[i]._nextCharCode == _code)
                return _charBasicList._itemList[i];
        }

        return null;
    }

    /// <summary>
    /// _charBasic로부터 한번에 찾음.
    /// </summary>
    public static CharBasic GetFindGrowBasic(CharBasic _charBasic, int _growType)
    {
        // 자체적으로 growType일 경우
        if (_charBasic._growType == _growType)
            return _charBasic;

        // Follows _nextCharCode links until a row with the wanted grow type appears or the chain
        // ends at code 0 or an unknown code.
        CharBasic nextCharBasic = GetCharBasicByCode(_charBasic._nextCharCode);
        // 다음 타입일 경우
        while (nextCharBasic != null)
        {
            if (nextCharBasic._growType == _growType)
                return nextCharBasic;

            nextCharBasic = GetCharBasicByCode(nextCharBasic._nextCharCode);
        }
        return null;
    }

    /// <summary>
    /// 해당 유니코드로 생성된 캐릭터 리스트를 반환합니다. ex) 원 캐릭 미리 보기
    /// </summary>
    public static List<CharBasic> GetCharBasicListByUnicode(int _unicode)
    {
        LoadXML();

        List<CharBasic> charBasicList = new List<CharBasic>();
        for (int i = 0, max = _charBasicList._itemList.Count; i < max; ++i)
        {
            if (_charBasicList._itemList[i].GetUniqueCode() == _unicode)
            {
                charBasicList.Add(_charBasicList._itemList[i]);
            }
        }
        // A new list is built on each call and sorted by ascending _code, so changing it does not
        // affect the loaded table.
        charBasicList.Sort((x, y) => x._code.CompareTo(y._code));
        return charBasicList;
    }
}
