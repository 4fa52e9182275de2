/*
 * Loads the update event notice, its sub-entries and its display colours from XML once, then turns
 * text codes and colour strings into ready-to-use fields. UpdateEventNoticeData caches the loaded
 * list in a static field. Each getter triggers the lazy load, and ReGameInit drops the cache so
 * the next call reloads it. IsNewUpdateEventNotice compares the list's _index with a per-user
 * value in PlayerPrefs to decide whether the notice is new.
 */
using System.Collections.Generic;

using System.Xml.Serialization;
using UnityEngine;
using System;

public class UpdateEventNoticeBasic
{
    public int _titleTextCode;
    public int _contentsTextCode;
    public int _windowType;
    public int _windowSubIndex;

    public string _titleText;
    public string _contentsText;
}

public class UpdateEventNoticeBasicList
{
    public int _index;
    public string _npcPrefabName = string.Empty;
    public string _npcPrefabNameR = string.Empty;
    public string _bgImagePath = string.Empty;
    public int _titleTextCode;
    public int _contentsTextCode;
    /// <summary>
    /// The colour defaults are four '*'-separated numbers. They apply when the XML omits the
    /// element, because XmlSerializer keeps field initializers. SetLocalText converts them into the
    /// Color fields below.
    /// </summary>
    public string _titleTextColorTop = "0.7*0.5*0.2*1";
    public string _titleTextColorBottom = "0.5*0.2*0.7*1";
    public string _contentsTextColorTop = "0.2*0.5*0.7*1";
    public string _contentsTextColorBottom = "0.7*0.2*0.5*1";

    /// <summary>
    /// These are filled only by SetLocalText; until it runs, the strings stay null and the colours
    /// keep their default value.
    /// </summary>
    public string _titleText;
    public string _contentsText;
    public Color _titleColorTop;
    public Color _titleColorBottom;
    public Color _contentsColorTop;
    public Color _contentsColorBottom;

    [XmlElement(Type = typeof(UpdateEventNoticeBasic))]
    public List<UpdateEventNoticeBasic> _itemList = null;

    public void SetLocalText()
    {
        _titleText = LocalTextData.GetLocalText(_titleTextCode);
        _contentsText = LocalTextData.GetLocalText(_contentsTextCode);
        _titleColorTop = GameUtil.GetStringByColor(_titleTextColorTop);
        _titleColorBottom = GameUtil.GetStringByColor(_titleTextColorBottom);
        _contentsColorTop = GameUtil.GetStringByColor(_contentsTextColorTop);
        _contentsColorBottom = GameUtil.GetStringByColor(_contentsTextColorBottom);
        // Each sub-entry's title and contents are resolved from its own codes. Sub-entries have no
        // colour fields of their own.
        for (int i = 0, iCount = _itemList.Count; i < iCount; ++i)
        {
            _itemList[i]._titleText = LocalTextData.GetLocalText(_itemList[i]._titleTextCode);
            _itemList[i]._contentsText = LocalTextData.GetLocalText(_itemList[i]._contentsTextCode);
        }
    }
}

public static class UpdateEventNoticeData
{
    private static UpdateEventNoticeBasicList _updateEventNoticeBasicList = null;

    public static void ReGameInit()
    {
        _updateEventNoticeBasicList = null;
    }

    public static UpdateEventNoticeBasicList GetUpdateEventNoticeBasicList()
    {
        LoadXML();
        return _updateEventNoticeBasicList;
    }

    // 새로운 이벤트 공지가 추가되었는지 여부
    public static bool IsNewUpdateEventNotice()
    {
        LoadXML();
        if (_updateEventNoticeBasicList != null)
        {
            // PlayerPrefs.GetInt returns 0 when the key is absent, so a first-time user counts as
            // having seen index 0. For example, stored 0 against _index 3 gives true, while a list
            // whose _index is 0 gives false. This method only reads the key.
            int prevIndex = PlayerPrefs.GetInt("updateeventnotice_" + UserDataManager.UserData.GetUserIndex());
            if (prevIndex == _updateEventNoticeBasicList._index)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        // Reached only when loading failed; that case is reported as "not new".
        GameUtil.LogWarning("_updateEventNoticeBasicList is null");
        return false;        
    }

    static void LoadXML()
    {
        if (_updateEventNoticeBasicList == null)
        {
            // SetLocalText is called right after a successful load. A failed load leaves the
            // list null, which the null check in IsNewUpdateEventNotice then handles.
            _updateEventNoticeBasicList = XmlManager.LoadXML("UpdateEventNoticeBasicList", typeof(UpdateEventNoticeBasicList)) as UpdateEventNoticeBasicList;
            if (_updateEventNoticeBasicList != null)
                _updateEventNoticeBasicList.SetLocalText();
        }
    }
}
