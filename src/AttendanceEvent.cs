/// <summary>
/// Attendance check results as checkAttendanceReward answers them (CheckAttendanceRewardResult): a
/// normal check 0, an already checked day 1, the first attendance 2. A window opened by hand shows
/// the already-checked state (1, no reward replayed); a first attendance focuses the first slot.
/// </summary>
public enum AttendanceEvent
{
	AE_NORMALL = 0,
	AE_ALREADY_CHECK = 1,
	AE_FIRST_TYPE = 2,
	AE_ALREADY = AE_ALREADY_CHECK,
	AE_RECIVE_FIRST = AE_FIRST_TYPE,
	AE_YES = AE_ALREADY_CHECK
}
