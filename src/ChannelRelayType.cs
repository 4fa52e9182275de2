/// <summary>
/// Relay message types of the chat channel; types from CRT_INGAME on are not relayed, and CRT_MAX
/// is the count.
/// </summary>
public enum ChannelRelayType
{
	CRT_PARTY_INVITE = 0,
	CRT_ARENA_INVITE = 1,
	CRT_GUILD_ENTER = 2,
	CRT_GUILD_LEAVE = 3,
	CRT_FRIEND_AGREE = 4,
	CRT_FRIEND_REQUEST = 5,
	CRT_THANKS_POINT = 6,
	CRT_PARTY_JOIN = 7,
	CRT_PARTY_LEAVE = 8,
	CRT_PARTY_BAN = 9,
	CRT_INGAME = 10,
	CRT_MAX = 11
}
