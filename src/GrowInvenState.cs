/// <summary>
/// Values run 0 to 2; GIS_MAIN_TARGET and GIS_NORMAL both alias GIS_TARGET_SELECT at 0.
/// </summary>
public enum GrowInvenState
{
    GIS_TARGET_SELECT,
    GIS_STUFF_SELECT,
    GIS_CHANGE_EVENT,
    GIS_MAIN_TARGET = GIS_TARGET_SELECT,
    GIS_NORMAL = GIS_TARGET_SELECT
}
