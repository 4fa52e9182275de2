/// <summary>
/// Describes one mission row and turns its three fixed reward slots into a compact list. Initialize
/// copies each slot with a nonzero type into _rewardPropertiesList in slot order, and the getters
/// read that list, so Initialize must run first. MissionDataBasicList holds the rows and resolves
/// their names, descriptions, NPC name and special reward text from code fields.
/// </summary>
public struct MissionRewardPropeties
{
    public MissionRewardPropeties(int _eType, int _rc, int _c)
    {
        _elementType = _eType;
        _resourceCode = _rc;
        _count = _c;
    }

    public int _elementType;
    public int _resourceCode;
    public int _count;
}

[System.Serializable]
public class MissionDataBasic
{
    /// <summary>
    /// Excluded from serialization, so it holds no list after loading until Initialize builds one
    /// from the reward fields.
    /// </summary>
    [System.NonSerialized]
    System.Collections.Generic.List<MissionRewardPropeties> _rewardPropertiesList;

    public int _code;
    public string _name;
    public int _nameCode;

    public string _npcFileName;

    public string _npcName;
    public int _npcNameCode;

    public string _startDescription;
    public string _endDescription;
    public int _startDescriptionCode;
    public int _endDescriptionCode;

    /// <summary>
    /// Defaults to "none", one of the values MissionData treats as having no special reward.
    /// </summary>
    public string _specialReward            = "none";
    public string _specialRewardLocalText   = string.Empty;    

    public int _term;
    public int _happenDay;
    public int _priorMissionCode;

    public int _campaignSeasonType;
    public int _minCampaign;
    public int _maxCampaign;

    public int _successCondition;
    public int _successItemValue;
    public int _successItemCount;

    public string _iconFileName;

    public int _rewardType1;
    public int _rewardCode1;
    public int _rewardCount1;

    public int _rewardType2;
    public int _rewardCode2;
    public int _rewardCount2;

    public int _rewardType3;
    public int _rewardCode3;
    public int _rewardCount3;

    public int _displayType;
    
    public int _achievementScore;
    public int _windowType;
    public int _windowSubIndex;
    public int _tutorialIndex;
    public int _specialRewardText;
    public int _listSortValue;
 
    public void Initialize()
    {
        // A fresh list on each call, so calling Initialize again does not duplicate rewards.
        _rewardPropertiesList = new System.Collections.Generic.List<MissionRewardPropeties>();

        // A zero type marks an empty slot, and the slots are packed: if only slots 1 and 3 are
        // set, slot 3 becomes index 1.
        if (_rewardType1 != 0)
        {
            _rewardPropertiesList.Add(new MissionRewardPropeties(_rewardType1, _rewardCode1, _rewardCount1));
        }

        if (_rewardType2 != 0)
        {
            _rewardPropertiesList.Add(new MissionRewardPropeties(_rewardType2, _rewardCode2, _rewardCount2));
        }

        if (_rewardType3 != 0)
        {
            _rewardPropertiesList.Add(new MissionRewardPropeties(_rewardType3, _rewardCode3, _rewardCount3));
        }
    }

    public int GetRewardCount()
    {
        return _rewardPropertiesList.Count;
    }

    public MissionRewardPropeties GetRewardProperties(int _sequence)
    {
        // An out-of-range index returns a sentinel with all three values set to -1 instead of
        // throwing; with two rewards, the valid indexes are 0 and 1.
        if (_sequence < 0 || _sequence > GetRewardCount() - 1)
        {
            return new MissionRewardPropeties(-1, -1, -1);
        }

        return _rewardPropertiesList[_sequence];
    }
}

[System.Serializable]
public class MissionDataBasicList
{
    [System.Xml.Serialization.XmlElementAttribute(typeof(int))]
    public int _mainDailyMission = 1017;
    public int _missionLimitSeconds;

    [System.Xml.Serialization.XmlElementAttribute(typeof(MissionDataBasic))]
    public System.Collections.Generic.List<MissionDataBasic> _itemList;

    public void SetLocalText()
    {
        for (int i = 0; i < _itemList.Count; ++i)
        {
            _itemList[i]._name = LocalTextData.GetLocalText(_itemList[i]._nameCode);
            _itemList[i]._startDescription = LocalTextData.GetLocalText(_itemList[i]._startDescriptionCode);
            _itemList[i]._endDescription = LocalTextData.GetLocalText(_itemList[i]._endDescriptionCode);
            // The NPC name comes from StoryData rather than LocalTextData.
            _itemList[i]._npcName = StoryData.GetStroyTalkDataListText(_itemList[i]._npcNameCode);

            // A zero code keeps the empty default instead of a missing-code placeholder.
            if (_itemList[i]._specialRewardText != 0)
            {
                _itemList[i]._specialRewardLocalText = LocalTextData.GetLocalText(_itemList[i]._specialRewardText);
            }
        }
    }
}
