/// <summary>
/// NONE is 0; the three DBSBS_ states follow as 1 to 3.
/// </summary>
public enum DuelBattleStartButtonState
{
    NONE,
    DBSBS_EMPTY_DECK,
    DBSBS_BREAK_TIME,
    DBSBS_ENTRY_TIMELIMIT
}
