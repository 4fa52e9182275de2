/// <summary>
/// ABHT_ARENA is 0 and the members count up from it.
/// </summary>
public enum ArenaBattleHistoryType
{
	ABHT_ARENA
}
