/// <summary>
/// The party list's tabs, as its callers send them: the public tab is 0, the guild and history tabs
/// take PartyRaidInfoType's values, and the invite window's list is 3.
/// </summary>
public enum PartyListTabType
{
	PLTT_PUBLIC,
	PLTT_GUILD,
	PLTT_HISTORY,
	PLTT_INVITE
}
