/// <summary>
/// Two codes from 1: CBRR_ALREADY is 1 and CBRR_FAIL_PAYMENT is 2.
/// </summary>
public enum CheckBillingRquestResult
{
    CBRR_ALREADY = 1,
    CBRR_FAIL_PAYMENT
}
