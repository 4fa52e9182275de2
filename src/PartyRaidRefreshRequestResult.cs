/// <summary>
/// Server result codes: errors count from 1, in the order the request handles them, leaving 0 for
/// success.
/// </summary>
public enum PartyRaidRefreshRequestResult
{
	PR_INVALID_PARTY = 1,
	PR_ALREADY_COMPLETE = 2,
	PR_NOT_JOIN_PARTY = 3,
	PR_TIME_OUT = 4
}
