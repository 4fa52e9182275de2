/// <summary>
/// States 0 to 2: normal, ready to get, and already got.
/// </summary>
public enum DevilCastleScoreRewardState
{
    DCSRS_NORMAL,
    DCSRS_GET_READY,
    DCSRS_ALREADY_GET
}
