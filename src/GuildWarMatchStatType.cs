/// <summary>
/// GMST_MATCH is 0 and the members count up from it.
/// </summary>
public enum GuildWarMatchStatType
{
	GMST_MATCH,
	GMST_NOTMATCH,
	GMST_FINDMATCH
}
