/// <summary>
/// ATOS_OPEN_WEEK is 0 and the members count up from it.
/// </summary>
public enum ArenaTournamentOpenState
{
	ATOS_OPEN_WEEK,
	ATOS_ENTRY_WEEK,
	ATOS_FREE_WEEK,
	ATOS_CLOSE
}
