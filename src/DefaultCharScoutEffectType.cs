/// <summary>
/// DCSET_ONE is 0 and so the default; DCSET_LIST is 1.
/// </summary>
public enum DefaultCharScoutEffectType
{
    DCSET_ONE,
    DCSET_LIST
}
