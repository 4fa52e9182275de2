/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition), kept as ints because callers
/// hand them straight to MissionManager.
/// </summary>
public static class MissionCategoryType
{
	public const int WORLDBOSS_CAMPAIGN__TOTAL_POINT = 70;
}
