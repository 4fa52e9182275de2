/// <summary>
/// GT_EVOLUTION_STUFF is -5, so GT_SKILLUP to GT_STUFF are -4 to -1. GT_LEVELUP restarts at 0, and
/// GT_SORTADD_VALUE is 6.
/// </summary>
public enum GrowType
{
    GT_SORTADD_VALUE = 6,
    GT_EVOLUTION_STUFF = -5,
    GT_SKILLUP,
    GT_DISASSEMBLE,
    GT_SELL,
    GT_STUFF,
    GT_LEVELUP = 0,
    GT_EVOLUTION,
    GT_AWAKEN,
    GT_AWAKEN_COMPLETE
}
