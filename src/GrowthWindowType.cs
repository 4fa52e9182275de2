/// <summary>
/// NONE_MAX is 7, the window type count.
/// </summary>
public enum GrowthWindowType
{
    GWT_LEVEL_UP,
    GWT_SKILL_UP,
    GWT_EVOLUTION,
    GWT_AWAKEN,
    GWT_COMBINATION,
    GWT_SYNTHESIS,
    GWT_SKILL_TRANSMISSION,
    NONE_MAX
}
