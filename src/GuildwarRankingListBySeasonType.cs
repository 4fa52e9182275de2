/// <summary>
/// Server result codes: GRLSBNT_OK is 0 and the errors count from 1, in the order the request
/// handles them.
/// </summary>
public enum GuildwarRankingListBySeasonType
{
	GRLSBNT_OK = 0
}
