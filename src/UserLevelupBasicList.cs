/*
 * Serves per-level account data from an XML table cached in a static field: experience to the next
 * level, cost cap, movement and bonus movement. Every getter first calls LoadXML, which loads the
 * table once; ReGameInit clears it so the next call reloads. The per-level getters share one
 * pattern: a linear scan for the first row whose _level equals the argument.
 */
using System.Collections.Generic;

using System.Xml.Serialization;

public class UserLevelupBasic
{
    public uint _level;
    public uint _nextLevelExp;
    public int _maxCost;
    public int _maxMovement;
    public int _bonusMovement;
}


public class UserLevelupBasicList
{
    public uint _maxLevelLimit;

    [XmlElement(Type = typeof(UserLevelupBasic))]
    public List<UserLevelupBasic> _itemList = null;
}

public static class UserLevelupInfoData
{
    private static UserLevelupBasicList _userLevelupBasicList = null;

    public static void ReGameInit()
    {
        _userLevelupBasicList = null;
    }

    static void LoadXML()
    {
        if (_userLevelupBasicList == null)
            _userLevelupBasicList = XmlManager.LoadXML("UserLevelupBasicList", typeof(UserLevelupBasicList)) as UserLevelupBasicList;
    }

    // 계정 최고레벨
    public static uint GetUserMaxLevel()
    {
        LoadXML();
        return _userLevelupBasicList._maxLevelLimit;
    }

    // 해당 레벨 최종 경험치
    public static uint GetLevelMaxExp(short _level)
    {
        LoadXML();
        // The short argument and the uint _level are compared after both widen to long, so a
        // negative level never matches. When nothing matches, the method returns 0, which callers
        // cannot tell apart from a row that stores 0. Duplicate levels resolve to the first row.
        int iCount = _userLevelupBasicList._itemList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            if (_userLevelupBasicList._itemList[i]._level == _level)
            {
                return _userLevelupBasicList._itemList[i]._nextLevelExp;
            }
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as GetLevelMaxExp but returns _maxCost; for example, level 5 reads the first row
    /// whose _level is 5.
    /// </summary>
    public static int GetLevelMaxCost(short _level)
    {
        LoadXML();
        int iCount = _userLevelupBasicList._itemList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            if (_userLevelupBasicList._itemList[i]._level == _level)
            {
                return _userLevelupBasicList._itemList[i]._maxCost;
            }
        }
        return 0;
    }

    public static int GetLevelMovement(short _level)
    {
        LoadXML();
        int iCount = _userLevelupBasicList._itemList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            if (_userLevelupBasicList._itemList[i]._level == _level)
            {
                return _userLevelupBasicList._itemList[i]._maxMovement;
            }
        }
        return 0;
    }

    public static int GetLevelBonusMovement(short _level)
    {
        LoadXML();
        int iCount = _userLevelupBasicList._itemList.Count;
        for (int i = 0; i < iCount; ++i)
        {
            if (_userLevelupBasicList._itemList[i]._level == _level)
            {
                return _userLevelupBasicList._itemList[i]._bonusMovement;
            }
        }
        return 0;
    }
}
