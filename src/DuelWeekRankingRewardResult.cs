/// <summary>
/// One code, ALREADY_WEEK_REWARD at 1; zero matches no member.
/// </summary>
internal enum DuelWeekRankingRewardResult
{
    ALREADY_WEEK_REWARD = 1
}
