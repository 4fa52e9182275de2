/// <summary>
/// Server result codes: GORT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarObjectRequestType
{
	GORT_OK = 0,
	GORT_GUILDWAR_DISABLE = 1,
	GORT_NOT_FIND_GUILDINFO = 2
}
