/// <summary>
/// Server result codes: PRT_SUCCESS is 0 and the errors count from 1, in the order the request
/// handles them.
/// </summary>
public enum PaymentResultType
{
	PRT_SUCCESS = 0,
	PRT_ALREADY_RESULT = 1,
	PRT_ERROR = 2
}
