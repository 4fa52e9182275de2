/// <summary>
/// Ranking item kinds; only TRIT_LEVEL exists, so MAX and TRIT_END both equal one, the count.
/// </summary>
public enum TotalRankingItemType
{
	TRIT_LEVEL = 0,
	MAX,
	TRIT_END = MAX
}
