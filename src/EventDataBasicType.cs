/// <summary>
/// Event kinds 1 to 8 in declaration order; the EVENT_ names continue after the EDBT_ ones, from 4.
/// </summary>
public enum EventDataBasicType
{
    EDBT_EVENT_DROP_RANDOMBOX = 1,
    EDBT_EVENT_CHAR_MISSION,
    EDBT_EVENT_SCOUT_RATE_UP,
    EVENT_PACKAGE_DATE,
    EVENT_GROWTH_DG_OPEN,
    EVENT_RUNE_GROWTH_SALE,
    EVENT_COSTUME_PACKAGE_DATE,
    EVENT_RECOVERY_SKILL_BOOK
}
