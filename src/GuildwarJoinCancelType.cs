/// <summary>
/// Server result codes: GJCT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarJoinCancelType
{
	GJCT_OK = 0,
	GJCT_NOT_FIND_GUILD = 1,
	GJCT_NOT_MATCH = 2,
	GJCT_ALREAD_SELECT_MODE = 3
}
