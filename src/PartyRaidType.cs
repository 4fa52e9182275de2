/// <summary>
/// PRT_AFTER is 0 and the members count up from it.
/// </summary>
public enum PartyRaidType
{
	PRT_AFTER
}
