/*
 * Maps event codes to an NPC name and a prefab name, loaded lazily from XML into a static cache.
 * On load, SetFilePath appends the current locale path to every prefab name.
 * GetInfoDataByEventCode then scans the list for the first entry with a matching code and returns
 * null when none matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class PackageInfoDataBasic
{
    public int _eventCode;
    public string _npcName;
    public string _prefabName;

    public PackageInfoDataBasic() { }
}

public class PackageInfoDataBasicList
{
    [XmlElement(Type = typeof(PackageInfoDataBasic))]
    public List<PackageInfoDataBasic> _itemList;

    public PackageInfoDataBasicList() { }

    public PackageInfoDataBasic GetInfoDataByEventCode(int _eventCode)
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            if (_itemList[i]._eventCode == _eventCode)
                return _itemList[i];
        }

        return null;
    }

    public void SetFilePath()
    {
        // With no locale path, the prefab names stay as loaded.
        if (string.IsNullOrEmpty(AppLocaleData.Data.LocalePath()))
            return;

        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        for (int i = 0, max = _itemList.Count; i < max; ++i)
        {
            // Appends rather than replaces, so running this twice on one list would add the suffix
            // twice; LoadXML runs it once per load. For example, the name "Npc" with the path "_x"
            // becomes "Npc_x".
            builder.Append(_itemList[i]._prefabName).Append(AppLocaleData.Data.LocalePath());
            _itemList[i]._prefabName = builder.ToString();
            // Resets the builder so the next item starts from an empty buffer.
            builder.Length = 0;
        }
    }
}

public static class PackageInfoData
{
    private static PackageInfoDataBasicList _packageInfoDataBasicList;

    public static void ReGameInit()
    {
        _packageInfoDataBasicList = null;
    }

    private static void LoadXML()
    {
        if (_packageInfoDataBasicList == null)
        {
            _packageInfoDataBasicList = XmlManager.LoadXML("PackageInfoData", typeof(PackageInfoDataBasicList)) as PackageInfoDataBasicList;
            _packageInfoDataBasicList.SetFilePath();
        }
    }

    public static PackageInfoDataBasic GetInfoDataByEventCode(int _eventCode)
    {
        LoadXML();

        if(_packageInfoDataBasicList != null)
        {
            return _packageInfoDataBasicList.GetInfoDataByEventCode(_eventCode);
        }

        GameUtil.Log("GetInfoDataByEventCode() - PackageInfoData is null");
        return null;
    }
}
