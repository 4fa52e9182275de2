/// <summary>
/// Deck placement types of the deck window; they are DeckBatchType values.
/// </summary>
public static class DeckpackManager
{
	public enum DeckBatchType
	{
		DBT_DUEL_MODE_DECK = (int)global::DeckBatchType.DBT_NEWSTAR_DUEL,
	}
}
