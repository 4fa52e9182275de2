/// <summary>
/// Codes from 1: no channel is 1 and full channel is 2.
/// </summary>
internal enum EnterChannelRequestResult
{
    RESULT_NONE_CHANNEL = 1,
    RESULT_FULL_CHANNEL
}
