/// <summary>
/// Attendance check results: a normal check is 0 like any success, the first attendance 1, an
/// already checked day 2.
/// </summary>
public enum AttendanceEvent
{
	AE_NORMALL = 0,
	AE_FIRST_TYPE = 1,
	AE_ALREADY_CHECK = 2,
	AE_ALREADY = 3,
	AE_RECIVE_FIRST = 4,
	AE_YES = 5
}
