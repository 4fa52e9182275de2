/// <summary>
/// Seven growth windows take 0 to 6 and NONE_MAX is 7, then seven more take 8 to 14; the three
/// aliases equal GWT_LEVEL_UP or GWT_SKILL_UP.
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
    NONE_MAX,
    GWT_STATE,
    GWT_SKILL,
    GWT_MATERIAL,
    GWT_EQUIP,
    GWT_ABILITY,
    GWT_ASSIST_SKILL,
    GWT_ABILITY_TICKET,
    GWT_LEVELUP = GWT_LEVEL_UP,
    GWT_SKILLUP = GWT_SKILL_UP,
    Strength = GWT_LEVEL_UP
}
