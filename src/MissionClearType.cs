/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition), kept as ints because callers
/// hand them straight to MissionManager.
/// </summary>
public static class MissionClearType
{
	public const int MCT_EQUIP_QUALITY_GRADE_LIMIT_GET = 44;
	public const int MCT_EQUIP_GRADE_INVEN = 45;
}
