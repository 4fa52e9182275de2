/// <summary>
/// Stored as GuildWarMatchType by SetGuildWarMatchStat: not applied is NONE (0), applied and
/// searching is GWMT_SERCHING (1), an enemy found is GWMT_MATCH (2).
/// </summary>
public enum GuildWarMatchStatType
{
	GMST_MATCH = 1,
	GMST_NOTMATCH = 0,
	GMST_FINDMATCH = 2
}
