/// <summary>
/// Server result codes: GRTLT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarRankingTopListType
{
	GRTLT_OK = 0
}
