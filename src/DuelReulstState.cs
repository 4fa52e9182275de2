/// <summary>
/// NONE is 0 and so the default; DRS_WIN is 1 and DRS_LOSE is 2.
/// </summary>
public enum DuelReulstState
{
    NONE,
    DRS_WIN,
    DRS_LOSE
}
