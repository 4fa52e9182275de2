/// <summary>
/// Two codes from 1: ALREADY_REWARD is 1 and FIRST_REWARD is 2.
/// </summary>
internal enum CheckAttendanceRewardResult
{
    ALREADY_REWARD = 1,
    FIRST_REWARD
}
