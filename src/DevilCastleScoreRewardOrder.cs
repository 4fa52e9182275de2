/// <summary>
/// Reward orders 0 to 2: first, second and third, by declaration order.
/// </summary>
public enum DevilCastleScoreRewardOrder
{
    DCSRO_FIRST,
    DCSRO_SECOND,
    DCSRO_THIRD
}
