/// <summary>
/// Ranking period and ranking UI kinds; NONE is zero in both, and ARENA_TOP follows as 3.
/// </summary>
public enum TopRankingStateType
{
    NONE = 0,
    TRST_CURRENT = 1,
    TRST_BEFORE = 2,
    TRST_RECORD = 3
}
public enum TopRankingUIType
{
    NONE = 0,
    TRUT_SEASON_RANKING = 1,
    TRUT_1st_RANKING = 2,
    ARENA_TOP
}
