/// <summary>
/// Values are MissionSuccessCondition numbers: a mission's success condition is matched against
/// them.
/// </summary>
public enum EMissionTarget
{
	MISSION_GET_ARENA_SCORE = 29
}
