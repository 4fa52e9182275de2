/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition), kept as ints because callers
/// hand them straight to MissionManager.
/// </summary>
public static class MISSION_TYPE
{
	public const int MT_COUNT_CHARLEVELUP = 15;
	public const int MT_PLAY_START_PARTY_RAID = 79;
}
