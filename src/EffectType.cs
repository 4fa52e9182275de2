/// <summary>
/// ET_FRIEND is 0 and ET_DECKSET 1; MAX is 2, the count of members before it.
/// </summary>
public enum EffectType
{
    ET_FRIEND,
    ET_DECKSET,
    MAX
}
