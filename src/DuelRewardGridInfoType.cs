/// <summary>
/// DRGIT_WEEK is 0 and DRGIT_BATTLE 1; WeeklyRewardList aliases DRGIT_WEEK at 0.
/// </summary>
public enum DuelRewardGridInfoType
{
    DRGIT_WEEK,
    DRGIT_BATTLE,
    WeeklyRewardList = DRGIT_WEEK
}
