/// <summary>
/// Character collection update failure codes, numbered from 1 to 7, with no success member.
/// </summary>
public enum UpdateCharCollectionRequestResult
{
	UCCR_NOT_FOUND_CHAR = 1,
	UCCR_NOT_SUCCESS_STATE,
	UCCR_NOT_SUCCESS_PREV_STATE,
	UCCR_ALREADY_SUCCESS_STATE,
	UCCR_NOT_HAVE_CHAR,
	UCCR_INVALID_STATE,
	UCCR_IMPOSSIBLE_PROGRESS_CHAR
}
