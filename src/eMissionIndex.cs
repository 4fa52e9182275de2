/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition): MISSION_REACH_RATE is
/// MSC_NEW_STAR_DUEL_RATING.
/// </summary>
public static class eMissionIndex
{
	public const int MISSION_REACH_RATE = 74;
}
