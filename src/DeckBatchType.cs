/// <summary>
/// Deck kinds are numbered 1 to 4; zero matches no member.
/// </summary>
public enum DeckBatchType
{
    DBT_DUEL = 1,
    DBT_TERRITORY,
    DBT_GUILDWAR,
    DBT_NEWSTAR_DUEL
}
