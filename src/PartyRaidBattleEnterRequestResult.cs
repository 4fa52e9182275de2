/// <summary>
/// Server result codes: errors count from 1, in the order the request handles them, leaving 0 for
/// success.
/// </summary>
public enum PartyRaidBattleEnterRequestResult
{
	PRBER_INVALID_PARTY = 1,
	PRBER_ALREADY_COMPLETE = 2,
	PRBER_NOT_JOIN_PARTY = 3,
	PRBER_ALREADY_PLAY = 4,
	PRBER_TIME_OUT = 5,
	PRBER_OTHER_USER_BATTLE = 6
}
