/// <summary>
/// Error codes 1 to 4 in declaration order; zero matches no member.
/// </summary>
public enum EquipGrowthupRequestResult
{
    NOT_ENOUGH_GOLD = 1,
    ERROR_RUNE_STUFF,
    MAX_GROWTHUP,
    ERROR_RUNE_TARGET
}
