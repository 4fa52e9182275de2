/// <summary>
/// BCDTRS_NONE is 0 and the members count up from it.
/// </summary>
public enum BattleCharDataRevivalState
{
	BCDTRS_NONE,
	BCDTRS_BUFF_REMOVE,
	BCDTRS_REVIVAL
}
