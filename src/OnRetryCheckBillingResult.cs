/// <summary>
/// Server result codes: RESULT_SUCCESS_STYLE is 0 and the errors count from 1, in the order the
/// request handles them.
/// </summary>
public enum OnRetryCheckBillingResult
{
	RESULT_SUCCESS_STYLE = 0,
	RESULT_DB_SELECT_NOT_EXIST_STYLE = 1,
	RESULT_PURCHASE_STATE_FAILED_STYLE = 2
}
