/// <summary>
/// Each member is the number of the same message in UDPRequestJsonType: the server sends a message
/// back under the code it was sent with, as ArenaUDPSendBasic sends the emoticon under
/// URJT_ARENA_EMOTICON.
/// </summary>
public enum UDPSendJsonType
{
	USJT_CHAT_PING = 2,
	USJT_CHAT = 3,
	USJT_ALARM = 4,
	USJT_RELAY = 5,
	USJT_GUILD = 6,
	USJT_CHANNEL_MOVE = 7,
	USJT_PARTY_RAID_ADVERTISE = 8
}
