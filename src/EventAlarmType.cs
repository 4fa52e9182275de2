/// <summary>
/// Seven alarm kinds, 0 to 6 by declaration order; ET_MISSION_GET is 0.
/// </summary>
public enum EventAlarmType
{
    ET_MISSION_GET,
    ET_MISSION_COMPLET,
    ET_STORY_COMPLET,
    ET_MAIL_GET,
    ET_ESCORT,
    ET_TERRITORIAL_DEFEAT,
    ET_NOTIFICATION
}
