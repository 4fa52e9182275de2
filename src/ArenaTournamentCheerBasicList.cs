/*
 * Holds the XML-bound cheer settings: per-user reward amounts, pick limits, and rows keyed by the
 * number of correct picks. GetPrevCheerReward in ArenaTournamentData uses these rows to scale and
 * floor cheer rewards.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class ArenaTournamentCheerBasic
{
    public int _rightNumber;
    public float _rateVariable;
    public int _diaMinGet;
    public int _goldMinGet;

}


public class ArenaTournamentCheerBasicList
{
    public int _maxCheerGroupCount = 16;
    public int _maxCheerFinalCount = 1;
    public int _userPerDia;
    public int _userPerGold;

    public int _cheerCompleteRewardType;
    public int _cheerCompleteRewardCode;
    public int _cheerCompleteRewardCount;

    [XmlElement(Type = typeof(ArenaTournamentCheerBasic))]
    public List<ArenaTournamentCheerBasic> _itemList;

    /// <summary>
    /// Scans from the end, so when several rows share a _rightNumber the last one wins; returns
    /// null when none matches.
    /// </summary>
    public ArenaTournamentCheerBasic GetCheerBasicByRightCount(int _rightCount)
    {
        for(int i = _itemList.Count -1; i >= 0; i--)
        {
            if(_itemList[i]._rightNumber == _rightCount)            
                return _itemList[i];            
        }

        return null;
    }

}
