/// <summary>
/// BRHDT_NONE is 0 and the members count up from it.
/// </summary>
public enum BattleReadyHPDisplayType
{
	BRHDT_NONE,
	BRHDT_NORMAL,
	BRHDT_BIG_BOSS
}
