/// <summary>
/// PRIT_GUILD is 0 and the members count up from it.
/// </summary>
public enum PartyRaidInfoType
{
	PRIT_GUILD,
	PRIT_HISTORY
}
