/// <summary>
/// Team numbers: none is 0, blue 1 and red 2, as battle results give the winning team.
/// </summary>
public enum TeamType
{
	TEAM_NONE = 0,
	TT_NONE = 0,
	TEAM_BLUE = 1,
	TEAM_RED = 2
}
