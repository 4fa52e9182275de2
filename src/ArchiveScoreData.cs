/*
 * Holds achievement-score tiers and per-tab deck background paths as plain data records;
 * MissionData loads the list once and scans it by score.
 */
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

public class AchieveScoreBasic
{
    public int _score;
    public string _backgrounPath;
    public string _iconPath;
}

public class ArchiveScoreBasicList
{
    [XmlElement(typeof(AchieveScoreBasic))]
    public List<AchieveScoreBasic> _itemList;

    public string _duelDeckBackgroundPath;
    public string _guildDeckBackgroundPath;
    public string _newStarDuelDeckBackgroundPath;
}
