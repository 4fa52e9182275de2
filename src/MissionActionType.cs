/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition), kept as ints because callers
/// hand them straight to MissionManager.
/// </summary>
public static class MissionActionType
{
	public const int MAT_ARENA_COUNT = 41;
	public const int MAT_THANKS_POINT = 42;
	public const int MAT_PARTY_RAID = 76;
	public const int MAT_TOURNAMENT_WIN_COUNT = 88;
}
