/// <summary>
/// ATGR_WEEK is 0 and the members count up from it.
/// </summary>
public enum ArenaTournamentGroupRound
{
	ATGR_WEEK
}
