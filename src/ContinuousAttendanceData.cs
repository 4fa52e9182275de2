/*
 * Describes the reward entries for continuous attendance and caches their list statically until
 * ReGameInit. Each entry holds two reward text codes and two image paths, chosen by an index. The
 * getters call LoadXML first and log when no list was loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class ContinuousAttendanceBasic
{
    public int _index;
    public int _itemType;
    public int _itemCode;
    public int _itemCount;
    public string _imagePath1;
    public string _imagePath2;
    public int _rewardTextCode1;
    public int _rewardTextCode2;
    public string _npcPrefab;

    /// <summary>
    /// Index 0 picks the first text code; any other value, including negatives or numbers above 1,
    /// picks the second.
    /// </summary>
    public int GetRewardTextCodeByArray(int _array)
    {
        if (_array == 0)
            return _rewardTextCode1;
        return _rewardTextCode2;
    }

    public string GetRewardImagePathByArray(int _array)
    {
        if (_array == 0)
            return _imagePath1;
        return _imagePath2;
    }
}

public class ContinuousAttendanceBasicList
{
    [XmlElement(typeof(ContinuousAttendanceBasic))]
    public List<ContinuousAttendanceBasic> _itemList;
}

public static class ContinuousAttendanceData
{
    static ContinuousAttendanceBasicList _continuousAttendanceBasicList;

    public static void ReGameInit()
    {
        _continuousAttendanceBasicList = null;
    }

    public static int GetMaxAttendanceCount()
    {
        LoadXML();
        // The load can yield null, hence the check; otherwise the count is the number of reward
        // entries.
        if (_continuousAttendanceBasicList != null)
        {
            return _continuousAttendanceBasicList._itemList.Count;
        }
        GameUtil.Log("ContinuousAttendanceData - GetBasicList() _continuousAttendanceBasicList is null");
        // -1 marks that no list was loaded, which keeps it apart from an empty list's count of 0.
        return -1;
    }

    public static List<ContinuousAttendanceBasic> GetBasicList()
    {
        LoadXML();
        if (_continuousAttendanceBasicList != null)
        {
            return _continuousAttendanceBasicList._itemList;
        }
        GameUtil.Log("ContinuousAttendanceData - GetBasicList() _continuousAttendanceBasicList is null");
        return null;
    }

    static void LoadXML()
    {
        if (_continuousAttendanceBasicList == null)
        {
            _continuousAttendanceBasicList = XmlManager.LoadXML("ContinuousAttendance", typeof(ContinuousAttendanceBasicList)) as ContinuousAttendanceBasicList;
        }
    }
}
