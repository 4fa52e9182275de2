/// <summary>
/// Result codes in the "result" field of server replies. Every success name is 0; the errors
/// are positive.
/// </summary>
public enum RequestResult
{
	RR_OK = 0,
	SUCCESS = 0,
	DONE = 0,
	RESULT_OK = 0,
	CHAR_LIST_RESULT_SUCCESS = 0,

	RR_ENOUGH_GOLD = 1,
	RR_WORLD_BOSS_COMPLETE,
	RR_WORLD_BOSS_TIME_OUT,
	RR_BOSS_NOT_EXIST,
	RR_WBRT_ALREADY_GETREWARD,
	RR_NO_MATCHING_COMBINATION_DATA_ON_MASTER,
	RR_REQUIRED_INPUT_DATA_READ_FAIL,
	RR_XIGNCODE_NOTMATCH,
}
