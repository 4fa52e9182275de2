/// <summary>
/// BBET_NONE (also NONE) is 0 and the end reasons count up from it.
/// </summary>
public enum BackgroundBattleEndType
{
	BBET_NONE = 0,
	NONE = BBET_NONE,
	BBET_NOT = 1,
	BBET_USER_CANCLE = 2,
	BBET_NOT_READYRESULT = 3,
	BBET_MODE_CLOSE = 4,
	BBET_NOT_SUPPORT = 5,
	BBET_ENOUGH_AP = 6,
	BBET_FULL_INVENTORY = 7,
	BBET_COMPLETE_COUNT = 8,
	BBET_END = 9
}
