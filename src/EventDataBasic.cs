/*
 * Holds event rows read from the "EventDataBasicList" XML and answers lookups on them by code or
 * by type. EventData loads the list the first time it is queried, and Initialize then puts
 * localized text into each row's name and info. ReGameInit drops the cached list, so the next
 * query loads it again and localizes it again.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class EventDataBasic
{
    public int _code;
    public int _eventDataType;
    public string _iconPath = string.Empty;
    public string _name = string.Empty;
    public string _info = string.Empty;
    public string _adminTitle = string.Empty;
    public float _magicValue1;
    public float _magicValue2;
    public float _magicValue3;
    public int _nameCode;
    public int _infoCode;
    public string _uiBackGround1;
    public string _uiBackGround2;
    public string _eventPrefab;
	public int _notProgressEventDisplayType;

    public void SetEventDataBasicLocalText()
    {
        // A code of 0 keeps the text that came from the XML; any other code replaces it with the
        // localized text.
        if(_nameCode != 0)
        {
            _name = LocalTextData.GetLocalText(_nameCode);
        }

        if(_infoCode != 0)
        {
            _info = LocalTextData.GetLocalText(_infoCode);
        }
    }
}

public class EventDataBasicList
{
    [XmlElement(Type = typeof(EventDataBasic))]
    public List<EventDataBasic> _itemList;

    public void Initialize()
    {
        for(int i = 0; i < _itemList.Count; ++i)
            _itemList[i].SetEventDataBasicLocalText();
    }
}

public static class EventData
{
    private static EventDataBasicList _eventDataBasicList = null;
    private static List<EventDataBasic> _returnList = new List<EventDataBasic>();

    public static void ReGameInit()
    {
        _eventDataBasicList = null;
    }

    private static void LoadXML()
    {
        // Loading and localizing run only while the cache is empty, so the text lookup happens
        // once per load.
        if (_eventDataBasicList == null)
        {
            _eventDataBasicList = XmlManager.LoadXML("EventDataBasicList", typeof(EventDataBasicList)) as EventDataBasicList;
            _eventDataBasicList.Initialize();
        }
    }

    public static EventDataBasic GetEventDataBasicByCode(int _code)
    {
        LoadXML();

        // Scans in list order and returns the first row with the code, so later duplicates are
        // never returned; null means no row matched.
        int iCount = _eventDataBasicList._itemList.Count;
        for(int i = 0; i < iCount; ++i)
        {
            if(_eventDataBasicList._itemList[i]._code == _code)
                return _eventDataBasicList._itemList[i];
        }

        return null;
    }

    public static List<EventDataBasic> GetEventDataBasicListByType(int _type)
    {
        LoadXML();

        if (_eventDataBasicList != null)
        {
            // The same _returnList instance is cleared and refilled on every call, so a list kept
            // from an earlier call changes with the next call.
            _returnList.Clear();

            int iCount = _eventDataBasicList._itemList.Count;
            for (int i = 0; i < iCount; ++i)
            {
                if (_eventDataBasicList._itemList[i]._eventDataType == _type)
                    _returnList.Add(_eventDataBasicList._itemList[i]);
            }

            return _returnList;
        }
        else
        {
            GameUtil.Log("GetEventDataBasicListByType _eventDataBasicList is null");
        }
        

        return null;
    }
    
}
