/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition), kept as ints because callers
/// hand them straight to MissionManager.
/// </summary>
public static class MissionConditionType
{
	public const int MCT_CARD_OPEN = 5;
	public const int MISSION_COND_TYPE_LEVEL = 10;
	public const int MISSION_COND_TYPE_ELEMENT_COLLECT = 21;
	public const int MCT_SOULITEMSHOP = 4;
}
