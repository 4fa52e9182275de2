/// <summary>
/// Team numbers: none is 0, blue 1 and red 2, as battle results give the winning team.
/// </summary>
public enum ETerritoryWinTeam
{
	ENUM_TEAM_BLUE = 1,
	ENUM_TEAM_RED = 2
}
