/// <summary>
/// PLTT_INVITE is 0 and the members count up from it.
/// </summary>
public enum PartyListTabType
{
	PLTT_INVITE,
	PLTT_HISTORY,
	PLTT_PUBLIC,
	PLTT_GUILD
}
