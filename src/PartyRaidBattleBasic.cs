/*
 * Describes a party raid dungeon and its difficulty levels as read from XML. Helper methods look
 * up a level by its code, count that level's waves and build a deck index.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class PartyRaidBattleLevelBasic
{
	public int _code = 1;
    public int _usePartyRaidAp = 1;
    public int _successRandomBoxCode;
    public int _failRandomBoxCode;
    public int _rewardCutLineDamage;

    /// <summary>
    /// Holds one entry per wave, so the list's length is the wave count that GetMaxWaveCount
    /// reports.
    /// </summary>
    [XmlElement(Type= typeof(int))]
    public List<int> _waveHp;

    public PartyRaidBattleLevelBasic()
    {

    }
}

public class PartyRaidBattleBasic
{
	public int _index;
	public int _battleMapIndex;
	public int _dungeonNameCode;
    public int _enemyCode = 823;

    public string _dungeonIconPath = string.Empty;
    public string _rewardWindowBackgroundPath = string.Empty;
    public string _dungeonNameText = string.Empty;
    public string _bossWaveBgm;

    [XmlElement(Type = typeof(PartyRaidBattleLevelBasic))]
    public List<PartyRaidBattleLevelBasic> _levelList;
	
	public PartyRaidBattleBasic()
	{
	}

    public int GetDeckIndex(int _wave, int _level)
    {
        // Packs three values into one number: index 3, level 2 and wave 1 give 321. The values
        // stay distinct only while level and wave are between 0 and 9.
        return _index*100 + _level*10 + _wave;
    }

    public int GetMaxWaveCount(int _level)
    {
        PartyRaidBattleLevelBasic basic = GetPartyRaidBattleLevelBasic(_level);

        // Returns 0 both for an unknown level and for a level that has no wave HP entries.
        if (basic == null)
            return 0;

        if (basic._waveHp == null)
            return 0;

        return basic._waveHp.Count;
    }

    public PartyRaidBattleLevelBasic GetPartyRaidBattleLevelBasic(int _level)
    {
        for (int i = 0, max = _levelList.Count; i < max; i++)
        {
            if (_levelList[i]._code == _level)
                return _levelList[i];
        }

        GameUtil.LogWarning("GetPartyRaidBattleLevelBasic Invaild Level");
        return null;
    }

	public void SetLocalText()
	{
        _dungeonNameText = LocalTextData.GetLocalText(_dungeonNameCode);
	}
}
