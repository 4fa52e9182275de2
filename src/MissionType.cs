/// <summary>
/// Mission success condition numbers (as MissionSuccessCondition), kept as ints because callers
/// hand them straight to MissionManager.
/// </summary>
public static class MissionType
{
	public const int MT_GET_CHAR_ONE_UP = 2;
	public const int MT_GROWTH = 6;
	public const int MT_GET_CHAR_STAR_UP = 9;
	public const int MISSION_TYPE_CHAR_UPGRADE = 12;
	public const int MISSION_TYPE_CHAR_EVOLOTION = 13;
	public const int MT_GET_CHAR = 14;
	public const int MT_EQUIP = 16;
	public const int MT_GET_CHAR_TYPE_UP = 43;
	public const int MISSION_WORLDBOSS_CLEAR_CHAR = 70;
	public const int MISSION_WORLDBOSS_CLEAR_CHAR_LIMIT = 71;
	public const int MISSION_WORLDBOSS_CHALLENGE_COUNT = 78;
}
