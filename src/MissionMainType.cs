/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition), kept as ints because callers
/// hand them straight to MissionManager.
/// </summary>
public static class MissionMainType
{
	public const int MainType_Combination = 11;
	public const int MainType_Etc = 60;
	public const int MMT_SUB = 59;
	public const int MMT_DEVIL_CASTLE = 64;
	public const int MMT_DEVIL_CASTLE_SPECIAL_CONDITION = 65;
}
