/*
 * Loads one list of simulation character entries from XML on first use and serves them filtered by
 * the _blue flag, where any nonzero value counts as true. Entries can also be filtered by a wave
 * number, which SetWaveIndex assigns from each entry's position when the list loads. ReGameInit
 * drops the cache so the next call reloads.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class SimulationBasic {

    public int _blue;
    public int _charCode;
    ///<summary>캐릭터 레벨</summary>
    public short _charLevel;
    ///<summary> 캐릭터 슬롯 1(등록된 스킬코드) </summary>
    public int _charSlot1;
    ///<summary> 캐릭터 슬롯 2(등록된 스킬코드) </summary>
    public int _charSlot2;
    ///<summary> 캐릭터 턴(공격순서) </summary>
    public byte _sequence;
    ///<summary> 캐릭터 스킬 레벨 </summary>
    public int _charSkillLevel;
    ///<summary> 캐릭터 코스튬 코드 </summary>
    public int _charCostumeCode;
    ///<summary> 등록된 소울 아이템 </summary>
    public int _charSoulItem1;
    ///<summary> 등록된 소울 아이템 </summary>
    public int _charSoulItem2;
    ///<summary> 등록된 소울 아이템 </summary>
    public int _charSoulItem3;
    public int _waveIndex = 0;
}
public class SimulationBasicList
{
    [XmlElement(Type = typeof(SimulationBasic))]
    public List<SimulationBasic> _itemList;
    public void SetWaveIndex()
    {
        int cnt = _itemList.Count;
        for (int i = 0; i < cnt; i++)
        {
            // Uses the position in the whole list, regardless of side. Integer division truncates
            // toward zero, so positions 0 to 35 get wave 0, 36 to 53 get wave 1 and 54 to 71 get
            // wave 2. For example, i = 40 gives (40 - 18) / 18 = 1.
            int index = Mathf.Max(0, (i - 18) / 18);
            _itemList[i]._waveIndex = index;
        }
    }
}
public static class SimulationData
{
    static SimulationBasicList _simulationBasicList;

    public static void ReGameInit()
    {
        _simulationBasicList = null;
    }

    static void LoadXML()
    {
        if (_simulationBasicList == null)
        {
            _simulationBasicList = XmlManager.LoadXML(typeof(SimulationBasicList).Name, typeof(SimulationBasicList)) as SimulationBasicList;
            _simulationBasicList.SetWaveIndex();
        }
    }

    /// <summary>
    /// Counts the entries whose side flag matches the argument.
    /// </summary>
    public static int GetMaxList(bool _blue)
    {
        LoadXML();

        int l_count = 0;
        for (int i = 0; i < _simulationBasicList._itemList.Count; ++i)
        {
            if(_blue == Convert.ToBoolean(_simulationBasicList._itemList[i]._blue))
            {
                l_count++;
            }
        }

        return l_count;
    }

    /// <summary>
    /// Returns the entry at zero-based position _array among the entries of the requested side,
    /// skipping the other side. A zero or negative position returns the first match, and a position
    /// past the end returns null.
    /// </summary>
    public static SimulationBasic GetSimulationBasicByArray(bool _blue, int _array)
    {
        LoadXML();

        for (int i = 0; i < _simulationBasicList._itemList.Count; ++i)
        {
            if (_blue == Convert.ToBoolean(_simulationBasicList._itemList[i]._blue))
            {
                if(_array <= 0)
                {
                    return _simulationBasicList._itemList[i];
                }
                _array--;
            }
        }

        return null;
    }

    /// <summary>
    /// Builds a new list holding the given side's entries for one wave, in file order; it is empty
    /// when none match.
    /// </summary>
    public static List<SimulationBasic> GetSimulationBasicList(bool _blue, int _waveIndex = 0)
    {
        LoadXML();

        List<SimulationBasic> l_ret = new List<SimulationBasic>();

        for (int i = 0; i < _simulationBasicList._itemList.Count; ++i)
        {
            if (_blue == Convert.ToBoolean(_simulationBasicList._itemList[i]._blue) && _simulationBasicList._itemList[i]._waveIndex == _waveIndex)
            {
                l_ret.Add(_simulationBasicList._itemList[i]);
            }
        }
        return l_ret;
    }

}
