/// <summary>
/// Server result codes: GJAT_OK is 0 and the errors count from 1, in the order the request handles
/// them.
/// </summary>
public enum GuildwarJoinApplyType
{
	GJAT_OK = 0,
	GJAT_NOT_FIND_GUILD = 1,
	GJAT_MAX_MEMBER_COUNT = 2,
	GJAT_NOT_MATCH = 3,
	GJAT_GUILDWAR_CLOSED = 4,
	GJAT_USER_STATE_NOT_USE = 5,
	GJAT_ALREAD_SELECT_MODE = 6,
	GJAT_ALREAD_MATCH = 7,
	GJAT_GUILD_EMPTY_USER = 8
}
