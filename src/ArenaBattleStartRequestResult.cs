/// <summary>
/// Server result codes: RESULT_SUCCESS is 0 and the errors count from 1, in the order the request
/// handles them.
/// </summary>
public enum ArenaBattleStartRequestResult
{
	RESULT_SUCCESS = 0,
	RESULT_FAIL = 1,
	RESULT_GIVEUP = 2,
	RESULT_FAIL_START = 3
}
