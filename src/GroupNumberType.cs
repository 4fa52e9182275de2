/// <summary>
/// GNT_DUEL_START is 0 and the members count up from it.
/// </summary>
public enum GroupNumberType
{
	GNT_DUEL_START,
	GNT_DUEL_DECK_SETTING
}
