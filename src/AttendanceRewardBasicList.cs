/*
 * Holds the XML-bound attendance reward rows and big-icon paths; AttendanceRewardData numbers the
 * rows by day and groups them by _tabIndex.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class AttendanceRewardBasic
{
    /// <summary>
    /// Overwritten on load with the row's 1-based position in the whole list.
    /// </summary>
    public int _day;
    public int _tabIndex;
    public int _itemType;
    public int _itemCode;
    public int _itemCount;
}

public class AttendanceRewardBasicList
{
    [XmlElement(Type = typeof(string))]
    public List<string> _attendanceRewardBigIcon;

    [XmlElement(Type = typeof(AttendanceRewardBasic))]
    public List<AttendanceRewardBasic> _itemList;
}

/// <summary>
/// Pairs one big-icon path with the reward rows of one tab.
/// </summary>
public class AttendanceRewardDicBasic
{
    public string _attendanceRewardBigIcon;
    public List<AttendanceRewardBasic> _itemList = new List<AttendanceRewardBasic>();
}
