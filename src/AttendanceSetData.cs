/// <summary>
/// Holds one attendance state: a flag, an event type and a count, each stored from raw ints, with
/// both enum fields cast without a range check. AttendanceRewardData reads the count to pick the
/// reward row at position count - 1.
/// </summary>
public class AttendanceSetData
{
    private AttendanceFlag _attendanceFlag;
    private AttendanceEvent _eventType;
    private int _attendanceCount;

    public AttendanceSetData(int _flag, int _event, int _count)
    {
        _attendanceFlag = (AttendanceFlag)_flag;
        _eventType = (AttendanceEvent)_event;
        _attendanceCount = _count;
    }

    public AttendanceFlag GetAttendanceFlag()
    {
        return _attendanceFlag;
    }

    public void SetAttenDanceFlag(int _flag)
    {
        _attendanceFlag = (AttendanceFlag)_flag;
    }

    public AttendanceEvent GetEventType()
    {
        return _eventType;
    }

    public void SetAttenDanceEvent(int _event)
    {
        _eventType = (AttendanceEvent)_event;
    }

    public int GetAttendanceCount()
    {
        return _attendanceCount;
    }

    public void SetAttendanceCount(int _count)
    {
        _attendanceCount = _count;
    }
}
