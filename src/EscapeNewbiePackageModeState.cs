/// <summary>
/// Five states, 0 to 4 by order; ENPMS_RESERVE is 0 and so the default.
/// </summary>
public enum EscapeNewbiePackageModeState
{
    ENPMS_RESERVE,
    ENPMS_SELL_RESERVE,
    ENPMS_SELL_DONTRESERVE,
    ENPMS_TIME_LIMIT_1,
    ENPMS_TIME_LIMIT_2
}
