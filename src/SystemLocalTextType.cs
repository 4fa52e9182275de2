/// <summary>
/// SLT_GOTO_NORMAL is 0 and the members count up from it.
/// </summary>
public enum SystemLocalTextType
{
	SLT_GOTO_NORMAL,
	SLT_ENTER,
	SLT_TIME_HOUR,
	SLT_REMAIN,
	SLT_TIME_MIN,
	SLT_SECONDLY_COUNTING
}
