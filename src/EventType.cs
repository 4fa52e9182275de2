/// <summary>
/// Event type numbers (EventDateType) of EventDateManager.
/// </summary>
public static class EventType
{
	public const int ET_MODE = (int)EventDateType.EDT_DUNGEON;
	public const int EVENT_TYPE_DUNGEON2 = (int)EventDateType.EDT_DUNGEON;
	public const int ET_SHOP = (int)EventDateType.EDT_GAME_EVENT;
	public const int ET_SCOUT = (int)EventDateType.EDT_GAME_EVENT;
	public const int ET_SCOUTTEN_TOURCHANGE = (int)EventDateType.EDT_GAME_EVENT;
	/// <summary>The recovery events' data type (EventDataBasic._eventDataType), as EventDateManager.IsRecoveryEvent reads it.</summary>
	public const int EVENT_RECOVERY_REWARD_TYPE = 8;
	public const int ET_REFRESH_BY_PACKAGE = (int)EventDateType.EDT_PACKAGE;
	public const int ET_EVENT_POPUP_WEB = (int)EventDateType.EDT_WEB_EVENT;
}
