/// <summary>
/// DGUS_NONE is 0, DGUS_NEW 1 and DGUS_OLD_NEW 2, by declaration order.
/// </summary>
public enum DuelGridUINewState
{
    DGUS_NONE,
    DGUS_NEW,
    DGUS_OLD_NEW
}
