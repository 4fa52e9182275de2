/*
 * Lazily loads the mission mileage table from XML into one static cache and serves it through
 * static getters. On first access, LoadXML deserializes MissionMileageDataBasicList, splits its
 * items into event and rotation lists by index, and fills each item's reward name from local text.
 * ReGameInit drops the cache so the next getter reloads it. Getters return the cached objects and
 * lists themselves, so a change made by one caller shows up in later reads.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class MissionMileageDataBasic
{
    public int _index;
    public string _mainNpcPrefab;
    public string _uiBackGround1;
    public string _uiBackGround2;
    public int _mileageCode;
    public int _mileageCount;
    public int _rewardType;
    public int _rewardCode;
    public int _rewardCount;
    public int _rewardNameCode;
    public string _rewardName;
    public string _rewardIconPath;

    public MissionMileageDataBasic()
    {

    }

    /// <summary>
    /// Must run after the item is deserialized. LoadXML triggers it once per load, so _rewardName
    /// follows the current _rewardNameCode.
    /// </summary>
    public void SetLocalText()
    {
        _rewardName = LocalTextData.GetLocalText(_rewardNameCode);
    }

    public bool IsSubImage()
    {
        // True only when _uiBackGround1 holds text other than "none". Null, empty and "none" all
        // mean there is no sub image.
        return string.IsNullOrEmpty(_uiBackGround1) == false && _uiBackGround1.CompareTo("none") != 0;
    }
}

public class MissionMileageDataBasicList
{
    /// <summary>
    /// Items whose _index is below this value go to _eventList and the rest go to _rotationList
    /// (see SetList).
    /// </summary>
    public int _rotationStart;
    public int _rotationEnd;
    public string _achievementNpc;
    public string _achievementBackground;
    [XmlElement(Type = typeof(MissionMileageDataBasic))]
    public List<MissionMileageDataBasic> _itemList;

    public List<MissionMileageDataBasic> _eventList = new List<MissionMileageDataBasic>();       
    public List<MissionMileageDataBasic> _rotationList = new List<MissionMileageDataBasic>();             
        
    public MissionMileageDataBasicList()
    {

    }

    /// <summary>
    /// Clears both lists first, so a repeat call rebuilds them instead of adding duplicates. Order
    /// within each list follows _itemList. With _rotationStart 10, items indexed 3 and 9 land in
    /// _eventList, and items indexed 10 and 12 land in _rotationList.
    /// </summary>
    public void SetList()
    {
        _eventList.Clear();
        _rotationList.Clear();

        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i]._index < _rotationStart)
                _eventList.Add(_itemList[i]);
            else
                _rotationList.Add(_itemList[i]);
        }
    }

    public void SetLocalText()
    {
        for (int i = 0; i < _itemList.Count; i++)
            _itemList[i].SetLocalText();
    }     
}

public static class MissionMileageData
{
    static MissionMileageDataBasicList _missionMileageDataBasicList;

    public static void ReGameInit()
    {
        _missionMileageDataBasicList = null;
    }

    static void LoadXML()
    {
        if (_missionMileageDataBasicList == null)
        {
            // Loads only while the cache is null, so the split and the text lookup below run once
            // per load.
            _missionMileageDataBasicList = XmlManager.LoadXML("MissionMileageDataBasicList", typeof(MissionMileageDataBasicList)) as MissionMileageDataBasicList;
            _missionMileageDataBasicList.SetList();
            _missionMileageDataBasicList.SetLocalText();
        }
    }

    public static int GetRotationStart()
    {
        LoadXML();

        if (_missionMileageDataBasicList != null)
        {           
            return _missionMileageDataBasicList._rotationStart;            
        }

        GameUtil.Log("GetRotationStart - _missionMileageDataBasicList is null");
        return 0;
    }

    public static int GetRotationMaxOrder()
    {
        LoadXML();

        if (_missionMileageDataBasicList != null)
        {           
            // Counts the rotation range inclusively: start 10 and end 15 give 6.
            return _missionMileageDataBasicList._rotationEnd - _missionMileageDataBasicList._rotationStart + 1;
        }

        GameUtil.Log("GetRotationStart - _missionMileageDataBasicList is null");
        return 0;
    }

    public static List<MissionMileageDataBasic> GetEventList()
    {
        LoadXML();

        if (_missionMileageDataBasicList != null)
        {           
            return _missionMileageDataBasicList._eventList;           
        }

        GameUtil.Log("GetEventList - _missionMileageDataBasicList is null");
        return null;
    }

    public static List<MissionMileageDataBasic> GetRotationList()
    {
        LoadXML();

        if (_missionMileageDataBasicList != null)
        {         
            return _missionMileageDataBasicList._rotationList;          
        }

        GameUtil.Log("GetRotationList - _missionMileageDataBasicList is null");
        return null;
    }
    
    /// <summary>
    /// Scans _itemList in order and returns the first item whose _index matches. Logs and returns
    /// null when no item matches.
    /// </summary>
    public static MissionMileageDataBasic GetMissionMileageDataBasic(int _index)
    {
        LoadXML();

        if (_missionMileageDataBasicList != null)
        {
            for (int i = 0; i < _missionMileageDataBasicList._itemList.Count; i++)
            {
                if (_missionMileageDataBasicList._itemList[i]._index == _index)
                {
                    return _missionMileageDataBasicList._itemList[i];
                }
            }

            GameUtil.Log("GetMileageDataBasic - Invaild Index : " + _index);
            return null;            
        }

        GameUtil.Log("GetMileageDataBasic - _missionMileageDataBasicList is null");
        return null;
    }

    public static MissionMileageDataBasicList GetMissionMileageDataBasicList()
    {
        LoadXML();

        if (_missionMileageDataBasicList != null)
        {
            return _missionMileageDataBasicList;
        }

        GameUtil.Log("GetMileageDataBasic - _missionMileageDataBasicList is null");
        return null;
    }
}
