/// <summary>
/// Codes from 1: RESULT_ENOUGH_THANKSPOINT is 1 and RESULT_NOT_RECEIVE is 2.
/// </summary>
internal enum GiveToOthersThanksPointRequestResult
{
    RESULT_ENOUGH_THANKSPOINT = 1,
    RESULT_NOT_RECEIVE
}
