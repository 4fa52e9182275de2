/// <summary>
/// Event type numbers (EventDateType) of EventDateManager.
/// </summary>
public static class EVENT_GROUPTYPE
{
	public const int COMBINATION = (int)EventDateType.EDT_COMBINATION;
}
