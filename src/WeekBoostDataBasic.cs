/*
 * Holds week-boost entries keyed by happen-day and boosting type, plus global boost rates, loaded
 * from XML and cached statically in WeekBoostData. Every lookup calls LoadXML first, which loads
 * the list once and then fills each entry's title and explain text from their codes. The current
 * week is set from outside through CrrentWeek. CheckGlobalWeekData compares it with the last week
 * saved for the user in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using System.Xml.Serialization;

[Serializable]
public class WeekBoostDataBasic
{
    public int _happenDay;
    public int _titleCode;
    public int _explainCode;
    public string _dailybannerImagePath;
    public string _dailyIconPath;
    public string _dailyNPCPrefab;
    public string _dailyuiBackGround;
    /// <summary>
    /// Filled by SetLocalText from _titleCode and _explainCode after loading.
    /// </summary>
    [NonSerialized]
    public string _titleText;
    [NonSerialized]
    public string _explainText;
    public int _boostingType;
}

[Serializable]
public class WeekBoostBasicList
{
    [XmlElement(Type = typeof(float))]
    public float _TerritorialBoostRate;
    [XmlElement(Type = typeof(float))]
    public float _runepieceBoostRate;
    [XmlElement(Type = typeof(float))]
    public float _NewStarDuelHonorBoost;
    [XmlElement(Type = typeof(float))]
    public float _EXPBoostRate;

    [XmlElement(Type = typeof(WeekBoostDataBasic))]
    public List<WeekBoostDataBasic> _itemList = null;

    public void SetLocalText()
    {
        for (int i = 0; i < _itemList.Count; ++i)
        {
            _itemList[i]._titleText = LocalTextData.GetLocalText(_itemList[i]._titleCode);
            _itemList[i]._explainText = LocalTextData.GetLocalText(_itemList[i]._explainCode);
        }
    }
}

public class WeekBoostData : MonoBehaviour
{
    static int _currentWeek = 0;
    static WeekBoostBasicList _weekBoostBasicList = null;

    public static int _saveWeek = 0;

    public static bool CheckGlobalWeekData()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key. For example, stored 3 and current 4
        // writes 4, saves and returns false, and the next call then returns true. With no stored
        // key and a current week of 0, it returns true without writing.
        if (_currentWeek != PlayerPrefs.GetInt(string.Format("WeekData_{0}", UserDataManager.UserData.GetUserIndex())))
        {
            _saveWeek = _currentWeek;
            PlayerPrefs.SetInt(string.Format("WeekData_{0}", UserDataManager.UserData.GetUserIndex()), _saveWeek);
            // Save writes the new value to disk, so the comparison still holds after a restart.
            PlayerPrefs.Save();
            return false;
        }
        return true;
    }

    public static int CrrentWeek { 
        get { return _currentWeek; } 
        set { _currentWeek = value; } 
    }

    public static void ReGameInit()
    {
        _weekBoostBasicList = null;
        // _currentWeek is not reset here, so the value last set through CrrentWeek persists across
        // ReGameInit.
        _saveWeek = 0;
    }

    static void LoadXML()
    {
        if (_weekBoostBasicList == null)
        {
            _weekBoostBasicList = XmlManager.LoadXML("WeekBoostBasicList", typeof(WeekBoostBasicList)) as WeekBoostBasicList;            
            _weekBoostBasicList.SetLocalText();
        }
    }


    public static List<WeekBoostDataBasic> GetWeekBoostDataBasicList()
    {
        LoadXML();
        if (_weekBoostBasicList == null)
        {
            return null;
        }

        return _weekBoostBasicList._itemList;
    }

    public static WeekBoostDataBasic GetWeekBoostDataBasicByHappenDay(int _happenDay)
    {
        LoadXML();

        for (int i = 0; i < _weekBoostBasicList._itemList.Count; ++i)
        {
            if (_weekBoostBasicList._itemList[i]._happenDay == _happenDay)
                return _weekBoostBasicList._itemList[i];
        }
        return null;
    }

    public static List<WeekBoostDataBasic> GetWeekBoostDataBasicListByHappenDay(int _happenDay)
    {
        LoadXML();
        // FindAll returns a new list, which is empty when no entry matches.
        return _weekBoostBasicList._itemList.FindAll(r => r._happenDay == _happenDay);
    }

    public static WeekBoostDataBasic GetWeekBoostDataBasicBoostTypeByHappenDay(int _happenDay, int _boostingType)
    {
        LoadXML();
        // Example: given entries (day 2, type 1), (day 2, type 3) and (day 4, type 1), day 2 with
        // type 3 returns the second entry, and day 4 with type 3 returns null.
        List<WeekBoostDataBasic> _lists = _weekBoostBasicList._itemList.FindAll(r => r._happenDay == _happenDay);
        if (_lists == null)
        {
            return null;
        }

        WeekBoostDataBasic _item = _lists.Find(r => r._boostingType == _boostingType);
        if (_item == null)
        {
            return null;
        }

        return _item;
    }

    public static WeekBoostBasicList GetWeekBoostBasicList()
    {
        LoadXML();
        return _weekBoostBasicList;
    }

    public static int GetWeekBoostTotalCountByHappenDay(int _happenDay)
    {
        LoadXML();
        int iTotalCount = 0;
        // Counts every entry with the given day, so the result equals the Count of
        // GetWeekBoostDataBasicListByHappenDay for that day.
        for (int i = 0; i < _weekBoostBasicList._itemList.Count; ++i)
        {
            if (_weekBoostBasicList._itemList[i]._happenDay == _happenDay)
                ++iTotalCount;
        }
        return iTotalCount;
    }
}
