/// <summary>
/// Server result codes: GMCT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarMatchingCheckType
{
	GMCT_OK = 0,
	GMCT_RE_JOIN_REQUEST = 1,
	GMCT_NONE = 2,
	GMCT_NOT_FIND_GUILD = 3
}
