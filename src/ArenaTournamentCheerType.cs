/// <summary>
/// ATCT_CHEER is 0 and the members count up from it.
/// </summary>
public enum ArenaTournamentCheerType
{
	ATCT_CHEER,
	ATCT_CHAMPION
}
