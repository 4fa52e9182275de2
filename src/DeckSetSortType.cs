/// <summary>
/// Deck set sort types; DSST_CHAR_BONUS is 0.
/// </summary>
public enum DeckSetSortType
{
	DSST_CHAR_BONUS = 0,
	DSST_UNION_BONUS = 1,
	DSST_CHAR_COUNT1 = 2,
	DSST_CHAR_COUNT2 = 3,
	DSST_CHAR_COUNT3 = 4
}
