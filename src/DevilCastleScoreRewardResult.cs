/// <summary>
/// DCSRR_OK is 0 and so the default; an already-taken reward is 1.
/// </summary>
public enum DevilCastleScoreRewardResult
{
    DCSRR_OK,
    DCSRR_ALREADY_GET_REWARD
}
