/// <summary>
/// Server result codes: errors count from 1, in the order the request handles them, leaving 0 for
/// success.
/// </summary>
public enum PartyRaidBattleStartRequestResult
{
	PRBSR_NOT_ENOUGH_AP = 1,
	PRBSR_INVALID_PARTY = 2,
	PRBSR_ALREADY_COMPLETE = 3,
	PRBSR_NOT_JOIN_PARTY = 4,
	PRBSR_ALREADY_PLAY = 5,
	PRBSR_CHAR_LIMIT = 6,
	PRBSR_TIME_OUT = 7,
	PRBSR_OTHER_USER_BATTLE = 8
}
