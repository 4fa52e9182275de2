/*
 * Holds one growth-up request: a target inventory equipment and a list of material indices that
 * must reach exactly ten. Setting TargetIndex looks up the target, loads its rune parsing group
 * and computes its sort score; these records then back the name, sort value, max-growth check and
 * gold cost. AddGrowthupStuff and RemoveGrowthupStuff keep the list, and the gold cost stays 0
 * until the list is full. ClearData resets everything for a new target.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipGrowRequestData
{
    /// <summary>
    /// The exact number of materials needed: AddGrowthupStuff refuses more, and IsStuffReady
    /// requires exactly this count.
    /// </summary>
    private const int MAX_GROWTHUP_STUFF = 10;

    /// <summary>
    /// Holds inventory indices of materials. AddGrowthupStuff does not check for duplicates.
    /// </summary>
    public List<uint> _stuffList;

    private bool _autoSelectMode = false;
    private uint _targetIndex = new uint();
    RuneParsingCodeGroupBasic _parsingBasic;
    EquipInvenBasic _equipInvenBasic;
    EquipGrowEffectWindowData _growEffectWindowData;

    public EquipGrowRequestData() { _stuffList = new List<uint>(); }

    public EquipGrowRequestData(uint _targetIndex)
    {
        TargetIndex = _targetIndex;
        _stuffList = new List<uint>();
    }

    public bool AutoSelectMode
    {
        get { return _autoSelectMode; }
        set { _autoSelectMode = value; }
    }

    public EquipInvenBasic EquipInfo
    {
        get { return _equipInvenBasic; }
    }

    public uint TargetIndex
    {
        get { return _targetIndex; }
        set 
        { 
            _targetIndex = value;
            // When the lookup or the equipment data is missing, _parsingBasic is left as it was.
            // This is why ClearData nulls it before setting the target.
            _equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_targetIndex);
            if (_equipInvenBasic != null)
            {
                EquipmentBasic equipmentBasic = _equipInvenBasic.GetBasic();
                if (equipmentBasic == null)
                {
                    GameUtil.Log("!! EquipGrowRequestData Target Basic is null" + _equipInvenBasic.GetCode().ToString());
                }
                else
                {
                    _parsingBasic = EquipmentInfoData.GetRuneParsingBasic(equipmentBasic._mainBasic._runeGrowthupCode);
                    SortUtil.EquipInvenCreteSortTotalScore(_equipInvenBasic, EquipSortType.EST_DEFAULT, null);
                }
            }
        }
    }

    public long GetListSortValue()
    {
        if (_equipInvenBasic == null)
            return 0;

        return _equipInvenBasic.GetSortTotalScore();
    }

    /// <summary>
    /// Reports 0 until all ten materials are in. For example, nine materials give 0 and ten give
    /// the parsing group's gold.
    /// </summary>
    public int GrowthupGold
    {
        get 
        {
            if (_parsingBasic == null)
                return 0;

            if (IsStuffReady())
                return _parsingBasic._runeGrowthupGold;

            return 0;
        }
    }

    /// <summary>
    /// How many more materials auto select should add, for example 7 when 3 are listed. It is 0
    /// when the list is full.
    /// </summary>
    public int GetRequireGrowthupAutoSelectCount()
    {
        return MAX_GROWTHUP_STUFF - _stuffList.Count;
    }

    /// <summary>
    /// A missing index is only logged. List.Remove drops the first matching entry.
    /// </summary>
    public void RemoveGrowthupStuff(uint _stuffIndex)
    {
        if (!_stuffList.Contains(_stuffIndex))
        {
            GameUtil.Log("Not Remove GrowthupStuff // Contains false " + _stuffIndex);
            return;
        }

        _stuffList.Remove(_stuffIndex);
    }

    /// <summary>
    /// A growth code of 0 on the main data means no further growth. A missing target returns false,
    /// so this check does not block adding materials.
    /// </summary>
    public bool IsTargetMaxGrowthup()
    {
        if (_equipInvenBasic == null)
            return false;

        if (_equipInvenBasic.GetBasic() == null)
            return false;

        return _equipInvenBasic.GetBasic()._mainBasic._runeGrowthupCode == 0;
    }

    /// <summary>
    /// Returns true if any listed material is on the warning list. Materials whose inventory entry
    /// is missing are skipped.
    /// </summary>
    public bool IsSpecialStuff()
    {
        for (int count = 0, maxCount = _stuffList.Count; count < maxCount; count++ )
        {
            EquipInvenBasic equipInvenBasic = EquipInvenManager.GetEquipInvenByIndex(_stuffList[count]);
            if (equipInvenBasic == null)
                continue;

            if (equipInvenBasic.IsIncludeWarningList())
                return true;
        }
        return false;
    }

    public bool IsStuffReady()
    {
        return _stuffList.Count == MAX_GROWTHUP_STUFF;
    }

    public string GetTargetEquipName()
    {
        if (_equipInvenBasic == null)
            return string.Empty;

        EquipmentBasic equipmentBasic = _equipInvenBasic.GetBasic();
        if (equipmentBasic == null)
            return string.Empty;

        EquipMainBasic mainBasic = equipmentBasic._mainBasic;

        return mainBasic.GetStarName();
    }

    public bool AddGrowthupStuff(uint _stuffIndex)
    {
        // The max-growth check runs before the full check. Both messages are suppressed in auto
        // select mode, where callers rely only on the return value.
        if (IsTargetMaxGrowthup())
        {
            if ( !_autoSelectMode && FindObjectManager.instance )
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6784), null, MsgBoxType.MSG_TIMECLOSE, 1, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

            return false;
        }

        if (IsStuffReady())
        {
            if ( !_autoSelectMode && FindObjectManager.instance )
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6796), null, MsgBoxType.MSG_SHADOW_OK, 1, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
    
            return false;
        }
        
        _stuffList.Add(_stuffIndex);

        return true;
    }

    public void ClearData(uint _targetIndex = 0)
    {
        // Order matters here: the parsing group is nulled first, because the TargetIndex setter
        // refills it only when the new target's data is found.
        _parsingBasic = null;
        TargetIndex = _targetIndex;
        _stuffList.Clear();
        _growEffectWindowData = null;
    }

    public RuneParsingCodeGroupBasic GetParsingBasic() { return _parsingBasic; }

    public void SetGrowEffectData(EquipGrowEffectWindowData _data) { _growEffectWindowData = _data; }

    public EquipGrowEffectWindowData GetEffectData(){ return _growEffectWindowData; }
}
