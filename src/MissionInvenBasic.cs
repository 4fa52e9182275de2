/*
 * Tracks one mission's progress: its index, code, mission definition, current count and a state
 * derived from that count. SetCurrentMissionCount is the only place that sets the state, with -1
 * meaning the reward was taken; the constructor, copies, additions and ReceiveReward all go
 * through it, and each call that reaches the success count reports to
 * MissionManager.UpdateClearCount.
 */
using UnityEngine;

public class MissionInvenBasic
{
    private uint                    _missionIndex;
    private int                     _missionCode;
    private ObscuredInt             _missionCurCount = new ObscuredInt(0);
    private int                     _missionInvenState;

    private MissionDataBasic        _missionDataBasic;

    public MissionInvenBasic(uint _mI, int _mC, int _mV)
    {
        this._missionIndex = _mI;
        this._missionCode = _mC;
        // The definition must be loaded before SetCurrentMissionCount, which reads its
        // _successItemCount.
        this._missionDataBasic = MissionData.GetMissionDataBasicByCode(_missionCode);
        SetCurrentMissionCount(_mV);
    }

    public bool IsInsertWaitBasic()
    {
        // uint.MaxValue marks an entry waiting to be inserted, as set by InsertWaitBasic.
        return _missionIndex == uint.MaxValue;
    }

    public void InsertWaitBasic()
    {
        _missionIndex = uint.MaxValue;
    }

    public void CopyMissionInvenBasic(MissionInvenBasic _basic)
    {
        _missionIndex = _basic._missionIndex;

        // The definition is looked up again only when the code changes.
        if(_missionCode != _basic._missionCode)
        {
            _missionCode = _basic._missionCode;
            _missionDataBasic = MissionData.GetMissionDataBasicByCode(_missionCode);
        }

        SetCurrentMissionCount(_basic._missionCurCount.value);
    }

    public MissionDataBasic GetMissionDataBasic()
    {
        return _missionDataBasic;
    }

    public MissionInvenState GetMissionInvenState()
    {
        return (MissionInvenState)_missionInvenState;
    }

    public void ReceiveReward()
    {
        // 완료했다
        SetCurrentMissionCount(-1);
        MissionManager.UpdateClearCount(_missionDataBasic._term);
        MissionManager.CheckPossibleMission();

        // Term 0 also reports TIT_DAILY_MISSION_CLEAR with the number of one-day missions in
        // MIS_GOTREWARD.
        if(_missionDataBasic._term == 0)
        {
        	MissionManager.CompleteMission((int)( TargetInfoType.TIT_DAILY_MISSION_CLEAR ), 0, MissionManager.GetOneDayMissionCountByState(MissionInvenState.MIS_GOTREWARD) );
        }
    }

    public void SetCurrentMissionCount(int _count)
    {
        _missionCurCount.value = _count;
        // -1 sets MIS_GOTREWARD; a count at or above _successItemCount is clamped to it and sets
        // MIS_SUCCESS, e.g. 7 against 5 stores 5; anything lower sets MIS_NOTYET.
        if(_missionCurCount.value == -1)
        {
            _missionInvenState = (int)MissionInvenState.MIS_GOTREWARD;
        }
        else if(_missionCurCount.value >= _missionDataBasic._successItemCount)
        {
            _missionCurCount.value = _missionDataBasic._successItemCount;
            _missionInvenState = (int)MissionInvenState.MIS_SUCCESS;

            MissionManager.UpdateClearCount(_missionDataBasic._term);
        }
        else
        {
            _missionInvenState = (int)MissionInvenState.MIS_NOTYET;
        }
    }

    public void AddMissionCount(int _add)
    {
        SetCurrentMissionCount(_missionCurCount.value + _add);
    }

    public int GetCurrentMissionCount()
    {
        return _missionCurCount.value;
    }

    public uint GetMissionInvenIndex()
    {
        return _missionIndex;
    }

    public int GetMissionInvenCode()
    {
        return _missionCode;
    }

    /// <summary>
    /// Outside MTT_SPEC, each step of the state value adds a billion, placing higher states above
    /// lower ones; e.g. state value 1 and _listSortValue 300 give 1,009,999,700. MTT_SPEC missions
    /// leave the state out.
    /// </summary>
    public long GetSortPoint()
    {
        if(_missionDataBasic._term == (int)MissionTermType.MTT_SPEC)
        {
            return (10000000 - _missionDataBasic._listSortValue);
        }

        return (10000000 - _missionDataBasic._listSortValue + _missionInvenState * 1000000000);
    }

    public MissionDisplayState GetMissionDisplayType()
    {
        return (MissionDisplayState)_missionDataBasic._displayType;
    }
}
