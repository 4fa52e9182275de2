/// <summary>
/// Ranking modes with explicit indices 0 to 3, where MAX equals the count of modes.
/// </summary>
public enum TopRankingModeType
{
    TRMT_RANK_DUEL = 0,
    TRMT_RANK_NEW_STAR_DUEL = 1,
    TRMT_RANK_GUILD_WAR = 2,
    TRMT_RANK_ARENA_TOURNAMENT = 3,
    MAX = 4
}
