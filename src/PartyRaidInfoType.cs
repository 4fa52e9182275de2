/// <summary>
/// The guild and history tabs' list types, sent to PartyRaidPartyList.Initialize, which reads them
/// as PartyListTabType: PRIT_GUILD is 1 and PRIT_HISTORY 2.
/// </summary>
public enum PartyRaidInfoType
{
	PRIT_GUILD = 1,
	PRIT_HISTORY
}
