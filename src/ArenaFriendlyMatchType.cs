/// <summary>
/// AFMT_FRIEND is 0 and the members count up from it.
/// </summary>
public enum ArenaFriendlyMatchType
{
	AFMT_FRIEND,
	AFMT_GUILD_MEMBER
}
