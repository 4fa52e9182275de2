/// <summary>
/// CCIT_NOTI is 0 and the members count up from it.
/// </summary>
public enum ChannelChatItemType
{
	CCIT_NOTI,
	CCIT_ALARM,
	CCIT_CHAT,
	CCIT_GUILD,
	CCIT_INVITE,
	CCIT_ADVERTISE,
	CCIT_INGAME_ALARM
}
