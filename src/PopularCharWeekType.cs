/// <summary>
/// Weeks a popular character list is asked for, counted back from the current week; PCWT_MAX is the
/// count.
/// </summary>
public enum PopularCharWeekType
{
	PCWT_CURRENT = 0,
	PCWT_BEFORE_1WEEK = 1,
	PCWT_LAST_WEEK = 1,
	PCWT_BEFORE_2WEEK = 2,
	PCWT_MAX = 3
}
