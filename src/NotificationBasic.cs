/*
 * Loads the notification table from XML once into a static cache, then serves its settings and its
 * NotificationBasic entries through static getters. Right after loading, LoadXml runs SetLocalText
 * on every entry. That call resolves text codes into push and alarm strings, fills the "@"
 * placeholder with a time value, and turns the color strings into Color values. ReGameInit drops
 * the cache so the next getter reloads the table and resolves the text again. When the cache is
 * null, the count and version getters return -1, while the alarm check getter returns 0.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class NotificationBasic
{
    public int _index;    
    public int _contentsNameTextCode;
    public int _pushTitleTextCode;
    public int _pushBodyTextCode;
    public int _pushEntryPointSeconds;
    public int _alarmTitleTextCode;
    public int _alarmBodyTextCode;
    public int _alarmEntryPointSeconds;
    public string _alarmTitleTextColorTop;
    public string _alarmTitleTextColorBottom;
    public string _alarmIconPath;

    /// <summary>
    /// Filled from the two color strings by SetLocalText; before that call they hold the default
    /// Color.
    /// </summary>
    public Color _alarmTitleColorTop;
    public Color _alarmTitleColorBottom;    
    public int _useAppIconBadge;

    /// <summary>
    /// Stays 1 unless the XML supplies another value.
    /// </summary>
    public int _pushDefaultValue = 1;
    public int _alarmDefaultValue = 1;

    public string _contentsNameText = string.Empty;  
    public string _pushTitleText = string.Empty;
    public string _pushBodyText = string.Empty;
    public string _alarmTitleText = string.Empty;
    public string _alarmBodyText = string.Empty;

    public NotificationBasic()
    {
    }

    /// <summary>
    /// Any nonzero _useAppIconBadge counts as on.
    /// </summary>
    public bool UseAppIconBadge()
    {
        return _useAppIconBadge != 0;
    }

    public void SetLocalText()
    {
        _contentsNameText = LocalTextData.GetLocalText(_contentsNameTextCode);        
        _pushBodyText = LocalTextData.GetLocalText(_pushBodyTextCode);

        // Only a nonzero delay fills the placeholder; with 0, the title text is used as it is.
        if (_pushEntryPointSeconds != 0)
        {
            //시간 단위가 3600초 미만인 경우 분단위로 계산 아닐 경우 시간 단위로 계산
            int _Minute = (_pushEntryPointSeconds < 3600) ? Mathf.RoundToInt((float)(_pushEntryPointSeconds / 60)) : Mathf.RoundToInt((float)(_pushEntryPointSeconds / 3600));
            // Every "@" in the title becomes the number. Under 3600 seconds the number counts
            // minutes, otherwise hours, so 1800 gives 30 and 7200 gives 2.
            _pushTitleText = LocalTextData.GetLocalText(_pushTitleTextCode).Replace("@", _Minute.ToString());
        }
        else
        {
            _pushTitleText = LocalTextData.GetLocalText(_pushTitleTextCode);
        }

         _alarmTitleText = LocalTextData.GetLocalText(_alarmTitleTextCode);
        
        if (_alarmEntryPointSeconds != 0)
        {
            //시간 단위가 3600초 미만인 경우 분단위로 계산 아닐 경우 시간 단위로 계산
            int _Minute = (_alarmEntryPointSeconds < 3600) ? Mathf.RoundToInt((float)(_alarmEntryPointSeconds / 60)) : Mathf.RoundToInt((float)(_alarmEntryPointSeconds / 3600));
            // Applies the same rule to the alarm body instead of the title: 600 seconds puts 10
            // into the text.
            _alarmBodyText = LocalTextData.GetLocalText(_alarmBodyTextCode).Replace("@", _Minute.ToString());
        }
        else
        {
            _alarmBodyText = LocalTextData.GetLocalText(_alarmBodyTextCode);
        }

        // The Color fields are derived here from the string fields read from XML, so editing the
        // strings later has no effect until SetLocalText runs again.
        _alarmTitleColorTop = GameUtil.GetStringByColor(_alarmTitleTextColorTop);
        _alarmTitleColorBottom = GameUtil.GetStringByColor(_alarmTitleTextColorBottom);   
    }
}

public class NotificationBasicList
{
    public int _settingVersion = 1;
    public int _sameTypeContentsMaxCount;
    public int _territoryAlarmCheckSeconds;
    [XmlElement(Type = typeof(NotificationBasic))]
    public List<NotificationBasic> _itemList;

    public NotificationBasicList()
    {
    }

    public void SetLocalText()
    {
        for (int i = 0, max = _itemList.Count; i < max; i++)
        {
            _itemList[i].SetLocalText();
        }
    }
}

public static class NotificationData
{
    private static NotificationBasicList _notificationBasicList;
    public static readonly int SAME_TYPE_PUSH_INDEX = 10000;   
    
    public static void ReGameInit()
    {
        _notificationBasicList = null;
    }

    public static int GetTerritoryAlarmCheckSeconds()
    {
        LoadXml();

        if(_notificationBasicList != null)
        {
            return _notificationBasicList._territoryAlarmCheckSeconds;
        }

        GameUtil.LogWarning("GetTerritoryAlarmCheckSeconds - _notificationBasicList is null");
        return 0;
    }

    public static int GetNotificationSameTypeContentsMaxCount()
    {
        LoadXml();

        if(_notificationBasicList != null)
        {
            return _notificationBasicList._sameTypeContentsMaxCount;
        }

        GameUtil.LogWarning("GetNotificationSameTypeContentsMaxCount - _notificationBasicList is null");
        return -1;
    }

    public static int GetNotificationSettingVersion()
    {
        LoadXml();

        if (_notificationBasicList != null)
        {
            return _notificationBasicList._settingVersion;
        }

        GameUtil.LogWarning("GetNotificationSettingVersion - _notificationBasicList is null");
        return -1;
    }

    public static List<NotificationBasic> GetNotificationBasicItemList()
    {
        LoadXml();

        if (_notificationBasicList != null)
        {
            return _notificationBasicList._itemList;
        }

        GameUtil.LogWarning("GetNotificationBasicList - _notificationBasicList is null");
        return null;
    }

    /// <summary>
    /// Returns the first entry whose _index matches, scanning in XML order. Logs and returns null
    /// when no entry matches.
    /// </summary>
    public static NotificationBasic GetNotificationBasic(int _index)
    {
        LoadXml();

        if (_notificationBasicList != null)
        {
            for (int i = 0, max = _notificationBasicList._itemList.Count; i < max; ++i)
            {
                if (_notificationBasicList._itemList[i]._index == _index)
                {
                    return _notificationBasicList._itemList[i];
                }
            }
        }

        GameUtil.LogWarning("GetNotificationBasic - _notificationBasicList is null");
        return null;
    }

    private static void LoadXml()
    {
        if (_notificationBasicList == null)
        {
            // Text resolution runs once per load here, so the entries handed out by the getters
            // carry resolved strings.
            _notificationBasicList = XmlManager.LoadXML("NotificationBasicList", typeof(NotificationBasicList)) as NotificationBasicList;
            _notificationBasicList.SetLocalText();
        }
    }
}
