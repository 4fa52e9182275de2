/// <summary>
/// EVENT_MAGIC is the game-event date type (EventDateType.EDT_GAME_EVENT, 3), the only type whose
/// events EventDateManager filters by their data type.
/// </summary>
public enum EventGroupType
{
	EVENT_MAGIC = EventDateType.EDT_GAME_EVENT
}
