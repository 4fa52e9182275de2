/// <summary>
/// Week states of GlobalDateManager: 0 is an open week, as the callers that compare with 0 take it.
/// </summary>
public static class TIME_WEEK_STATE
{
	public const int TWS_CLOSE = 1;
}
