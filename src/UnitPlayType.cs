/// <summary>
/// UNIT_PVP is 2: the guild war's rankings file their lists under it, as the ranking windows read them under
/// TopRankingModeType.TRMT_RANK_GUILD_WAR.
/// </summary>
public enum UnitPlayType
{
	UNIT_PVP = 2
}
