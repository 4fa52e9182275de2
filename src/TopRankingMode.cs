/// <summary>
/// The ranking mode keys of the new-star duel's requests: ModeTopRankingManager keeps its lists by the
/// mode's TopRankingModeType value, which the ranking grids read (TRMT_RANK_NEW_STAR_DUEL, 1).
/// </summary>
public enum TopRankingMode
{
	NewStarDuel = 1
}
