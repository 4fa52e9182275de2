/// <summary>
/// USJT_CHAT_PING is 0 and the members count up from it.
/// </summary>
public enum UDPSendJsonType
{
	USJT_CHAT_PING,
	USJT_CHANNEL_MOVE,
	USJT_CHAT,
	USJT_GUILD,
	USJT_ALARM,
	USJT_PARTY_RAID_ADVERTISE,
	USJT_RELAY
}
