/// <summary>
/// DMT_EVENT is 0 and so the default; DMT_ROTATION is 1.
/// </summary>
public enum DailyMissionType
{
    DMT_EVENT,
    DMT_ROTATION
}
