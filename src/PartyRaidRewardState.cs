/// <summary>
/// PRRS_READY is 0 and the members count up from it.
/// </summary>
public enum PartyRaidRewardState
{
	PRRS_READY,
	PRRS_SUCCESS,
	PRRS_FAIL
}
