/// <summary>
/// Values run 0 to 2; DEFENCE_MY_TEAM is an alias of DHCT_DEF_HISTORY at 0.
/// </summary>
public enum DuelHistoryContaionType
{
    DHCT_DEF_HISTORY,
    DHCT_ATT_HISTORY,
    DHCT_BATTLE,
    DEFENCE_MY_TEAM = DHCT_DEF_HISTORY
}
