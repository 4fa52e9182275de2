/// <summary>
/// BCDT_NORMAL is 0 and the members count up from it.
/// </summary>
public enum BattleCharDataType
{
	BCDT_NORMAL,
	BCDT_FRIEND,
	BCDT_ESCORT
}
