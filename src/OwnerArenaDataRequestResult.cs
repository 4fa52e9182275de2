/// <summary>
/// Server result codes: RESULT_SUCCESS is 0 and the errors count from 1, in the order the request
/// handles them.
/// </summary>
public enum OwnerArenaDataRequestResult
{
	RESULT_SUCCESS = 0,
	RESULT_FAIL = 1
}
