/// <summary>
/// SIGWT_GROWTH_UP is 0 and NONE_MAX 1; EGWT_GROW aliases SIGWT_GROWTH_UP at 0.
/// </summary>
public enum EquipmentGrowWindowType
{
    SIGWT_GROWTH_UP,
    NONE_MAX,
    EGWT_GROW = SIGWT_GROWTH_UP
}
