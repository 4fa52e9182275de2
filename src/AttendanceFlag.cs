/// <summary>
/// AF_NONE is 0 and the members count up from it.
/// </summary>
public enum AttendanceFlag
{
	AF_NONE,
	AF_NORMAL,
	AF_RETURN
}
