/// <summary>
/// GBRRT_FIX is 1 and GBRRT_RATE is 2; zero matches no member.
/// </summary>
public enum GuildBattleRewardRankType
{
    GBRRT_FIX = 1,
    GBRRT_RATE
}
