/// <summary>
/// Event type numbers (EventDateType) of EventDateManager: the experience and gacha events are game
/// events.
/// </summary>
public static class EventDataType
{
	public const int EDT_EXP = (int)EventDateType.EDT_GAME_EVENT;
	public const int PICKUP_GACHA = (int)EventDateType.EDT_GAME_EVENT;
}
