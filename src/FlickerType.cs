/// <summary>
/// FT_YELLOW_FLICKER is 0, FT_RED_FLICKER 1 and FT_RANDOM_FLICKER 2, by declaration order.
/// </summary>
public enum FlickerType
{
    FT_YELLOW_FLICKER,
    FT_RED_FLICKER,
    FT_RANDOM_FLICKER
}
