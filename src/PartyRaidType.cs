/// <summary>
/// PRT_AFTER is 2, the level a chat link's reader (ChannelChatItem) takes for a party invite (1 an advertisement).
/// </summary>
public enum PartyRaidType
{
	PRT_AFTER = 2
}
