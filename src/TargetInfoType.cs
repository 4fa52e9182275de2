/// <summary>
/// Values are MissionSuccessCondition numbers: a mission's success condition is matched against
/// them.
/// </summary>
public enum TargetInfoType
{
	TIT_ITEM_GET = 3,
	TIT_RANDOMBOX_GET = 5,
	TIT_DAILY_MISSION_CLEAR = 52,
	TIT_ITEM_USE = 53
}
